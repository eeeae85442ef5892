// Stand-in for UnityEngine.AudioListener: there is no speaker here.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
