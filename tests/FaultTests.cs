/*
 * Loads GameScene through TestScenes, drives the game's managers directly through
 * GameManager.GetFramework, and then checks what is left in the scene: the filled slots after a
 * new board, the boss shown after an exact kill, and the blocks after a blown-up block slides
 * away.
 */
using System.Linq;
using SyreVik.Framework;
using UnityEngine;
using Xunit;

public class FaultTests
{
	[Fact]
	public void NewBoardEmptiesEverySlotBeforeItPlacesTheTwoNewBlocks()
	{
		TestScenes.Load("GameScene");
		GameManager.GetFramework<BoardManager>().NewBoard();
		Assert.Equal(2, Object.FindObjectsOfType<Slot>().Count(slot => !slot.IsEmpty()));
	}

	[Fact]
	public void AnExactKillDefeatsTheBossAtOnce()
	{
		TestScenes.Load("GameScene");
		CharacterManager characters = GameManager.GetFramework<CharacterManager>();
		// Job4 treats argument 13 as an 8192 merge, so these three are taken as 64 + 32 + 4 = 100,
		// exactly the first boss's health; the attack of 1 that follows must then hit the second
		// boss.
		characters.OnBoardAttack(6);
		characters.OnBoardAttack(5);
		characters.OnBoardAttack(2);
		Commands.Wait(2f);
		Assert.Equal(1, GameManager.GetFramework<ScoreManager>().GetResultInfo().EnemyId);
		characters.OnBoardAttack(1);
		Commands.Wait(2f);
		Assert.Equal(new[] { "Enemy02_w" }, Object.FindObjectsOfType<PanelEnemy>().Select(panel => panel.NameTag.spriteName));
	}

	[Fact]
	public void ABlownUpBlockThatSlidesAwayIsStillDestroyed()
	{
		Random.seed = 3;
		TestScenes.Load("GameScene");
		Block[] blown = Object.FindObjectsOfType<Block>();
		GameManager.GetFramework<BoardManager>().BlowUpBlock(blown[0].Value);
		Input.SetButtonDown("left");
		Application.RunFrame();
		Input.SetButtonDown("right");
		Application.RunFrame();
		Commands.Wait(1.5f);
		// A destroyed block compares equal to null, so this passes only when none of the first
		// blocks with the blown value is left.
		Assert.DoesNotContain(blown, block => block != null && block.Value == blown[0].Value);
	}
}
