/*
 * Loads the Demo (Change Scene) level when OnTransitionComplete is received.
 */
using UnityEngine;

public class TransitionCloseComplete : MonoBehaviour {	
	void OnTransitionStart()
	{
	}
	
	void OnTransitionComplete()
	{
		Application.LoadLevel("Demo (Change Scene)");
	}
}
