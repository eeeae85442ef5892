/*
 * Shows the current score. The label is set to "0" on awake and on NEW_GAME, and to NewScore on
 * each SCORE_UPDATE that ScoreManager sends. The pause button opens the pause menu.
 */
using UnityEngine;
using SyreVik.Framework.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelScore : UIBasePanel
{
  public tk2dTextMesh ScoreLabel;

  protected override void OnAwake()
  {
    // Starts at "0" because no SCORE_UPDATE is sent until points are added; NEW_GAME sets it back.
    UICommon.SetLabel(ScoreLabel, "0");
    UICommon.AdjustLayoutForIPhone5(transform);
    GameManager.Instance.RegisterEvent(GameEvent.NEW_GAME, this, OnNewGame);
    GameManager.Instance.RegisterEvent(GameEvent.SCORE_UPDATE, this, OnScoreUpdate);
  }

  void OnDestroy()
  {
    GameManager.Instance.UnRegisterEvent(GameEvent.NEW_GAME, this);
    GameManager.Instance.UnRegisterEvent(GameEvent.SCORE_UPDATE, this);
  }

  #region event handler

  private void OnNewGame(object data)
  {
    UICommon.SetLabel(ScoreLabel, "0");
  }

  private void OnScoreUpdate(object data)
  {
    // The event data must be a ScoreInfo; any other type throws InvalidCastException.
    ScoreInfo scoreInfo = (ScoreInfo)(data);

    UICommon.SetLabel(ScoreLabel, scoreInfo.NewScore.ToString());
  }

  #endregion

  #region Unity message

  private void OnPauseClicked()
  {
    this.OpenPanel("Game/PanelPauseMenu", "AnchorCenter");
  }

  #endregion
}
