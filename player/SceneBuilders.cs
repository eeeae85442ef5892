// The scenes: each builder makes only the objects that the scene held in the engine, the UI camera
// first, then the entry point and what is wired to it.
using UnityEngine;
using SyreVik.Transition;

public static class SceneBuilders
{
	public static void RegisterAll()
	{
		Register("TitleScene", BuildTitle);
		Register("GameScene", BuildGame);
		Register("ResultScene", BuildResult);
		Register("Demo (Change Scene)", BuildDemo);
	}

	private static void Register(string name, System.Action builder)
	{
		Application.RegisterScene(name, delegate
		{
			Debug.Log("scene: " + name);
			builder();
		});
	}

	private static void BuildTitle()
	{
		BuildCamera();
		GameObject entry = Inactive("TitleEntryPoint");
		entry.AddComponent<TitleEntryPoint>().FadeOutTransition = BuildFade();
		entry.SetActive(true);
	}

	private static void BuildGame()
	{
		BuildCamera();
		GameObject entry = Inactive("GameEntryPoint");
		entry.AddComponent<GameEntryPoint>().FadeTransition = BuildFade();
		entry.SetActive(true);
		new GameObject("TestButton").AddComponent<TestButton>();
	}

	private static void BuildResult()
	{
		BuildCamera();
		GameObject entry = Inactive("ResultEntryPoint");
		entry.AddComponent<ResultEntryPoint>().FadeTransition = BuildFade();
		entry.SetActive(true);
	}

	/// <summary>
	/// The transition demo: the Start button enables the closing transition, which loads the scene
	/// again when it completes; the opening transition plays as the scene starts.
	/// </summary>
	private static void BuildDemo()
	{
		BuildCamera();
		GameObject close = Inactive("TransitionClose");
		close.AddComponent<EMTransition>();
		close.AddComponent<TransitionCloseComplete>();
		GameObject open = new GameObject("TransitionOpen");
		open.AddComponent<EMTransition>();
		open.AddComponent<TransitionOpenComplete>();
		GameObject button = Inactive("StartButton");
		button.AddComponent<StartButton>().transition = close.GetComponent<EMTransition>();
		button.SetActive(true);
	}

	private static void BuildCamera()
	{
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
	}

	private static FadeTransition BuildFade()
	{
		GameObject fade = new GameObject("FadeTransition");
		FadeTransition transition = fade.AddComponent<FadeTransition>();
		transition.Sprite = fade.AddComponent<tk2dSprite>();
		transition.Sprite.color = Color.clear;
		return transition;
	}

	/// <summary>
	/// Fields are wired before Awake, as the engine does for a scene's objects.
	/// </summary>
	private static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}
}
