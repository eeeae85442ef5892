using UnityEngine;
using SyreVik.Framework.UI;
using SyreVik.Framework;

/// <summary>
/// Title buttons: start the game, or open the tutorial or the credits over the title.
/// </summary>
public class PanelTitleBottom : UIBasePanel
{
  #region UIBasePanel methods

  protected override void OnAwake()
  {
    UICommon.AdjustLayoutForIPhone5(transform);
  }

  #endregion

  #region Unity message

  private void OnStartClicked()
  {
    GameManager.Instance.SendMessage(GameEvent.UI_GO_NEXT_SCENE, "GameScene");
  }

  /// <summary>
  /// TitleEntryPoint.OnBack closes the tutorial and the credits.
  /// </summary>
  private void OnTutorialClicked()
  {
    this.OpenPanel("Title/PanelTutorial", "AnchorCenter");
  }

  private void OnCreditClicked()
  {
    this.OpenPanel("PanelCredit", "AnchorCenter");
  }

  #endregion
}
