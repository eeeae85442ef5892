using UnityEngine;
using SyreVik.Framework.UI;
using SyreVik.Framework;

/// <summary>
/// Result buttons: retry goes to the game, title to the title screen.
/// </summary>
public class PanelResultBottom : UIBasePanel
{
  #region UIBasePanel methods

  protected override void OnAwake()
  {
    UICommon.AdjustLayoutForIPhone5(transform);
  }

  #endregion

  #region Unity message

  private void OnRetryClicked()
  {
    GameManager.Instance.SendMessage(GameEvent.UI_GO_NEXT_SCENE, "GameScene");
  }

  private void OnTitleClicked()
  {
    GameManager.Instance.SendMessage(GameEvent.UI_GO_NEXT_SCENE, "TitleScene");
  }

  #endregion
}
