using UnityEngine;
using SyreVik.Framework.UI;
using SyreVik.Framework;

/// <summary>
/// Shows the round's score, best score, enemy reached and best enemy, with a mark on each new record.
/// </summary>
public class PanelResultCenter : UIBasePanel
{
  public tk2dTextMesh ScoreLabel;
  public tk2dTextMesh BestScoreLabel;
  public tk2dTextMesh EnemyLabel;
  public tk2dTextMesh BestEnemyLabel;
  public GameObject NewScoreMark;
  public GameObject NewEnemyMark;

  #region UIBasePanel methods

  protected override void OnShow(object data)
  {
    ResultInfo result = GameManager.GetFramework<ScoreManager>().GetResultInfo();

    UICommon.SetLabel(ScoreLabel, result.Score.ToString());
    UICommon.SetLabel(BestScoreLabel, result.BestScore.ToString());
    UICommon.SetLabel(EnemyLabel, result.EnemyId.ToString());
    UICommon.SetLabel(BestEnemyLabel, result.BestEnemyId.ToString());

    UICommon.SetActive(NewScoreMark, result.IsScoreNewRecord);
    UICommon.SetActive(NewEnemyMark, result.IsEnemyIdNewRecord);
  }

  #endregion
}
