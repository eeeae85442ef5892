using UnityEngine;

namespace SyreVik.Framework.UI
{
	/// <summary>
	/// A panel that UIManager loads once per path; it is shown by activating its object.
	/// </summary>
	public class UIBasePanel : MonoBehaviour
	{
		#region MonoBehaviour method

		void Awake()
		{
			OnAwake();
		}

		#endregion

		#region overridable

		protected virtual void OnAwake()
		{
		}

		protected virtual void OnShow(object data)
		{
		}

		protected virtual void OnHide()
		{
		}

		#endregion

		public void Show(object data = null)
		{
			gameObject.SetActive(true);
			OnShow(data);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
			OnHide();
		}

		public bool IsShow()
		{
			return gameObject.activeSelf;
		}

		public void OpenPanel(string path, string anchor)
		{
			GameManager.GetFramework<UIManager>().ShowPanel(path, anchor);
		}
	}
}
