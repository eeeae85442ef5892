/*
 * Shows a rating prompt at most once per app run and never after the player accepted it.
 * Acceptance is stored as a PlayerPrefs key whose presence alone marks it done. The callback is
 * held in a static field, called once on accept and then cleared.
 */
using UnityEngine;
using SyreVik.Framework.UI;

public class RatingHelper
{
  public delegate void EventCallback();
  public static bool sIsGamePlayed = false;
  private const string IS_RATING_REVIEWD = "IS_RATING_REVIEWD";

  public static bool sIsShowed = false;


  private static EventCallback sOnOkToRatingCB = null;

  public static bool IsReviewd()
  {
    return PlayerPrefs.HasKey(IS_RATING_REVIEWD);
  }

  private static void SetRatingDone()
  {
    PlayerPrefs.SetInt(IS_RATING_REVIEWD, 1);
  }

  public static void ShowRating(EventCallback okRatingCB)
  {
    if (IsReviewd())
    {
      return;
    }
    if (sIsShowed)
    {
      return;
    }
    sOnOkToRatingCB = okRatingCB;
    ConfirmWindow.ShowWithMsg(SyreVik.Localization.WelviraLocalization.Localize("RATING_MSG"),
               delegate
               {
                 SetRatingDone();
                 if (sOnOkToRatingCB != null)
                 {
                   sOnOkToRatingCB();
                 }
                 sOnOkToRatingCB = null;
               }, null);
    // Set even if the player declines, so declining blocks further prompts for this run; no key is
    // written, so the prompt can return next launch.
    sIsShowed = true;
  }
}
