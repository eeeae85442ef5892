// Stand-in for UnityEngine.GUI: nothing is drawn; a button reports the click that the player or a
// test set for its label in this frame.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return Input.sGUIClicks.Contains(text);
		}
	}
}
