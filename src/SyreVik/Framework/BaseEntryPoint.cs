using UnityEngine;

namespace SyreVik.Framework
{
	// If you want to use multiple scene, please have something like this in different scenes.
	// The entry point will take of following functionality:
	//  * Control the transition between scenes
	public class BaseEntryPoint : MonoBehaviour 
	{
		protected string mNextScene = string.Empty;
		
		void Awake() 
		{
			// Registration comes before OnAwake, so subclasses can rely on it being in place.
			GameManager.Instance.RegisterEvent(GameEvent.UI_GO_NEXT_SCENE, this, OnUIGoNextSceneEventReceived);
			OnAwake();
		}
		
		protected virtual void OnAwake() 
		{
		}
		
		void OnDestroy() 
		{
			// Unregisters so that no queued message reaches this receiver after it is destroyed.
			GameManager.Instance.UnRegisterEvent(GameEvent.UI_GO_NEXT_SCENE, this);
			OnAfterDestroy();
		}
		
		protected virtual void OnAfterDestroy() 
		{
		}
		
		private void OnUIGoNextSceneEventReceived(object data)  
		{
			// Event data must be a string scene name; any other type makes the cast throw.
			mNextScene = (string)data;
			OnGoToNextScene(mNextScene);
		}
		
		protected virtual void OnGoToNextScene(string nextScene)
		{
		}
		
		/// <summary>
		/// Does nothing until a UI_GO_NEXT_SCENE event has supplied a name.
		/// </summary>
		protected virtual void GoNextScene() 
		{
			if (!mNextScene.Equals(string.Empty))
			{
				Application.LoadLevel(mNextScene);
			}
		}
	}
}
