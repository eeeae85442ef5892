using UnityEngine;

namespace SyreVik.Framework.UI
{
	public static class UICommon
	{
		public static void SetLabel(tk2dTextMesh label, string text)
		{
			label.text = text;
			label.Commit();
		}

		public static void SetActive(GameObject target, bool active)
		{
			target.SetActive(active);
		}

		public static void SetSprite(tk2dSprite sprite, string spriteName)
		{
			sprite.spriteName = spriteName;
		}

		public static void SetSpriteFromTexture(tk2dSpriteFromTexture sprite, string texturePath)
		{
			sprite.texture = Resources.Load(texturePath) as Texture2D;
		}

		/// <summary>
		/// On a screen taller than 2:3 (iPhone 5 and after) a bottom-anchored panel is raised by the
		/// banner's height.
		/// </summary>
		public static void AdjustLayoutForIPhone5(Transform panel)
		{
			if ((float)Screen.height / Screen.width > 1.5f)
			{
				Vector3 position = panel.localPosition;
				position.y += GameDefine.AD_HEIGHT;
				panel.localPosition = position;
			}
		}
	}
}
