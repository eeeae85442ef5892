// Stand-in for UnityEngine.Texture: an image, known only by its name.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
