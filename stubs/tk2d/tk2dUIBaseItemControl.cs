// Stand-in for the 2D Toolkit's tk2dUIBaseItemControl: only its helper that shows or hides a control.
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public static void ChangeGameObjectActiveState(GameObject go, bool active)
	{
		go.SetActive(active);
	}
}
