/*
 * Shows the enemies and the life bar of the current battle. ENEMY_SPAWN creates an enemy keyed by
 * its boss id, and mEnemiesIdOrder keeps the spawn order. CHARACTER_ATTACK only queues its
 * AttackInfo, and each ENEMY_HIT dequeues one, so hits are matched to attacks first in, first out.
 * NEW_GAME destroys every enemy and empties all three collections.
 */
using UnityEngine;
using System.Collections.Generic;
using SyreVik.Framework;
using SyreVik.Framework.UI;

public class PanelEnemy : UIBasePanel 
{
  private Dictionary<int, Enemy> mEnemies;
  /// <summary>
  /// Holds one entry per attack not yet shown; an ENEMY_HIT with an empty queue does nothing.
  /// </summary>
  private Queue<AttackInfo> mAttackInfos;
  /// <summary>
  /// The first entry is the enemy whose hp the life bar shows.
  /// </summary>
  private List<int> mEnemiesIdOrder;
  
  public Transform EnemyLifeBar;
  public tk2dSprite NameTag;
  private EnemyLifeBar mEnemyLifeBar;

  protected override void OnAwake()
  {
    UICommon.AdjustLayoutForIPhone5(transform);
    
    mEnemies = new Dictionary<int, Enemy>();

    mAttackInfos = new Queue<AttackInfo>();
    mEnemiesIdOrder = new List<int>();

    GameManager.Instance.RegisterEvent(GameEvent.NEW_GAME, this, Reset);

    GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_ATTACK, this, OnAttack);

    GameManager.Instance.RegisterEvent(GameEvent.ENEMY_SPAWN, this, OnEnemySpawn);
    GameManager.Instance.RegisterEvent(GameEvent.ENEMY_HIT, this, OnEnemyHit);
    mEnemyLifeBar = EnemyLifeBar.GetComponent<EnemyLifeBar>();
  }

  void OnDestroy()
  {
    GameManager.Instance.UnRegisterEvent(GameEvent.NEW_GAME, this);
    GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_ATTACK, this);
    GameManager.Instance.UnRegisterEvent(GameEvent.ENEMY_SPAWN, this);
    GameManager.Instance.UnRegisterEvent(GameEvent.ENEMY_HIT, this);
    mEnemyLifeBar = null;
  }

  /// <summary>
  /// Destroys all enemy objects and drops queued attack infos, so a late hit from the old round is ignored.
  /// </summary>
  private void Reset(object data)
  {
    foreach(Enemy enemy in mEnemies.Values)
    {
      Destroy(enemy.gameObject);
    }
    mEnemies.Clear();
    mEnemiesIdOrder.Clear();
    mAttackInfos.Clear();
  }

  private void OnAttack(object data)
  {
    AttackInfo attackInfo = (AttackInfo)data;
    mAttackInfos.Enqueue(attackInfo);
  }

  private void OnEnemySpawn(object data)
  {
    BossData bossData = (BossData)data;

    string prefabPath = "Prefabs/Enemy";
    Object prefab = Resources.Load(prefabPath);

    GameObject newEnemy = Instantiate(prefab) as GameObject;

    newEnemy.transform.parent = this.transform;
    newEnemy.transform.localPosition = Vector3.zero;

    // A life bar is made only for the first enemy, when none are on screen.
    if (mEnemies.Count == 0)
    {
      mEnemyLifeBar.MakeNewLifeBar();
    }
    Enemy enemyComponent = newEnemy.GetComponent<Enemy>();
    // Dictionary.Add throws ArgumentException if this boss id is already present.
    mEnemies.Add(bossData.Id, enemyComponent);
    mEnemiesIdOrder.Add(bossData.Id);
    UICommon.SetSpriteFromTexture(enemyComponent.CharacterSprite, "Enemy/" + bossData.Prefab);
  }

  private void OnEnemyHit(object data)
  {
    if (mAttackInfos.Count == 0)
    {
      return;
    }
    AttackInfo attackInfo = mAttackInfos.Dequeue();
    foreach (EnemyInfo info in attackInfo.EnemyInfoList)
    {
      int enemyId = info.Id;
      if (info.IsDead)
      {
        // The id must be in mEnemies; the indexer throws KeyNotFoundException otherwise.
        mEnemies[enemyId].OnDead();
        mEnemies.Remove(enemyId);
        mEnemiesIdOrder.Remove(enemyId);
        // After a death, if exactly one enemy remains, a fresh life bar is made for it and the
        // name tag is set to its id in two digits, e.g. id 7 gives "Enemy07_w". If two or more (or
        // none) remain, an active bar is removed.
        if (mEnemies.Count == 1)
        {
          mEnemyLifeBar.MakeNewLifeBar();
          UICommon.SetSprite(NameTag, string.Format("Enemy{0:00}_w", mEnemiesIdOrder[0]));
          continue;
        }
        else if (mEnemyLifeBar.IsActive)
        {
          mEnemyLifeBar.DestroyLifeBar();
        }
      }
      else
      {
        Debug.Log("Enemy[" + info.Id + "] on attack " + info.OldHP + "," + info.NewHP + "," + info.MaxHp);
        // Only the front enemy in spawn order drives the life bar; OnHit gets the hp change,
        // negative for damage, e.g. 80 - 100 = -20.
        if (mEnemiesIdOrder[0] == info.Id)
        {
          mEnemyLifeBar.SetHp(info.NewHP, info.MaxHp);
        }
        mEnemies[enemyId].OnHit(info.NewHP - info.OldHP);
      }      
    }
  }
}
