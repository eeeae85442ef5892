/*
 * Loads the game scene, the prefabs and the data tables, and checks that each one comes up
 * complete. The panel and prefab scripts are checked through reflection so that every public
 * object reference on them is set. The table checks cover row order and values, the defaults used
 * for rows that are too short, the fallback for an unknown id, and the range of values the
 * weighted new-block picker produces.
 */
using System.Collections.Generic;
using System.Reflection;
using SyreVik.Framework;
using SyreVik.Framework.UI;
using UnityEngine;
using Xunit;

public class ResourceTests
{
	static void Wired(Component script)
	{
		// Only checks public instance fields declared on the script's own type that hold engine
		// objects. The cast to Object uses the engine's null check, and the failure message names
		// the type and field.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			if (typeof(Object).IsAssignableFrom(f.FieldType))
				Assert.True((Object)f.GetValue(script) != null, script.GetType() + "." + f.Name);
	}

	static GameObject Prefab(string name)
	{
		return (GameObject)Resources.Load("Prefabs/" + name);
	}

	[Fact]
	public void EveryPanelAndPrefabLoadsWithItsFieldsWired()
	{
		TestScenes.Load("GameScene");
		UIManager ui = GameManager.GetFramework<UIManager>();
		foreach (string path in new[] { "Title/PanelTitleTop", "Title/PanelTitleBottom", "Title/PanelTutorial", "PanelCredit",
			"PanelBackground", "PanelScore", "PanelCharacter", "PanelEnemy", "Game/PanelOutOfMove", "Game/PanelPauseMenu",
			"Game/PanelSelectTips", "PanelAd", "Result/PanelResultCenter", "Result/PanelResultBottom", "ConfirmWindow" })
		{
			UIBasePanel panel = ui.GetPanel(path);
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// A panel whose name matches a type in the game assembly must use that type; any other
			// panel must be a plain UIBasePanel.
			bool own = System.Array.Exists(typeof(Block).Assembly.GetTypes(), t => t.Name == name);
			Assert.Equal(own ? name : "UIBasePanel", panel.GetType().Name);
			Wired(panel);
		}
		tk2dUIScrollablePage pager = ui.GetPanel("Title/PanelTutorial").GetComponentsInChildren<tk2dUIScrollablePage>(true)[0];
		Assert.True(pager.contentContainer && pager.backgroundUIItem);
		Assert.Equal(3, pager.PageCount);

		Wired(Prefab("Block").GetComponent<Block>());
		Wired(Prefab("Slot").GetComponent<Slot>());
		Enemy enemy = Prefab("Enemy").GetComponent<Enemy>();
		Wired(enemy);
		Assert.True(enemy.HitText.GetComponent<HitText>() && enemy.HitText.GetComponent<tk2dTextMesh>());
		Assert.False(enemy.HitParticle.activeSelf);
		Transform mask = Prefab("Life").GetComponentInChildren<Animator>().transform.FindChild("DepthMask");
		Assert.NotEqual(0f, mask.localPosition.x);
		GameObject pawn = Prefab("Character");
		Assert.True(pawn.GetComponent<Character>() && pawn.GetComponent<Animator>());
		Assert.NotEmpty(pawn.GetComponentsInChildren<tk2dSprite>());
	}

	[Fact]
	public void TablesGiveRowsFallbacksAndWeightedValues()
	{
		var bosses = new TableBossList();
		List<BossData> list = bosses.MakeBossList();
		for (int i = 0; i < list.Count; i++)
		{
			Assert.Equal(i + 1, list[i].Id);
			// Bosses are numbered from 1 with strictly rising maximum HP, and each one starts at
			// full HP.
			Assert.True(i == 0 || list[i].HPMax > list[i - 1].HPMax);
			Assert.Equal(list[i].HPMax, list[i].HP);
			Assert.NotNull(Resources.Load("Enemy/" + list[i].Prefab));
		}
		var shortBoss = new BossData(new List<string> { "7", "X", "5" });
		// A row with too few columns falls back to defaults, and an unknown id gives a boss with 0
		// HP.
		Assert.Equal((0, "", 1, 1, ""), (shortBoss.Id, shortBoss.Name, shortBoss.HPMax, shortBoss.HP, shortBoss.Prefab));
		Assert.Equal(0, bosses.GetData(99).HPMax);

		var pawns = new TablePawnList();
		for (int level = 2; level <= 13; level++)
		{
			PawnData pawn = pawns.GetData(level);
			Assert.Equal(level, pawn.Id);
			Assert.True(Prefab(pawn.Prefab).GetComponent<Character>());
			Assert.NotNull(Resources.Load("Sounds/" + pawn.AttackSound));
		}
		var shortPawn = new PawnData(new List<string> { "3", "X" });
		Assert.Equal((0, "NoName", 1, "", "", ""), (shortPawn.Id, shortPawn.Name, shortPawn.AttackPower, shortPawn.Prefab, shortPawn.EnterSound, shortPawn.AttackSound));
		// A pawn with empty sound names must play without throwing.
		CharacterSound.PlayEnter(shortPawn);
		CharacterSound.PlayAttack(shortPawn);
		Assert.Equal(0, pawns.GetData(99).AttackPower);

		for (int max = 2; max <= 8192; max *= 2)
		{
			// Seeding with max makes each run repeatable. Values of 2 and 4 appear for any max,
			// and 8 appears only once max reaches 2048.
			Random.seed = max;
			var seen = new SortedSet<int>();
			for (int i = 0; i < 300; i++)
				seen.Add(NewBlockListLoader.GetNewBlockValue(max));
			Assert.Equal(max >= 2048 ? new[] { 2, 4, 8 } : new[] { 2, 4 }, seen);
		}
	}
}
