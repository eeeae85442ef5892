// Stand-in for UnityEngine.Component: the object it sits on, and the message and lifecycle calls,
// made by reflection on the most derived declaration up the class chain (any visibility).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken;
		internal bool mStarted;
		internal bool mEnabledCalled;

		private static Dictionary<KeyValuePair<Type, string>, MethodInfo> sMethods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		public GameObject gameObject
		{
			get { return mGameObject; }
		}

		public Transform transform
		{
			get { return mGameObject.transform; }
		}

		public override string name
		{
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		internal virtual bool IsEnabled
		{
			get { return true; }
		}

		internal bool Runs
		{
			get { return !mDestroyed && mAwoken && IsEnabled && mGameObject.IsLive; }
		}

		#region Lifecycle

		internal void OnLive()
		{
			if (mDestroyed)
				return;
			if (!mAwoken)
			{
				mAwoken = true;
				CallMessage("Awake", null);
			}
			if (IsEnabled && !mEnabledCalled && mGameObject.IsLive)
			{
				mEnabledCalled = true;
				CallMessage("OnEnable", null);
			}
		}

		internal void OnNotLive()
		{
			if (mEnabledCalled)
			{
				mEnabledCalled = false;
				CallMessage("OnDisable", null);
			}
		}

		/// <summary>
		/// Calls the named method with no argument or with value; false when the component has none.
		/// </summary>
		internal bool CallMessage(string methodName, object value)
		{
			MethodInfo method = FindMethod(GetType(), methodName);
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				args = new object[] { value == null && type.IsValueType ? Activator.CreateInstance(type) : value };
			}
			try
			{
				method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				// An exception from the called method is rethrown out of the call, which ends the
				// rest of RunFrame for every other component. Unity logs such an exception and
				// goes on calling the other scripts.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		private static MethodInfo FindMethod(Type type, string methodName)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, methodName);
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == methodName && !method.IsGenericMethod && method.GetParameters().Length <= 1)
					{
						found = method;
						break;
					}
				}
			}
			sMethods[key] = found;
			return found;
		}

		#endregion

		#region Shortcuts to the GameObject

		public T GetComponent<T>()
		{
			return mGameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return mGameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return mGameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			mGameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			mGameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			mGameObject.SendMessage(methodName, value, options);
		}

		#endregion
	}
}
