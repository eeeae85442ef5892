/*
 * Turns board attacks into boss damage. On NEW_GAME, which BoardManager.NewBoard sends, NewRound
 * copies the boss table into mAliveEnemyList and announces the first boss. OnBoardAttack looks up
 * a pawn by number, spends its AttackPower on the bosses front to back, and reports the result,
 * the score and, when none remain, the end of the round.
 */
using UnityEngine;
using System.Collections.Generic;

using SyreVik.Framework;

/// <summary>
/// Being a class, it lets OnBoardAttack change Data.HP in place through mAliveEnemyList[0].
/// </summary>
public class AliveEnemy
{
	public BossData Data;
}

public class CharacterManager : GameFramework
{
	TableBossList mTableBossList;
	TablePawnList mTablePawnList;
	List<AliveEnemy> mAliveEnemyList;
	
	void Awake()
	{
		GameManager.Instance.RegisterEvent(GameEvent.NEW_GAME, this, NewRound);
        mTableBossList = new TableBossList();
        mTablePawnList = new TablePawnList();
		mAliveEnemyList = new List<AliveEnemy>();
	}

	void OnDestroy()
	{
		GameManager.Instance.UnRegisterEvent(GameEvent.NEW_GAME, this);
	}

	public void NewRound(object data)
	{
        Debug.Log("CharacterManager::NewRound");

		List<BossData> bossDataList = mTableBossList.MakeBossList();
		// The list is rebuilt from fresh table copies, so every round starts each boss at full HP.
		mAliveEnemyList = new List<AliveEnemy>();

		foreach (BossData bossData in bossDataList)
		{
			AliveEnemy newEnemy = new AliveEnemy();
			newEnemy.Data = bossData;
			mAliveEnemyList.Add(newEnemy);
		}

		if (mAliveEnemyList.Count <= 0)
		{
			Debug.LogWarning("BossList error , Please check table BossList");
			return;
		}

		ShowEnemy(mAliveEnemyList[0].Data);
	}

	void ShowEnemy(BossData inBoss)
	{
        Debug.Log("Send GameEvent : ENEMY_SPAWN");
		GameManager.Instance.SendMessage(GameEvent.ENEMY_SPAWN, inBoss);
	}

	void ShowAttacker(PawnData inPawn)
	{
		GameManager.Instance.SendMessage(GameEvent.CHARACTER_ATTACK, inPawn);
	}

	public void OnBoardAttack(int inAttackNumber)
    {
		PawnData pawnData = mTablePawnList.GetData(inAttackNumber);
		AttackInfo attackResult = new AttackInfo();
		attackResult.Attacker = pawnData;
		attackResult.EnemyInfoList = new List<EnemyInfo>();

		// Damage carries over between bosses. With power 50 against bosses of 30 and 40 HP, the
		// first dies with 20 left, the second drops to 20 HP, and two EnemyInfo entries are
		// recorded.
		int currentDmg = pawnData.AttackPower;
		while (currentDmg > 0)
		{
			if (mAliveEnemyList.Count > 0)
			{

				int targetId = mAliveEnemyList[0].Data.Id;
				int targetOldHp = mAliveEnemyList[0].Data.HP;
				int targetNewHp = targetOldHp;
                int targetMaxHp = mAliveEnemyList[0].Data.HPMax;

                // An exact kill defeats the boss as an overkill does.
                if (currentDmg < targetOldHp)
                {
                    targetNewHp = targetOldHp - currentDmg;
                    currentDmg = 0;
                    mAliveEnemyList[0].Data.HP = targetNewHp;
                }
                else
                {
                    targetNewHp = 0;
                    currentDmg -= targetOldHp;
                    GameManager.Instance.SendMessage(GameEvent.DEFEAT_ENEMY, mAliveEnemyList[0].Data);
                    mAliveEnemyList.RemoveAt(0);
                    if (mAliveEnemyList.Count > 0)
                        ShowEnemy(mAliveEnemyList[0].Data);

                }

				EnemyInfo enemyInfo = new EnemyInfo();
				enemyInfo.Id = targetId;
				enemyInfo.OldHP = targetOldHp;
				enemyInfo.NewHP = targetNewHp;
				enemyInfo.IsDead = targetNewHp <= 0;
                enemyInfo.MaxHp = targetMaxHp;

				attackResult.EnemyInfoList.Add(enemyInfo);

			}
			else
			{
				break;
			}
		}

		GameManager.Instance.SendMessage(GameEvent.CHARACTER_ATTACK, attackResult);
		// Score is the pawn's full AttackPower, even when part of it had no boss left to hit.
		GameManager.Instance.SendMessage(GameEvent.ADD_SCORE, attackResult.Attacker.AttackPower);

		// The round ends once every boss is gone, whether by this attack or an empty list.
		if (mAliveEnemyList.Count <= 0)
		{
            Debug.Log("Send GameEvent : ALL_ENEMY_DEAD");
			GameManager.Instance.SendMessage(GameEvent.ALL_ENEMY_DEAD);
			GameManager.Instance.SendMessage(GameEvent.UI_GO_NEXT_SCENE, "ResultScene");
		}
	}

}
