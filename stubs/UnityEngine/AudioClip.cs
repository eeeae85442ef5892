// Stand-in for UnityEngine.AudioClip: a sound, known only by its name.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
