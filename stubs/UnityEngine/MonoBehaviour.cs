// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts; the engine calls their
// Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy and OnApplicationQuit.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
