using UnityEngine;
using System.Collections.Generic;
using SyreVik.Framework.UI;

namespace SyreVik.Framework
{
	/// <summary>
	/// Keeps one live panel per path, loaded from Resources/Panels and hidden until shown.
	/// </summary>
	public class UIManager : GameFramework
	{
		private const string PANEL_FOLDER = "Panels/";

		private UIAnchorCreator mAnchorCreator;
		private Dictionary<string, UIBasePanel> mPanels = new Dictionary<string, UIBasePanel>();

		#region MonoBehaviour method

		void Awake()
		{
			mAnchorCreator = new UIAnchorCreator("Camera", new UIAnchorTk2d());
		}

		#endregion

		public Transform GetAnchor(string anchorName)
		{
			return mAnchorCreator.GetAnchor(anchorName);
		}

		public UIBasePanel ShowPanel(string path, string anchor)
		{
			UIBasePanel panel = LoadPanel(path, anchor);
			panel.Show();
			return panel;
		}

		public void HidePanel(string path)
		{
			UIBasePanel panel;
			if (mPanels.TryGetValue(path, out panel) && panel != null)
				panel.Hide();
		}

		/// <summary>
		/// A panel not loaded yet is loaded hidden under the center anchor.
		/// </summary>
		public UIBasePanel GetPanel(string path)
		{
			return LoadPanel(path, UIAnchorName.CENTER);
		}

		/// <summary>
		/// A panel destroyed with its scene compares equal to null and is loaded again.
		/// </summary>
		private UIBasePanel LoadPanel(string path, string anchor)
		{
			UIBasePanel panel;
			if (mPanels.TryGetValue(path, out panel) && panel != null)
				return panel;

			GameObject panelObject = Instantiate(Resources.Load(PANEL_FOLDER + path)) as GameObject;
			panelObject.name = path.Substring(path.LastIndexOf('/') + 1);
			panelObject.transform.parent = GetAnchor(anchor);
			panelObject.SetActive(false);

			panel = panelObject.GetComponent<UIBasePanel>();
			mPanels[path] = panel;
			return panel;
		}
	}
}
