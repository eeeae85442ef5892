/*
 * Sets up the title scene: initialises both ad helpers, calls the platform sign-in, hides the
 * platform ad, shows the top and bottom title panels and plays title music at full volume. Leaving
 * fades the music and switches only inside the fade-out callback, so FadeOutTransition must be
 * assigned for the scene to change. The back button closes the credit panel, then the tutorial,
 * and otherwise quits.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.Plugins;
using SyreVik.Transition;

public class TitleEntryPoint : BaseEntryPoint
{
  public FadeTransition FadeOutTransition;

  void Start()
  {
    VungleHelper.Init();

    UnityAdsHelper.Init();

    PlatformPlugins.SignInGameCenter();

    PlatformPlugins.SetAdVisible(false);
    GameManager.GetFramework<SyreVik.Framework.UIManager>().ShowPanel("Title/PanelTitleTop", "AnchorTop");
    GameManager.GetFramework<SyreVik.Framework.UIManager>().ShowPanel("Title/PanelTitleBottom", "AnchorBottom");

    AudioPlayer audioPlayer = GameManager.GetFramework<AudioPlayer>();
    // Music is stopped only when a different clip is playing.
    if (audioPlayer.PlayingMusicClipName != null && !audioPlayer.PlayingMusicClipName.Equals("title_bgm"))
    {
      audioPlayer.StopMusic();
    }
    audioPlayer.SetMusicVolume(1.0f);
    audioPlayer.PlayMusic("title_bgm", true);

    GameManager.Instance.RegisterEvent(GameEvent.ANDROID_BACK_BUTTON_PRESSED, this, OnBack);
  }

  protected override void OnAfterDestroy()
  {
    GameManager.Instance.UnRegisterEvent(GameEvent.ANDROID_BACK_BUTTON_PRESSED, this);
  }

  protected override void OnGoToNextScene(string nextScene)
  {
    GameManager.GetFramework<AudioPlayer>().FadeOutMusic();

    if (FadeOutTransition != null)
    {
      FadeOutTransition.FadeOut(delegate()
      {
        GoNextScene();
      });
    }
  }

  private void OnBack(object data)
  {
    if (GameManager.GetFramework<UIManager>().GetPanel("PanelCredit").IsShow())
    {
      GameManager.GetFramework<UIManager>().HidePanel("PanelCredit");
      return;
    }

    if (GameManager.GetFramework<UIManager>().GetPanel("Title/PanelTutorial").IsShow())
    {
      GameManager.GetFramework<UIManager>().HidePanel("Title/PanelTutorial");
      return;
    }

    // Reached only when neither panel is open.
    Application.Quit();
  }
}
