// Part of the engine stand-in: builds a prefab's GameObject template from the prefab text (one line
// per object, two spaces of indent per level; component names, key=value fields, active= and position=).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static class PrefabReader
	{
		private static Dictionary<string, Type> sComponentTypes;

		public static GameObject Read(string[] lines)
		{
			List<GameObject> levels = new List<GameObject>();
			Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
			List<KeyValuePair<Component, string>> assignments = new List<KeyValuePair<Component, string>>();
			foreach (string line in lines)
			{
				string trimmed = line.Trim();
				if (trimmed.Length == 0 || trimmed.StartsWith("#"))
					continue;
				int level = (line.Length - line.TrimStart(' ').Length) / 2;
				string[] words = trimmed.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				GameObject go = new GameObject(words[0], true);
				if (level > 0)
					go.transform.parent = levels[level - 1].transform;
				levels.RemoveRange(level, levels.Count - level);
				levels.Add(go);
				if (!named.ContainsKey(go.name))
					named[go.name] = go;

				Component last = null;
				for (int i = 1; i < words.Length; i++)
				{
					string word = words[i];
					if (word.StartsWith("active="))
						go.mActiveSelf = bool.Parse(word.Substring(7));
					else if (word.StartsWith("position="))
						go.transform.localPosition = (Vector3)Parse(typeof(Vector3), word.Substring(9), named);
					else if (word.Contains("="))
						assignments.Add(new KeyValuePair<Component, string>(last, word));
					else
						last = word == "Transform" ? go.transform : go.AttachComponent(ComponentType(word));
				}
			}
			foreach (KeyValuePair<Component, string> assignment in assignments)
				Assign(assignment.Key, assignment.Value, named);
			return levels[0];
		}

		private static Type ComponentType(string name)
		{
			if (sComponentTypes == null)
			{
				sComponentTypes = new Dictionary<string, Type>();
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = assembly.GetTypes(); }
					catch (ReflectionTypeLoadException) { continue; }
					foreach (Type type in types)
					{
						if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
							sComponentTypes[type.Name] = type;
					}
				}
			}
			Type found;
			if (!sComponentTypes.TryGetValue(name, out found))
				throw new ArgumentException("Prefab names an unknown component: " + name);
			return found;
		}

		private static void Assign(Component component, string word, Dictionary<string, GameObject> named)
		{
			int split = word.IndexOf('=');
			string key = word.Substring(0, split);
			string value = word.Substring(split + 1);
			for (Type type = component.GetType(); type != null; type = type.BaseType)
			{
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo field = type.GetField(key, flags);
				if (field != null)
				{
					field.SetValue(component, Parse(field.FieldType, value, named));
					return;
				}
				// When no field has the key, a writable property is set through its setter,
				// running its code (AudioSource.volume clamps). Unity's prefab loading fills
				// serialized fields only and runs no setter.
				PropertyInfo property = type.GetProperty(key, flags);
				if (property != null && property.CanWrite)
				{
					property.SetValue(component, Parse(property.PropertyType, value, named));
					return;
				}
			}
			throw new ArgumentException("Prefab sets an unknown member: " + component.GetType().Name + "." + key);
		}

		private static object Parse(Type type, string value, Dictionary<string, GameObject> named)
		{
			string[] parts = value.Split(',');
			if (type == typeof(string))
				return value;
			if (type == typeof(bool))
				return bool.Parse(value);
			if (type == typeof(int))
				return int.Parse(value, CultureInfo.InvariantCulture);
			if (type == typeof(float))
				return float.Parse(value, CultureInfo.InvariantCulture);
			if (type.IsEnum)
				return Enum.Parse(type, value);
			if (type == typeof(Vector3) || type == typeof(Vector2))
			{
				Vector3 v = new Vector3(Number(parts, 0), Number(parts, 1), Number(parts, 2));
				return type == typeof(Vector3) ? (object)v : (Vector2)v;
			}
			if (type == typeof(Color))
				return new Color(Number(parts, 0), Number(parts, 1), Number(parts, 2), parts.Length > 3 ? Number(parts, 3) : 1f);
			GameObject go;
			if (!named.TryGetValue(value, out go))
			{
				Object asset = Resources.Load(value);
				go = asset as GameObject;
				if (go == null)
					return asset;
			}
			if (type == typeof(GameObject))
				return go;
			return go.GetComponent(type);
		}

		private static float Number(string[] parts, int index)
		{
			return index < parts.Length ? float.Parse(parts[index], CultureInfo.InvariantCulture) : 0f;
		}
	}
}
