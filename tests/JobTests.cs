/*
 * Plays the game as a player would, through TestScenes, the Commands console and Input, and checks
 * the live scene after each step. Board reads the blocks into a 4 x 4 grid, Sim predicts one slide
 * of that grid on its own, and Moves compares the two to find legal directions. Run captures the
 * console log so that a test can see which sounds played. Tests that check records call Fresh
 * first, StartGame seeds the board, and any static flag a test changes is put back in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyreVik.Framework;
using SyreVik.Framework.Ranking;
using SyreVik.Transition;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test per program job (design.md, "Jobs"), played through the player's scenes and commands.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Cycling through this with i % 4 tries every direction within four keys, so play stalls only
	/// on a dead board.
	/// </summary>
	static readonly string[] Dirs = { "left", "down", "right", "up" };
	const string OutOfMove = "Game/PanelOutOfMove", Pause = "Game/PanelPauseMenu", Tips = "Game/PanelSelectTips";

	static UIManager UI { get { return GameManager.GetFramework<UIManager>(); } }
	static bool Shown(string path) { return UI.GetPanel(path).IsShow(); }
	static ResultInfo Result() { return GameManager.GetFramework<ScoreManager>().GetResultInfo(); }
	static string ScoreLabel() { return ((PanelScore)UI.GetPanel("PanelScore")).ScoreLabel.text; }
	static string NameTag() { return ((PanelEnemy)UI.GetPanel("PanelEnemy")).NameTag.spriteName; }
	static EnemyLifeBar LifeBar() { return Object.FindObjectsOfType<EnemyLifeBar>().Single(); }
	static T[] All<T>() where T : Component { return Object.FindObjectsOfType<T>(); }

	static string Music()
	{
		AudioPlayer audio = GameManager.GetFramework<AudioPlayer>();
		return audio.MusicAudioSource.isPlaying ? audio.PlayingMusicClipName : null;
	}

	/// <summary>
	/// Each cell is the [X, Y] of a block's slot; blocks without a slot are left out, and empty
	/// cells stay 0.
	/// </summary>
	static int[,] Board()
	{
		int[,] board = new int[4, 4];
		foreach (Block block in All<Block>())
		{
			if (block.Slot != null)
				board[block.Slot.X, block.Slot.Y] = block.Value;
		}
		return board;
	}

	static bool Same(int[,] a, int[,] b) { return a.Cast<int>().SequenceEqual(b.Cast<int>()); }

	static int[] Cell(string dir, int line, int k)
	{
		return dir == "left" ? new[] { k, line } : dir == "right" ? new[] { 3 - k, line } : dir == "down" ? new[] { line, k } : new[] { line, 3 - k };
	}

	/// <summary>
	/// The 2048 rule for a move: each line slides toward dir, equal neighbours merge once.
	/// locked: a merged block met an equal one it must not merge with in the same move.
	/// </summary>
	static int[,] Sim(int[,] board, string dir, out bool merged, out bool locked)
	{
		int[,] moved = new int[4, 4];
		merged = locked = false;
		for (int line = 0; line < 4; line++)
		{
			List<int> v = new List<int>();
			for (int k = 0; k < 4; k++)
			{
				int[] c = Cell(dir, line, k);
				if (board[c[0], c[1]] > 0)
					v.Add(board[c[0], c[1]]);
			}
			// Merges from the leading edge. After a merge, k moves past the new value, so no block
			// merges twice in one move.
			for (int k = 0; k + 1 < v.Count; k++)
			{
				if (v[k] != v[k + 1])
					continue;
				v[k] *= 2;
				v.RemoveAt(k + 1);
				merged = true;
				// For 2, 2, 4 the first pair becomes 4, leaving 4, 4, which must stay apart: the
				// result is 4, 4 and locked is set.
				locked |= k + 1 < v.Count && v[k] == v[k + 1];
			}
			for (int k = 0; k < v.Count; k++)
			{
				int[] c = Cell(dir, line, k);
				moved[c[0], c[1]] = v[k];
			}
		}
		return moved;
	}

	static bool Moves(int[,] board, string dir)
	{
		bool merged, locked;
		return !Same(Sim(board, dir, out merged, out locked), board);
	}

	/// <summary>
	/// Runs a command and gives back what it wrote to the log (the sounds started).
	/// </summary>
	static string Run(string command)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// The game writes lines such as "sound: card" to the console; finally puts the real writer
		// back even if the command throws.
		Console.SetOut(log);
		try
		{
			Commands.Run(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>
	/// A key press with only the frames the move needs, for the long games.
	/// </summary>
	static void Key(string dir)
	{
		Input.SetButtonDown(dir);
		// 0.2 s is six frames at the stub's fixed 1/30 s step.
		Commands.Wait(0.2f);
	}

	static void PlayUntilDead()
	{
		// Stops as soon as the out-of-moves panel shows; the assert fails if all 3000 keys pass
		// without it.
		for (int i = 0; i < 3000 && !Shown(OutOfMove); i++)
			Key(Dirs[i % 4]);
		Assert.True(Shown(OutOfMove));
	}

	/// <summary>
	/// Nothing saved and no best kept in memory, as on a new install.
	/// </summary>
	static void Fresh()
	{
		PlayerPrefs.DeleteAll();
		// ResultInfo keeps BestScore and BestEnemyId in memory, so clearing PlayerPrefs alone
		// would keep the bests of earlier tests.
		Result().BestScore = Result().BestEnemyId = 0;
	}

	static void StartGame(int seed)
	{
		TestScenes.Load("GameScene");
		// Seeding after the load and before new makes the board that new places the same for a
		// given seed.
		UnityEngine.Random.seed = seed;
		Commands.Run("new");
	}

	[Fact]
	public void Job1_TitlePanelsOpenAndBackClosesThemThenQuits()
	{
		TestScenes.Load("TitleScene");
		Assert.True(Shown("Title/PanelTitleTop") && Shown("Title/PanelTitleBottom"));
		Assert.Equal("title_bgm", Music());

		Commands.Run("click PanelTitleBottom OnTutorialClicked");
		Commands.Run("drag Background -400");
		Assert.Equal(0.5f, All<tk2dUIScrollablePage>().Single().Value, 3);
		Commands.Run("click PanelTitleBottom OnCreditClicked");
		Assert.True(Shown("PanelCredit") && Shown("Title/PanelTutorial"));
		// Back closes the most recent panel first, the credit and then the tutorial, and while the
		// title's own panels remain it does not quit.
		Commands.Run("back");
		Assert.False(Shown("PanelCredit"));
		Assert.True(Shown("Title/PanelTutorial"));
		Commands.Run("back");
		Assert.False(Shown("Title/PanelTutorial"));
		Assert.True(Application.isPlaying);

		Commands.Run("click PanelTitleBottom OnStartClicked");
		Assert.Equal("GameScene", Application.loadedLevelName);

		// In a freshly loaded title no panel is open, so back quits; finally resets IsQuit and
		// isPlaying, the latter through reflection, for later tests.
		TestScenes.Load("TitleScene");
		try
		{
			Commands.Run("back");
			Assert.False(Application.isPlaying);
			Assert.True(GameManager.IsQuit);
		}
		finally
		{
			GameManager.IsQuit = false;
			typeof(Application).GetProperty("isPlaying").SetValue(null, true);
		}
	}

	[Fact]
	public void Job2_GameStartsWithTwoBlocksScoreZeroAndTheFirstBoss()
	{
		TestScenes.Load("GameScene");
		Assert.Equal("game_bgm", Music());
		Assert.Equal(16, All<Slot>().Length);
		int[] values = Board().Cast<int>().Where(v => v > 0).ToArray();
		Assert.Equal(2, values.Length);
		Assert.All(values, v => Assert.Contains(v, new[] { 2, 4 }));
		Assert.Equal("0", ScoreLabel());
		Assert.True(LifeBar().IsActive);
		Assert.Equal(1f, LifeBar().CurrentRate());
		Assert.Equal("Enemy01_w", NameTag());
		Assert.Equal("Enemy01", All<Enemy>().Single().CharacterSprite.texture.name);
	}

	[Fact]
	public void Job3_MovesSlideMergeOnceAndAddABlockUnlessNothingChanges()
	{
		StartGame(3);
		bool still = false, merges = false, locks = false;
		// Keeps moving until it has seen a move that changes nothing, a merge and a locked merge,
		// or has made 80 moves.
		for (int i = 0; i < 80 && !(still && merges && locks); i++)
		{
			int[,] before = Board();
			// Until a still move has been seen, picks the first direction that cannot move, if
			// there is one; otherwise cycles.
			string dir = (still ? null : Dirs.FirstOrDefault(d => !Moves(before, d))) ?? Dirs[i % 4];
			bool merged, locked;
			int[,] expected = Sim(before, dir, out merged, out locked);
			// Even turns send "swipe dir" and odd turns the bare key command, so both inputs get
			// checked.
			string log = Run((i % 2 == 0 ? "swipe " : "") + dir);
			int[,] after = Board();
			if (Same(expected, before))
			{
				Assert.True(Same(after, before));
				Assert.DoesNotContain("card", log);
				still = true;
				continue;
			}
			merges |= merged;
			locks |= locked;
			// Cell c is [c % 4, c / 4]. The one cell that differs from the model must be empty in
			// the model and hold the new 2 or 4.
			int[] changed = Enumerable.Range(0, 16).Where(c => expected[c % 4, c / 4] != after[c % 4, c / 4]).ToArray();
			Assert.Single(changed);
			Assert.Equal(0, expected[changed[0] % 4, changed[0] / 4]);
			Assert.Contains(after[changed[0] % 4, changed[0] / 4], new[] { 2, 4 });
			Assert.Contains("sound: card", log);
		}
		Assert.True(still && merges && locks);
	}

	[Fact]
	public void Job4_MergesAttackTheBossesAndTheLastDefeatEndsTheRound()
	{
		Fresh();
		StartGame(4);
		// Moves until the first merge scores.
		string log = "";
		for (int i = 0; i < 40 && ScoreLabel() == "0"; i++)
			log = Run(Dirs[i % 4]);
		int score = int.Parse(ScoreLabel());
		Assert.True(score > 0);
		Assert.Contains("sound: pawn_enter", log);
		Assert.Contains("sound: pawn_attack", log);
		// The first boss has 100 health and the score equals the damage so far: with a score of 8
		// the rate is 0.92.
		Assert.Equal((100 - score) / 100f, LifeBar().CurrentRate(), 3);
		Assert.Equal("Enemy01_w", NameTag());

		// An 8192 merge: two characters; its power kills bosses 1 to 4 and carries over to the last.
		CharacterManager characters = GameManager.GetFramework<CharacterManager>();
		characters.OnBoardAttack(13);
		Application.RunFrame();
		Assert.Equal(2, All<Character>().Length);
		Commands.Wait(0.7f);
		// The formula takes 400, 1000 and 2500 for bosses 2 to 4 and 6000 for the last. With a
		// score of 8, 8192 - 92 - 3900 = 4200 carries over, lastHp is 1800, and the hit text reads
		// -4200.
		int lastHp = 6000 - (8192 - (100 - score) - 400 - 1000 - 2500);
		Assert.Equal((lastHp - 6000).ToString(), All<HitText>().Single().GetComponent<tk2dTextMesh>().text);
		Commands.Wait(2f);
		Assert.Equal("Enemy05_w", NameTag());
		Assert.Single(All<Enemy>());
		Assert.Equal(lastHp / 6000f, LifeBar().CurrentRate(), 3);
		Assert.Equal((score + 8192).ToString(), ScoreLabel());

		// A second 8192 attack is more than the last boss's remaining health, so the round ends
		// and both bests are saved.
		characters.OnBoardAttack(13);
		Commands.Wait(3f);
		Assert.Equal("ResultScene", Application.loadedLevelName);
		Assert.Equal(score + 16384, PlayerPrefs.GetInt("KEY_INT_BEST_SCORE"));
		Assert.Equal(5, PlayerPrefs.GetInt("KEY_INT_BEST_ENEMY"));
	}

	[Fact]
	public void Job5_DeadBoardEndsTheRoundAndAFreeChanceBlowsUpAValue()
	{
		Fresh();
		StartGame(5);
		PlayUntilDead();
		int[,] dead = Board();
		Assert.DoesNotContain(0, dead.Cast<int>());
		Assert.DoesNotContain(Dirs, d => Moves(dead, d));
		Assert.Equal(Result().Score, PlayerPrefs.GetInt("KEY_INT_BEST_SCORE"));

		try
		{
			// With both ad helpers unavailable, the free chance only shows its not-available
			// label; finally turns ads back on for the rest of this test and for later tests.
			VungleHelper.AdAvailable = UnityAdsHelper.AdAvailable = false;
			Commands.Run("click PanelOutOfMove OnFreeChanceClicked");
			Assert.True(((PanelOutOfMove)UI.GetPanel(OutOfMove)).AdNotAvailableLabel.gameObject.activeSelf);
			Assert.False(Shown("ConfirmWindow"));
		}
		finally
		{
			VungleHelper.AdAvailable = UnityAdsHelper.AdAvailable = true;
		}
		Commands.Run("click PanelOutOfMove OnFreeChanceClicked");
		Commands.Run("click ConfirmWindow OnOkClicked");
		Assert.False(Shown(OutOfMove));
		Assert.True(Shown(Tips));
		Assert.False(GameManager.GetFramework<AudioPlayer>().IsMusicMuteTemp);

		// Picks the smallest of 2, 4 and 8 found on the dead board; the tip must turn exactly
		// those cells to 0 and leave every other cell as it was.
		int value = new[] { 2, 4, 8 }.First(v => dead.Cast<int>().Contains(v));
		Commands.Run("click PanelSelectTips OnTip" + value + "Clicked");
		Assert.False(Shown(Tips));
		int[,] blown = Board();
		Assert.Equal(dead.Cast<int>().Select(v => v == value ? 0 : v), blown.Cast<int>());
		Commands.Run("swipe " + Dirs.First(d => Moves(blown, d)));
		Assert.False(Same(Board(), blown));

		PlayUntilDead();
		Commands.Run("click PanelOutOfMove OnEndGameClicked");
		Assert.Equal("ResultScene", Application.loadedLevelName);
		Assert.Equal(Result().Score, new LocalRankingManager().GetBestRecord(0, 0).ScoreValue);
	}

	[Fact]
	public void Job6_PauseMenuPausesResumesRestartsAndLeaves()
	{
		StartGame(6);
		Commands.Run("click PanelScore OnPauseClicked");
		Assert.True(Shown(Pause));
		int[,] board = Board();
		string dir = Dirs.First(d => Moves(board, d));
		// While the game is paused, a legal swipe leaves the board unchanged; after resume, the
		// same swipe moves it.
		Commands.Run("swipe " + dir);
		Assert.True(Same(Board(), board));
		Commands.Run("click PanelPauseMenu OnResumeClicked");
		Assert.False(Shown(Pause));
		Commands.Run("swipe " + dir);
		Assert.False(Same(Board(), board));

		Commands.Run("back");
		Assert.True(Shown(Pause));
		Commands.Run("back");
		Assert.False(Shown(Pause));
		for (int i = 0; i < 40 && ScoreLabel() == "0"; i++)
			Key(Dirs[i % 4]);
		Assert.True(All<Block>().Length > 2 && ScoreLabel() != "0");
		Commands.Run("back");
		Commands.Run("click PanelPauseMenu OnRestartClicked");
		Assert.False(Shown(Pause));
		Assert.Equal(2, All<Block>().Length);
		Assert.Equal("0", ScoreLabel());

		Commands.Run("back");
		Commands.Run("click PanelPauseMenu OnBackToTitleClicked");
		Assert.Equal("TitleScene", Application.loadedLevelName);

		TestScenes.Load("GameScene");
		// Back while the out-of-moves panel shows ends the round and opens the result scene.
		UI.ShowPanel(OutOfMove, "AnchorCenter");
		Commands.Run("back");
		Assert.Equal("ResultScene", Application.loadedLevelName);
	}

	[Fact]
	public void Job7_ResultScreenShowsTheRoundAndItsRecords()
	{
		Fresh();
		StartGame(7);
		PlayUntilDead();
		Commands.Run("click PanelOutOfMove OnEndGameClicked");
		ResultInfo result = Result();
		Assert.Equal("ResultScene", Application.loadedLevelName);
		Assert.True(Shown("PanelAd") && Shown("Result/PanelResultBottom") && AdiMobileHelper.IsBannerShown);
		Assert.Equal("title_bgm", Music());
		Assert.Equal(0f, All<FadeTransition>().Single().Sprite.color.a);
		PanelResultCenter center = (PanelResultCenter)UI.GetPanel("Result/PanelResultCenter");
		Assert.True(center.IsShow() && result.Score > 0 && result.EnemyId > 0);
		// Fresh cleared the bests, so this round's score and enemy are also the best ones, and
		// both new-record marks show.
		Assert.Equal(new[] { result.Score, result.Score, result.EnemyId, result.EnemyId }.Select(v => v.ToString()),
			new[] { center.ScoreLabel, center.BestScoreLabel, center.EnemyLabel, center.BestEnemyLabel }.Select(l => l.text));
		Assert.True(center.NewScoreMark.activeSelf && center.NewEnemyMark.activeSelf);

		Commands.Run("click PanelResultBottom OnRetryClicked");
		Assert.Equal("GameScene", Application.loadedLevelName);
		TestScenes.Load("ResultScene");
		Commands.Run("click PanelResultBottom OnTitleClicked");
		Assert.Equal("TitleScene", Application.loadedLevelName);
		TestScenes.Load("ResultScene");
		Commands.Run("back");
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	[Fact]
	public void Job8_NewKeyStartsANewBoardAndRoundMidGame()
	{
		StartGame(8);
		for (int i = 0; i < 16; i++)
			Key(Dirs[i % 4]);
		Commands.Wait(Commands.cSettleSeconds);
		Assert.True(All<Block>().Length > 2 && Result().Score > 0);

		// A merge whose attack has not landed yet: only the frames the move needs.
		int score = Result().Score;
		for (int i = 0; i < 40 && Result().Score == score; i++)
		{
			Input.SetButtonDown(Dirs[i % 4]);
			Commands.Wait(0.1f);
		}
		Assert.True(Result().Score > score);
		// new must still give a clean round while the attack from that merge has not landed: two
		// blocks, score 0, and a first boss at full health.
		Commands.Run("new");
		int[] values = Board().Cast<int>().Where(v => v > 0).ToArray();
		Assert.Equal(2, values.Length);
		Assert.Equal(2, All<Block>().Length);
		Assert.Equal(0, Result().Score);
		Assert.Equal("0", ScoreLabel());
		Assert.Equal(1f, LifeBar().CurrentRate());
		Assert.Equal("Enemy01_w", NameTag());
		Assert.Single(All<Enemy>());
	}

	[Fact]
	public void Job9_DemoStartPlaysTheClosingTransitionAndReloads()
	{
		TestScenes.Load("Demo (Change Scene)");
		StartButton button = All<StartButton>().Single();
		// Two seconds in, the start button still lives and no closing transition has begun.
		Commands.Wait(2f);
		Assert.True(button);
		Assert.Empty(All<TransitionCloseComplete>());

		Input.SetGUIClick("Start");
		Application.RunFrame();
		Assert.Single(All<TransitionCloseComplete>());
		Commands.Wait(1.5f);
		Assert.Equal("Demo (Change Scene)", Application.loadedLevelName);
		// A destroyed component tests false, so after the reload the old button is gone and a new
		// one stands in its place.
		Assert.False(button);
		Assert.Single(All<StartButton>());
		Assert.Empty(All<TransitionCloseComplete>());
	}
}
