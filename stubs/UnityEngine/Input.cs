// Stand-in for UnityEngine.Input: the player or a test sets a frame's input before RunFrame; buttons,
// keys, GUI clicks and axes are cleared after it, the mouse is held until it is set again.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static HashSet<string> sButtonsDown = new HashSet<string>();
		private static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		private static Dictionary<string, float> sAxes = new Dictionary<string, float>();
		internal static HashSet<string> sGUIClicks = new HashSet<string>();
		private static bool sMouseHeld;
		private static bool sMouseHeldBefore;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetButtonDown(string buttonName)
		{
			return sButtonsDown.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return sKeysDown.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			// Only button 0 is held here, so buttons 1 and 2 always read false, unlike Unity's
			// right and middle mouse buttons.
			return button == 0 && sMouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && sMouseHeld && !sMouseHeldBefore;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !sMouseHeld && sMouseHeldBefore;
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return sAxes.TryGetValue(axisName, out value) ? value : 0f;
		}

		#region Set by the player and tests

		public static void SetButtonDown(string buttonName)
		{
			sButtonsDown.Add(buttonName);
		}

		public static void SetKeyDown(KeyCode key)
		{
			sKeysDown.Add(key);
		}

		public static void SetMouse(bool held, Vector3 screenPosition)
		{
			sMouseHeld = held;
			mousePosition = screenPosition;
		}

		public static void SetGUIClick(string label)
		{
			sGUIClicks.Add(label);
		}

		public static void SetAxis(string axisName, float value)
		{
			sAxes[axisName] = value;
		}

		internal static void EndFrame()
		{
			sButtonsDown.Clear();
			sKeysDown.Clear();
			sAxes.Clear();
			sGUIClicks.Clear();
			sMouseHeldBefore = sMouseHeld;
		}

		#endregion
	}
}
