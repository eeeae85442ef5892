/*
 * Shows a confirm dialog through UIManager, which loads the ConfirmWindow panel once and reuses
 * it; ShowWithMsg stores both callbacks on that one window, so a second call replaces the first
 * call's callbacks.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
	/// <summary>
	/// A message with OK and Cancel; either button hides the window, then calls its callback.
	/// </summary>
	public class ConfirmWindow : UIBasePanel
	{
		public delegate void EventCallback();

		private const string PANEL_PATH = "ConfirmWindow";

		public tk2dTextMesh MessageLabel;

		private EventCallback mOkCallback;
		private EventCallback mCancelCallback;

		public static void ShowWithMsg(string msg, EventCallback ok, EventCallback cancel)
		{
			ConfirmWindow window = (ConfirmWindow)GameManager.GetFramework<UIManager>().ShowPanel(PANEL_PATH, UIAnchorName.CENTER);
			window.mOkCallback = ok;
			window.mCancelCallback = cancel;
			UICommon.SetLabel(window.MessageLabel, msg);
		}

		#region Unity message

		/// <summary>
		/// Because the window is hidden first, a callback that shows the window again leaves it
		/// shown.
		/// </summary>
		private void OnOkClicked()
		{
			Hide();
			if (mOkCallback != null)
				mOkCallback();
		}

		private void OnCancelClicked()
		{
			Hide();
			if (mCancelCallback != null)
				mCancelCallback();
		}

		#endregion
	}
}
