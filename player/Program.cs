// The start: does the engine player's part. Loads the first scene, then reads one command a line,
// runs the frames it needs and prints the screen; end of input quits.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		SceneBuilders.RegisterAll();
		Application.LoadLevel(args.Length > 0 ? args[0] : "TitleScene");
		Commands.Wait(Commands.cSettleSeconds);
		Console.WriteLine(ScreenPrinter.Print());

		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			try
			{
				Commands.Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
			Console.WriteLine(ScreenPrinter.Print());
		}
		if (Application.isPlaying)
			Application.Quit();
	}
}
