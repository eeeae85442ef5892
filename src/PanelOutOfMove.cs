/*
 * Panel shown when the player runs out of moves, offering a free chance for watching an ad or
 * ending the game. While shown it keeps the banner up; hiding removes it. The free chance tries
 * the Vungle helper first, then Unity Ads, and otherwise reveals the not-available label. After
 * the player confirms, the ad plays with music muted while it runs, this panel hides and the tips
 * panel opens.
 */
using UnityEngine;
using SyreVik.Framework.UI;
using SyreVik.Framework;

public class PanelOutOfMove : UIBasePanel
{
	public tk2dTextMesh AdNotAvailableLabel;
  #region UIBasePanel methods

  protected override void OnShow(object data)
  {
    //show banner host panel if not exist
    AdiMobileHelper.ShowIfNotExist(4, 0, 0);

    // Reset on every show so an earlier "not available" message does not linger.
    UICommon.SetActive(AdNotAvailableLabel.gameObject, false);
  }

  protected override void OnHide()
  {
    AdiMobileHelper.Hide();
  }

  #endregion

  #region Unity message

  private void OnFreeChanceClicked()
  {
    if (VungleHelper.IsAdAvailable())
    {
      SyreVik.Framework.UI.ConfirmWindow.ShowWithMsg(SyreVik.Localization.WelviraLocalization.Localize("CONFIRM_WATCH_AD"),
          delegate
          {
            VungleHelper.playAd(true);
            VungleHelper.OnVungleWillShowAdCB = OnAdWillShow;
            VungleHelper.OnVungleWillCloseAdCB = OnAdWillClose;
            Hide();
            // Opened right away here, whereas the Unity Ads path opens it in OnUnityAdsVideoHide
            // once the video is gone.
            OpenPanel("Game/PanelSelectTips", "AnchorCenter");
          }, null);
    }
    else if (UnityAdsHelper.IsAdAvailable())
    {
      SyreVik.Framework.UI.ConfirmWindow.ShowWithMsg(SyreVik.Localization.WelviraLocalization.Localize("CONFIRM_WATCH_AD"),
          delegate
          {
            UnityAdsHelper.Show();
            UnityAdsHelper.OnHideAdCB = OnUnityAdsVideoHide;
            Hide();
          }, null);
    }
    else
    {
			UICommon.SetActive (AdNotAvailableLabel.gameObject, true);
      Debug.Log("Ad Not Available");
    }
  }

  private void OnAdWillShow()
  {
    // The temporary mute is cleared in OnAdWillClose or OnUnityAdsVideoHide.
    GameManager.GetFramework<AudioPlayer>().IsMusicMuteTemp = true;
  }

  private void OnAdWillClose()
  {
    GameManager.GetFramework<AudioPlayer>().IsMusicMuteTemp = false;
  }

  private void OnUnityAdsVideoHide()
  {
    GameManager.GetFramework<AudioPlayer>().IsMusicMuteTemp = false;
    OpenPanel("Game/PanelSelectTips", "AnchorCenter");
  }

  public void OnEndGameClicked()
  {
    // Reads the live round result from ScoreManager and submits its score before switching to
    // ResultScene.
    ResultInfo result = GameManager.GetFramework<ScoreManager>().GetResultInfo();
    SyreVik.Plugins.PlatformPlugins.SubmitScore(0, 0, result.Score);
    GameManager.Instance.SendMessage(GameEvent.UI_GO_NEXT_SCENE, "ResultScene");
  }

  #endregion
}
