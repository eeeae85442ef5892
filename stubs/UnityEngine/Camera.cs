// Stand-in for UnityEngine.Camera: no rendering; one screen pixel is one world unit around the
// camera's position, the screen's centre at the camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				Camera[] cameras = allCameras;
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Component component in Application.LiveComponents())
				{
					if (component is Camera && ((Camera)component).enabled)
						cameras.Add((Camera)component);
				}
				return cameras.ToArray();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 camera = transform.position;
			return new Vector3(camera.x + position.x - Screen.width / 2f, camera.y + position.y - Screen.height / 2f, camera.z + position.z);
		}
	}
}
