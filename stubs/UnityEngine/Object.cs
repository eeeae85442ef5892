// Stand-in for UnityEngine.Object: a destroyed object compares equal to null; Instantiate copies a
// whole hierarchy with Unity's field copy; Destroy takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		private string mName = string.Empty;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		#region Fake null

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.mDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			// Equality here is by reference, so a destroyed object's Equals(null) is false, while
			// Unity's Equals matches its == operator.
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion

		#region Instantiate

		/// <summary>
		/// Only a GameObject or a Component can be copied here, while Unity's Instantiate also
		/// clones other objects such as assets.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
					CopySerializedFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			copy.EnterScene();
			if (copy.activeInHierarchy)
				GameObject.Activate(copy);
			return original is Component ? map[original] : copy;
		}

		private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.mActiveSelf = source.mActiveSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.mComponents)
			{
				if (component is Transform)
					continue;
				map[component] = copy.AttachComponent(component.GetType());
			}
			foreach (Transform child in source.transform.mChildren)
			{
				GameObject childCopy = CopyHierarchy(child.gameObject, map);
				childCopy.transform.mParent = copy.transform;
				copy.transform.mChildren.Add(childCopy.transform);
			}
			return copy;
		}

		/// <summary>
		/// Unity's serialization: public and [SerializeField] fields, delegates left
		/// out; references into the copied hierarchy point at the copies.
		/// </summary>
		private static void CopySerializedFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A public field marked [NonSerialized] is copied here too, and a dictionary
					// or plain class object is shared by reference. Unity skips the former and
					// leaves out or deep-copies the latter.
					bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
					if (!serialized || typeof(Delegate).IsAssignableFrom(field.FieldType))
						continue;
					field.SetValue(copy, Remap(field.GetValue(source), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object reference = value as Object;
			if (!ReferenceEquals(reference, null))
			{
				Object mapped;
				return map.TryGetValue(reference, out mapped) ? mapped : reference;
			}
			IList list = value as IList;
			if (list == null)
				return value;
			IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
			{
				if (value is Array)
					copy[i] = Remap(list[i], map);
				else
					copy.Add(Remap(list[i], map));
			}
			return copy;
		}

		#endregion

		/// <summary>
		/// The live components of type T in the scene, in hierarchy order.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component component in Application.LiveComponents())
			{
				if (component is T)
					found.Add((T)component);
			}
			return found.ToArray();
		}

		#region Destroy

		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			Application.sPendingDestroys.Add(obj);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj == null)
				return;
			Application.sDelayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null)
				go.transform.root.gameObject.mKeepOnLoad = true;
		}

		#endregion
	}
}
