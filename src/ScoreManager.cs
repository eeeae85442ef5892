/*
 * Tracks the score and the last defeated enemy of the current round and keeps best values in
 * PlayerPrefs. NEW_GAME resets the round, ADD_SCORE adds points and rebroadcasts them as
 * SCORE_UPDATE, DEFEAT_ENEMY records the boss, and END_GAME or ALL_ENEMY_DEAD compare against the
 * bests and save them. GetResultInfo returns the live ResultInfo object, which later rounds keep
 * changing.
 */
using UnityEngine;
using SyreVik.Framework;

public class ScoreManager : GameFramework
{
  private static readonly string cKeyBestScore = "KEY_INT_BEST_SCORE";
  private static readonly string cKeyBestEnemy = "KEY_INT_BEST_ENEMY";

  private ResultInfo mResult;

  /// <summary>
  /// Set once per round, so only the first SCORE_UPDATE that passes the best score has
  /// IsBreakRecord true.
  /// </summary>
  private bool mIsBreakRecord;

  #region MonoBehaviour method

  void Awake()
  {
    Initialize();

    GameManager.Instance.RegisterEvent(GameEvent.NEW_GAME, this, NewRound);
    GameManager.Instance.RegisterEvent(GameEvent.ADD_SCORE, this, OnScoreAdd);
    GameManager.Instance.RegisterEvent(GameEvent.DEFEAT_ENEMY, this, OnEnemyDefeat);
    GameManager.Instance.RegisterEvent(GameEvent.END_GAME, this, EndRound);
    GameManager.Instance.RegisterEvent(GameEvent.ALL_ENEMY_DEAD, this, EndRound);
  }

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  void OnDestroy()
  {
    GameManager.Instance.UnRegisterEvent(GameEvent.NEW_GAME, this);
    GameManager.Instance.UnRegisterEvent(GameEvent.ADD_SCORE, this);
    GameManager.Instance.UnRegisterEvent(GameEvent.DEFEAT_ENEMY, this);
    GameManager.Instance.UnRegisterEvent(GameEvent.END_GAME, this);
    GameManager.Instance.UnRegisterEvent(GameEvent.ALL_ENEMY_DEAD, this);
  }
  #endregion

  private void Initialize()
  {
    mIsBreakRecord = false;
    mResult = new ResultInfo();
    mResult.Score = 0;
    mResult.EnemyId = 0;

    // Missing keys are written as 0 so later reads find them.
    if (PlayerPrefs.HasKey(cKeyBestScore))
    {
      mResult.BestScore = PlayerPrefs.GetInt(cKeyBestScore);
    }
    else
    {
      mResult.BestScore = 0;
      PlayerPrefs.SetInt(cKeyBestScore, mResult.BestScore);
    }

    if (PlayerPrefs.HasKey(cKeyBestEnemy))
    {
      mResult.BestEnemyId = PlayerPrefs.GetInt(cKeyBestEnemy);
    }
    else
    {
      mResult.BestEnemyId = 0;
      PlayerPrefs.SetInt(cKeyBestEnemy, mResult.BestEnemyId);
    }
  }

  public ResultInfo GetResultInfo()
  {
    return mResult;
  }

  private void NewRound(object data)
  {
    // EnemyDefeatList is created only here, so NEW_GAME must arrive before any DEFEAT_ENEMY.
    mResult.EnemyDefeatList = new System.Collections.Generic.List<BossData>();
    mResult.Score = 0;
    mResult.EnemyId = 0;
    mResult.IsScoreNewRecord = false;
    mResult.IsEnemyIdNewRecord = false;
    mIsBreakRecord = false;
  }

  /// <summary>
  /// Both END_GAME and ALL_ENEMY_DEAD call this; a second call in one round finds Score no longer
  /// greater than BestScore, so nothing is set or saved again.
  /// </summary>
  private void EndRound(object data)
  {
    if (mResult.Score > mResult.BestScore)
    {
      mResult.IsScoreNewRecord = true;
      mResult.BestScore = mResult.Score;
      PlayerPrefs.SetInt(cKeyBestScore, mResult.BestScore);
    }

    // EnemyId is the id of the last defeated boss, compared with the best as is.
    if (mResult.EnemyId > mResult.BestEnemyId)
    {
      mResult.IsEnemyIdNewRecord = true;
      mResult.BestEnemyId = mResult.EnemyId;
      PlayerPrefs.SetInt(cKeyBestEnemy, mResult.BestEnemyId);
    }
  }

  private void OnScoreAdd(object data)
  {
    int addScore = (int)data;
    ScoreInfo scoreInfo = new ScoreInfo();
    scoreInfo.OldScore = mResult.Score;
    scoreInfo.DiffScore = addScore;
    mResult.Score += addScore;
    scoreInfo.NewScore = mResult.Score;
    scoreInfo.IsBreakRecord = false;
    // Example: best 100, adding 60 then 50 gives 60 (no flag) then 110 (flag set); a later add to
    // 130 sends false.
    if (!mIsBreakRecord && mResult.Score > mResult.BestScore)
    {
      mIsBreakRecord = true;
      scoreInfo.IsBreakRecord = true;
    }

    GameManager.Instance.SendMessage(GameEvent.SCORE_UPDATE, scoreInfo);
  }

  private void OnEnemyDefeat(object data)
  {
    BossData enemy = (BossData)data;
    mResult.EnemyDefeatList.Add(enemy);
    // Overwritten on each defeat, so it ends as the last boss defeated.
    mResult.EnemyId = enemy.Id;
  }
}
