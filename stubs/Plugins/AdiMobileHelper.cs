// Stand-in for the AdiMobile banner plugin: only keeps whether the banner is shown.
public static class AdiMobileHelper
{
	public static bool IsBannerShown;

	public static void ShowIfNotExist(int position, int x, int y)
	{
		IsBannerShown = true;
	}

	public static void Hide()
	{
		IsBannerShown = false;
	}
}
