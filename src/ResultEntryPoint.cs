/*
 * Sets up the result scene: shows the banner and the platform ad, three result panels, title music
 * at full volume, and a fade-in. Leaving hides the banner, fades the music only when heading to
 * GameScene, and switches after the fade-out if a transition is assigned. The back button starts
 * another game.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.Plugins;
using SyreVik.Transition;

public class ResultEntryPoint : BaseEntryPoint
{
  public FadeTransition FadeTransition;

  void Start()
  {
    //show banner host panel if not exist
    AdiMobileHelper.ShowIfNotExist(4, 0, 0);

    PlatformPlugins.SetAdVisible(true);
    GameManager.GetFramework<SyreVik.Framework.UIManager>().ShowPanel("PanelAd", "AnchorBottom");
    GameManager.GetFramework<SyreVik.Framework.UIManager>().ShowPanel("Result/PanelResultCenter", "AnchorCenter");
    GameManager.GetFramework<SyreVik.Framework.UIManager>().ShowPanel("Result/PanelResultBottom", "AnchorBottom");

    GameManager.GetFramework<SyreVik.Framework.AudioPlayer>().StopMusic();
    GameManager.GetFramework<SyreVik.Framework.AudioPlayer>().SetMusicVolume(1.0f);
    GameManager.GetFramework<SyreVik.Framework.AudioPlayer>().PlayMusic("title_bgm", true);

    ShowEnterTransition();

    GameManager.Instance.RegisterEvent(GameEvent.ANDROID_BACK_BUTTON_PRESSED, this, OnBack);
  }

  protected override void OnAfterDestroy()
  {
    GameManager.Instance.UnRegisterEvent(GameEvent.ANDROID_BACK_BUTTON_PRESSED, this);
  }

  private void ShowEnterTransition()
  {
    if (FadeTransition != null)
    {
      // The fade-in needs no follow-up, so its callback is empty.
      FadeTransition.FadeIn(delegate()
      {
      });
    }
  }
  
  protected override void OnGoToNextScene(string nextScene)
  {
    AdiMobileHelper.Hide();

    // Other targets keep title_bgm playing, and TitleEntryPoint only stops music when a different
    // clip is playing.
    if (nextScene.Equals("GameScene"))
    {
      GameManager.GetFramework<AudioPlayer>().FadeOutMusic();
    }

    if (FadeTransition != null)
    {
      FadeTransition.FadeOut(delegate()
      {
        GoNextScene();
      });
    }
    else
    {
      GoNextScene();
    }
  }

  private void OnBack(object data)
  {
    GameManager.Instance.SendMessage(GameEvent.UI_GO_NEXT_SCENE, "GameScene");
  }
}
