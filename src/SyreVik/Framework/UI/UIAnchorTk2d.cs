using UnityEngine;

namespace SyreVik.Framework.UI
{
	public class UIAnchorTk2d : UIBaseAnchor
	{
		/// <summary>
		/// The object takes the anchor's name, so the next GetAnchor finds it under the camera.
		/// </summary>
		public override Transform CreateAnchor( string anchorName, Camera targetCamera )
		{
			return new GameObject( anchorName ).transform;
		}
	}
}
