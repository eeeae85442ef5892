using UnityEngine;

namespace SyreVik.Framework.UI
{
	/// <summary>
	/// Finds or creates a named anchor object under a camera found by name.
	/// </summary>
	public class UIAnchorCreator
	{
		private const string DEFAULT_UI_CAMERA = "Camera";

		/// <summary>
		/// ui anchor, the parent transform of anchor object is ui camera object
		/// </summary>
		private UIBaseAnchor mAnchor;

		private string mDefaultCameraName = DEFAULT_UI_CAMERA;

		/// <summary>
		/// Creates an instance of the <see cref="UIAnchorCreator"/> class.<br/>
		/// </summary>
		/// <param name="defaultCameraName">Default camera name.</param>
		/// <param name="baseAnchor">Base anchor.</param>
		public UIAnchorCreator( string defaultCameraName, UIBaseAnchor baseAnchor )
		{
			// A missing anchor factory is replaced by UIAnchorNull so later calls still return a
			// transform.
			if ( null == baseAnchor )
			{
				Debug.LogError( "UIAnchorCreator initialization error! base anchor is null" );

				mAnchor = new UIAnchorNull();
			}
			else
			{
				mAnchor = baseAnchor;
			}

			mDefaultCameraName = defaultCameraName;
		}

		/// <summary>
		/// get anchor by the name of the anchor use the default camera
		/// </summary>
		/// <returns>The anchor.</returns>
		/// <param name="anchorName">Anchor name.</param>
		public Transform GetAnchor( string anchorName )
		{
			return GetAnchor( anchorName, mDefaultCameraName );
		}

		/// <summary>
		/// get anchor by the name of the anchor use the camera we specified
		/// </summary>
		/// <returns>The anchor.</returns>
		/// <param name="anchorName">Anchor name.</param>
		/// <param name="cameraName">Camera name.</param>
		public Transform GetAnchor( string anchorName, string cameraName )
		{
			Camera ret_camera = null;
			Camera[] allCameras = Camera.allCameras;

			// find existing camera
			foreach ( var iter in allCameras )
			{
				// No break, so when several cameras share the name the last match in
				// Camera.allCameras wins.
				if ( iter.name.Equals( cameraName ) )
				{
					ret_camera = iter;
				}
			}

			Transform retTransform = null;
			// Returns null when no enabled camera has the name; nothing is created.
			if ( null != ret_camera )
			{
				// if anchor has been created reuse its transform
				// if not, create it
				retTransform = ret_camera.transform.FindChild( anchorName );
				if ( null == retTransform )
				{
					retTransform = mAnchor.CreateAnchor( anchorName, ret_camera );
					retTransform.parent = ret_camera.transform;
					retTransform.localScale = Vector3.one;

					//and make sure the z value of the anchor position is same with the camera
					Vector3 temp_position = Vector3.zero;
					// Read after parenting, so z keeps the object's current world z once it is
					// re-expressed as a local offset.
					temp_position.z = retTransform.transform.position.z;

					retTransform.localPosition = temp_position;
				}
			}

			return retTransform;
		}
	}
}
