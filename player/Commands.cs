// The typed commands: each sets the input a person would give, runs its frames, then lets the game
// settle for a while.
using System;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	public const float cSettleSeconds = 1.5f;
	/// <summary>
	/// Computed once, from the screen size when the class is first used; a later change of screen
	/// size does not move it.
	/// </summary>
	private static readonly Vector3 sScreenCentre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

	public static void Run(string line)
	{
		// Runs of spaces collapse, so "drag  Grid  -50" gives the three words drag, Grid and -50;
		// a blank line would give no words and words[0] would throw, so Program skips blank lines
		// before calling.
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "left":
			case "right":
			case "up":
			case "down":
			case "new":
				Input.SetButtonDown(words[0]);
				Application.RunFrame();
				break;
			case "swipe":
				Swipe(words[1]);
				break;
			case "back":
				Input.SetKeyDown(KeyCode.Escape);
				Application.RunFrame();
				break;
			case "click":
				// Sends the third word as a message to the named object, for example "click
				// PanelTitleBottom OnStartClicked"; no frame runs until the settle wait below.
				Find(words[1]).SendMessage(words[2]);
				break;
			case "gui":
				// Everything after "gui " is the name, so it may hold spaces: "gui  Start Game"
				// gives "Start Game".
				Input.SetGUIClick(line.Trim().Substring(4).Trim());
				Application.RunFrame();
				break;
			case "drag":
				Drag(Find(words[1]).GetComponent<tk2dUIItem>(), Number(words[2]));
				break;
			case "wheel":
				tk2dUIItem item = Find(words[1]).GetComponent<tk2dUIItem>();
				// The item is hovered only for the one frame that reads the wheel value.
				item.HoverOver();
				Input.SetAxis("Mouse ScrollWheel", Number(words[2]));
				Application.RunFrame();
				item.HoverOut();
				break;
			case "wait":
				Wait(Number(words[1]));
				// Returns so that only the asked-for time runs, with no settle wait added.
				return;
			default:
				throw new ArgumentException("unknown command: " + words[0]);
		}
		Wait(cSettleSeconds);
	}

	public static void Wait(float seconds)
	{
		// The frame count is re-evaluated on each pass: 1.5 s at a deltaTime of 1/60 gives 90
		// frames; the loop stops early once the application stops playing.
		for (int i = 0; i < Mathf.RoundToInt(seconds / Time.deltaTime) && Application.isPlaying; i++)
			Application.RunFrame();
	}

	/// <summary>
	/// A mouse drag of 100 pixels from the screen's centre, over a few frames.
	/// </summary>
	private static void Swipe(string direction)
	{
		// Steps of 25 pixels; any word but left, right or up means down.
		Vector3 step = direction == "left" ? new Vector3(-25f, 0f, 0f) : direction == "right" ? new Vector3(25f, 0f, 0f)
			: direction == "up" ? new Vector3(0f, 25f, 0f) : new Vector3(0f, -25f, 0f);
		// Five pressed frames, at offsets 0, 25, 50, 75 and 100 pixels, then a release at 100.
		for (int i = 0; i <= 4; i++)
		{
			Input.SetMouse(true, sScreenCentre + step * i);
			Application.RunFrame();
		}
		Input.SetMouse(false, sScreenCentre + step * 4);
		Application.RunFrame();
	}

	private static void Drag(tk2dUIItem item, float dx)
	{
		item.Press(sScreenCentre);
		Application.RunFrame();
		// The offset is split into five equal steps ending at dx: a dx of -50 gives -10, -20, -30,
		// -40 and -50.
		for (int i = 1; i <= 5; i++)
		{
			item.Drag(sScreenCentre + new Vector3(dx * i / 5f, 0f, 0f));
			Application.RunFrame();
		}
		item.Release();
		Application.RunFrame();
	}

	private static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
			throw new ArgumentException("no active object named " + name);
		return found;
	}

	private static float Number(string word)
	{
		// The invariant culture makes "0.5" parse on any locale; text that is not a number throws,
		// and Program prints it as an error.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
