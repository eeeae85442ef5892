using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnchorNull : UIBaseAnchor
    {
        /// <summary>
        /// create an anchor acrroding to the anchor name
        /// </summary>
        public override Transform CreateAnchor( string anchorName, Camera targetCamera )
        {
            Debug.LogWarning( "Warning: UIAnchorNull CreateAnchor method is called" );

            // Ignores the requested name, so a later GetAnchor with the same name will not find it
            // and will create another.
            GameObject pGameObject = new GameObject( "UIAnchorNullObject" );

            return pGameObject.transform;
        }
    }
}
