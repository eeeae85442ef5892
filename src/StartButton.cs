using UnityEngine;
using SyreVik.Transition;

public class StartButton : MonoBehaviour
{			
	public EMTransition transition;
	
	private bool isButtonVisible = true;
	
	void Awake()
	{
	}
	
	void OnGUI()
	{
		// Once hidden, the button is never drawn again; a click with no transition assigned leaves
		// it showing.
		if(!isButtonVisible)
			return;
		
		// Make a start button
		if(GUI.Button(new Rect(Screen.width/2 - 80, Screen.height - 80, 160, 40), "Start") && transition)
		{	
			// Active the transition, so that it will starting play
			transition.gameObject.SetActive(true);
			
			// Do not show start button anymore
			isButtonVisible = false;
		}
	}
}
