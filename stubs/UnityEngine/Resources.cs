// Stand-in for UnityEngine.Resources: reads Resources/<path>.<ext> beside the assembly; a .prefab
// gives a GameObject template, .csv/.txt a TextAsset, .wav an AudioClip, .png a Texture2D.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (sLoaded.TryGetValue(path, out asset))
				return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".prefab"))
				asset = PrefabReader.Read(File.ReadAllLines(file + ".prefab"));
			else if (File.Exists(file + ".csv"))
				asset = new TextAsset(File.ReadAllBytes(file + ".csv"));
			else if (File.Exists(file + ".txt"))
				asset = new TextAsset(File.ReadAllBytes(file + ".txt"));
			else if (File.Exists(file + ".wav"))
				asset = new AudioClip();
			else if (File.Exists(file + ".png"))
				asset = new Texture2D();
			else
				return null;
			if (!(asset is GameObject))
				asset.name = Path.GetFileName(path);
			sLoaded[path] = asset;
			return asset;
		}
	}
}
