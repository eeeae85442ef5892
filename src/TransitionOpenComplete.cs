/*
 * Receives OnTransitionComplete and does nothing with it.
 */
using UnityEngine;

public class TransitionOpenComplete : MonoBehaviour {	
	void OnTransitionComplete()
	{
	}
}
