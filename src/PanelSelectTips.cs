using UnityEngine;
using SyreVik.Framework.UI;
using SyreVik.Framework;

/// <summary>
/// Shown after the free-chance ad: blows up every block of the chosen value and resumes the board.
/// </summary>
public class PanelSelectTips : UIBasePanel
{
  #region Unity message

  private void OnTip2Clicked()
  {
    BlowUp(2);
  }

  private void OnTip4Clicked()
  {
    BlowUp(4);
  }

  private void OnTip8Clicked()
  {
    BlowUp(8);
  }

  #endregion

  /// <summary>
  /// When no block holds the value the panel stays, so another value can be chosen.
  /// </summary>
  private void BlowUp(int value)
  {
    BoardManager boardManager = GameManager.GetFramework<BoardManager>();
    if (boardManager.BlowUpBlock(value) > 0)
    {
      Hide();
      boardManager.Resume();
    }
  }
}
