// Stand-in for UnityEngine.GameObject: components, activation and the lifecycle calls that go with it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mIsAsset;
		internal bool mKeepOnLoad;
		private Transform mTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
			EnterScene();
		}

		/// <summary>
		/// An asset is outside the scene: it gets no lifecycle calls until a copy of it enters the scene.
		/// </summary>
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			mIsAsset = true;
			mTransform = (Transform)AttachComponent(typeof(Transform));
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
		}

		internal bool IsLive
		{
			get { return !mIsAsset && !mDestroyed && activeInHierarchy; }
		}

		internal void EnterScene()
		{
			mIsAsset = false;
			foreach (Transform child in mTransform.mChildren)
				child.gameObject.EnterScene();
			if (mTransform.mParent == null)
				Application.sRoots.Add(this);
		}

		#region Activation

		public void SetActive(bool value)
		{
			if (value == mActiveSelf)
				return;
			bool wasLive = IsLive;
			mActiveSelf = value;
			if (!wasLive && IsLive)
				Activate(this);
			else if (wasLive && !IsLive)
				Deactivate(this);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component component in go.mComponents.ToArray())
				component.OnLive();
			foreach (Transform child in go.mTransform.mChildren.ToArray())
			{
				if (child.gameObject.IsLive)
					Activate(child.gameObject);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component component in go.mComponents.ToArray())
				component.OnNotLive();
			foreach (Transform child in go.mTransform.mChildren.ToArray())
				Deactivate(child.gameObject);
		}

		#endregion

		#region Components

		internal Component AttachComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.mGameObject = this;
			mComponents.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = AttachComponent(type);
			if (IsLive)
				component.OnLive();
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in mComponents)
			{
				if (type.IsInstanceOfType(component) && !component.mDestroyed)
					return component;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component component in go.mComponents)
			{
				if (component is T && !component.mDestroyed)
					found.Add((T)(object)component);
			}
			foreach (Transform child in go.mTransform.mChildren)
				Collect(child.gameObject, includeInactive, found);
		}

		#endregion

		#region Messages

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			// Every component here gets the call even when its object is inactive; Unity sends no
			// message to an inactive object.
			foreach (Component component in mComponents.ToArray())
				received |= component.CallMessage(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// Finds an active scene object by name, or by a path of names from a root.
		/// </summary>
		public static GameObject Find(string name)
		{
			// A name containing '/' is compared whole against each object's name here, while Unity
			// walks it as a path of names from a root.
			foreach (GameObject root in Application.sRoots.ToArray())
			{
				GameObject found = FindIn(root, name);
				if (found != null)
					return found;
			}
			return null;
		}

		private static GameObject FindIn(GameObject go, string name)
		{
			if (!go.activeInHierarchy)
				return null;
			if (go.name == name)
				return go;
			foreach (Transform child in go.mTransform.mChildren)
			{
				GameObject found = FindIn(child.gameObject, name);
				if (found != null)
					return found;
			}
			return null;
		}

		#endregion
	}
}
