using UnityEngine;

namespace SyreVik.Framework.UI
{
	/// <summary>
	/// Makes the object of a named anchor; UIAnchorCreator parents it under the camera.
	/// </summary>
	public abstract class UIBaseAnchor
	{
		public abstract Transform CreateAnchor( string anchorName, Camera targetCamera );
	}
}
