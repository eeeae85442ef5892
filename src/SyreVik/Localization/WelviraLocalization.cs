using UnityEngine;
using System.Collections.Generic;

namespace SyreVik.Localization
{
	/// <summary>
	/// Texts from Localization/English, KEY=text lines, read on first use.
	/// </summary>
	public static class WelviraLocalization
	{
		private const string LANGUAGE_FILE = "Localization/English";

		private static Dictionary<string, string> sTexts = null;

		/// <summary>
		/// A missing key comes back as itself.
		/// </summary>
		public static string Localize(string key)
		{
			if (sTexts == null)
				sTexts = new ByteReader(Resources.Load(LANGUAGE_FILE) as TextAsset).ReadDictionary();

			string text;
			if (sTexts.TryGetValue(key, out text))
				return text;
			return key;
		}
	}
}
