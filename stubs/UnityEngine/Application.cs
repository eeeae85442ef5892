// Stand-in for UnityEngine.Application: the scene's root objects, scene builders registered by name,
// LoadLevel and Quit; RunFrame is the one frame call that the player and tests make.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		internal static List<GameObject> sRoots = new List<GameObject>();
		internal static List<Object> sPendingDestroys = new List<Object>();
		internal static List<KeyValuePair<Object, float>> sDelayedDestroys = new List<KeyValuePair<Object, float>>();
		private static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		private static string sPendingLevel;

		public static string loadedLevelName { get; private set; }

		/// <summary>
		/// False once Quit has been called: the player's frame loop ends.
		/// </summary>
		public static bool isPlaying { get; private set; } = true;

		public static void RegisterScene(string name, Action builder)
		{
			sScenes[name] = builder;
		}

		public static void LoadLevel(string name)
		{
			sPendingLevel = name;
		}

		public static void Quit()
		{
			foreach (Component component in LiveComponents())
				component.CallMessage("OnApplicationQuit", null);
			PlayerPrefs.Save();
			isPlaying = false;
		}

		#region Frame

		public static void RunFrame()
		{
			try
			{
				Time.Advance();
				List<Component> components = LiveComponents();
				foreach (Component component in components)
				{
					if (component.Runs && !component.mStarted)
					{
						component.mStarted = true;
						component.CallMessage("Start", null);
					}
				}
				// OnGUI runs once a frame here, after LateUpdate, while Unity calls it several
				// times a frame, once for each GUI event.
				foreach (string message in new string[] { "Update", "LateUpdate", "OnGUI" })
				{
					foreach (Component component in components)
					{
						if (component.Runs && component.mStarted)
							component.CallMessage(message, null);
					}
				}
				foreach (KeyValuePair<Object, float> delayed in sDelayedDestroys.ToArray())
				{
					if (delayed.Value <= Time.time)
					{
						sDelayedDestroys.Remove(delayed);
						sPendingDestroys.Add(delayed.Key);
					}
				}
				ProcessDestroys();
				if (sPendingLevel != null)
					LoadPendingLevel();
			}
			finally
			{
				Input.EndFrame();
			}
		}

		private static void LoadPendingLevel()
		{
			string level = sPendingLevel;
			sPendingLevel = null;
			foreach (GameObject root in sRoots.ToArray())
			{
				if (!root.mKeepOnLoad)
					sPendingDestroys.Add(root);
			}
			ProcessDestroys();
			loadedLevelName = level;
			sScenes[level]();
		}

		internal static List<Component> LiveComponents()
		{
			List<Component> found = new List<Component>();
			foreach (GameObject root in sRoots.ToArray())
				Collect(root, found);
			return found;
		}

		private static void Collect(GameObject go, List<Component> found)
		{
			if (!go.IsLive)
				return;
			found.AddRange(go.mComponents);
			foreach (Transform child in go.transform.mChildren)
				Collect(child.gameObject, found);
		}

		#endregion

		#region Destroy

		private static void ProcessDestroys()
		{
			while (sPendingDestroys.Count > 0)
			{
				Object[] pending = sPendingDestroys.ToArray();
				sPendingDestroys.Clear();
				foreach (Object obj in pending)
					DestroyNow(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed)
				return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				if (go.transform.mParent != null)
					go.transform.mParent.mChildren.Remove(go.transform);
				else
					sRoots.Remove(go);
				DestroyTree(go);
			}
			else if (component is Transform)
			{
				// Destroying a Transform here destroys its whole GameObject, while Unity refuses
				// to destroy a Transform and logs an error.
				DestroyNow(component.gameObject);
			}
			else if (component != null)
			{
				DestroyComponent(component);
				component.gameObject.mComponents.Remove(component);
			}
			obj.mDestroyed = true;
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Component component in go.mComponents.ToArray())
				DestroyComponent(component);
			foreach (Transform child in go.transform.mChildren.ToArray())
				DestroyTree(child.gameObject);
			go.mDestroyed = true;
		}

		private static void DestroyComponent(Component component)
		{
			component.OnNotLive();
			if (component.mAwoken)
				component.CallMessage("OnDestroy", null);
			component.mDestroyed = true;
		}

		#endregion
	}
}
