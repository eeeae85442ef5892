/*
 * Pause menu: while visible the board is paused and the banner is shown; hiding removes the banner
 * and resumes the board. Restart hides the menu and then starts a new board.
 */
using UnityEngine;
using SyreVik.Framework.UI;
using SyreVik.Framework;

public class PanelPauseMenu : UIBasePanel
{
  #region UIBasePanel methods

  protected override void OnShow(object data)
  {
    //show banner host panel if not exist
    AdiMobileHelper.ShowIfNotExist(4, 0, 0);
    GameManager.GetFramework<BoardManager>().Pause();
  }

  protected override void OnHide()
  {
    AdiMobileHelper.Hide();
    GameManager.GetFramework<BoardManager>().Resume();
  }

  #endregion

  #region Unity message

  private void OnResumeClicked()
  {
    this.Hide();
  }

  private void OnRestartClicked()
  {
    // Hidden before NewBoard so the menu closes before the new board starts.
    Hide();
    GameManager.GetFramework<BoardManager>().NewBoard();
  }

  private void OnBackToTitleClicked()
  {
    GameManager.Instance.SendMessage(GameEvent.UI_GO_NEXT_SCENE, "TitleScene");
  }

  #endregion
}
