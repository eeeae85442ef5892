/*
 * Sets up the game scene. On awake it restarts the background music at 0.4 volume, obtains the
 * character and score frameworks, initialises the board and starts a new one. On Start it hides
 * the platform ad, shows four panels and listens for the Android back button until OnAfterDestroy.
 * Leaving the scene fades the music and, when a fade transition is assigned, switches scene only
 * after the fade-out ends.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.Plugins;
using SyreVik.Transition;

public class GameEntryPoint : BaseEntryPoint
{
  public FadeTransition FadeTransition;

  protected override void OnAwake()
  {
    GameManager.GetFramework<AudioPlayer>().StopMusic();
    GameManager.GetFramework<AudioPlayer>().SetMusicVolume(0.4f);
    GameManager.GetFramework<AudioPlayer>().PlayMusic("game_bgm", true);

    // The results are not used; the calls only obtain these frameworks before the board is set up.
    GameManager.GetFramework<CharacterManager>();
    GameManager.GetFramework<ScoreManager>();
    GameManager.GetFramework<BoardManager>().Init();
    GameManager.GetFramework<BoardManager>().NewBoard();
  }

  #region MonoBehaviour functions

  void Start()
  {
    PlatformPlugins.SetAdVisible(false);
    GameManager.GetFramework<UIManager>().ShowPanel("PanelBackground", "AnchorBottom");
    GameManager.GetFramework<UIManager>().ShowPanel("PanelScore", "AnchorBottom");
    GameManager.GetFramework<UIManager>().ShowPanel("PanelCharacter", "AnchorBottom");
    GameManager.GetFramework<UIManager>().ShowPanel("PanelEnemy", "AnchorBottom");

    // Registered here and removed in OnAfterDestroy, so the handler lives as long as this entry
    // point.
    GameManager.Instance.RegisterEvent(GameEvent.ANDROID_BACK_BUTTON_PRESSED, this, OnBack);
  }

  #endregion

  protected override void OnAfterDestroy()
  {
    GameManager.Instance.UnRegisterEvent(GameEvent.ANDROID_BACK_BUTTON_PRESSED, this);
  }

  protected override void OnGoToNextScene(string nextScene)
  {
    GameManager.GetFramework<AudioPlayer>().FadeOutMusic();

    if (FadeTransition != null)
    {
      FadeTransition.FadeOut(delegate()
      {
        GoNextScene();
      });
    }
    else
    {
      // With no transition assigned, the scene switches at once.
      GoNextScene();
    }
  }

  private void OnBack(object data)
  {
    // Checked first, so back on the out-of-move panel ends the game instead of opening the pause
    // menu over it.
    if (GameManager.GetFramework<UIManager>().GetPanel("Game/PanelOutOfMove").IsShow())
    {
      ((PanelOutOfMove)GameManager.GetFramework<UIManager>().GetPanel("Game/PanelOutOfMove")).OnEndGameClicked();
      return;
    }

    // A second back press closes an open pause menu; otherwise the pause menu is opened.
    if (GameManager.GetFramework<UIManager>().GetPanel("Game/PanelPauseMenu").IsShow())
    {
      GameManager.GetFramework<UIManager>().HidePanel("Game/PanelPauseMenu");
      return;
    }

    GameManager.GetFramework<UIManager>().ShowPanel("Game/PanelPauseMenu", "AnchorCenter");
  }
}
