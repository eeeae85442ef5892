using UnityEngine;

/// <summary>
/// Loads a scene through the player's own builders and lets it settle, as the player does at start.
/// </summary>
public static class TestScenes
{
	static TestScenes()
	{
		SceneBuilders.RegisterAll();
	}

	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Commands.Wait(Commands.cSettleSeconds);
	}
}
