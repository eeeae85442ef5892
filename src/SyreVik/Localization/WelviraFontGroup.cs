using UnityEngine;
using System;
using System.Collections.Generic;

namespace SyreVik.Localization
{
	/// <summary>
	/// Manages a font group and player's whole language selection. 
	/// Only generates name for font group. 
	/// When the language has changed, please call GetFontData(language) to get the font of that language
	/// </summary>
	[Serializable]
	public class WelviraFontGroup
	{
		/// <summary>
		/// The literal "null" marks a group without a usable name.
		/// </summary>
		public static string NULL = "null";
		public String Name = string.Empty;
			
		/// <summary>
		/// FontKeys and FontDatas are parallel lists; a language's font sits at the same index as
		/// its key.
		/// </summary>
		[SerializeField]
		List<string> FontKeys = new List<string>();		
		
		[SerializeField]
		List<tk2dFontData> FontDatas = new List<tk2dFontData>();          

		public bool IsNameValid()
		{
			if(this.Name.Length > 0 && !this.Name.Equals(NULL))
				return true;
			return false;
		}	
		
		/// <summary>
		/// Returns null for a language that has no entry.
		/// </summary>
		public tk2dFontData GetFontData(string language)
		{
			if(FontKeys.Contains(language))
			{
				int index = FontKeys.IndexOf(language);
				return FontDatas[index];
			}
			return null;
		}
		
		/// <summary>
		/// An existing language is updated in place; otherwise both lists are appended together so
		/// they stay aligned.
		/// </summary>
		public void SetFontData(string language, tk2dFontData data)
		{
			if(FontKeys.Contains(language))
			{
				int index = FontKeys.IndexOf(language);
				FontDatas[index] = data;
			}
			else
			{
				FontKeys.Add(language);
				FontDatas.Add(data);
			}			
		}
	}
}
