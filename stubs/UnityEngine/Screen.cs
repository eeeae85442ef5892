// Stand-in for UnityEngine.Screen: a fixed 640 x 1136 portrait screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get { return 640; }
		}

		public static int height
		{
			get { return 1136; }
		}
	}
}
