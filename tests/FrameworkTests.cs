/*
 * Tests framework pieces one at a time: GameManager's event queue and framework registry,
 * LocalRankingManager's ten-slot table kept in PlayerPrefs, ByteReader's line and key=value
 * parsing, and UIAnchorCreator's anchors under a named camera. The first and last tests load
 * TitleScene so that a live GameManager and camera exist; the ranking test clears PlayerPrefs
 * first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SyreVik.Framework;
using SyreVik.Framework.Ranking;
using SyreVik.Framework.UI;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	class Receiver : MonoBehaviour { }
	class Fw : GameFramework { }
	class SubFw : Fw { }

	[Fact]
	public void GameManagerQueuesDeliversAndSkipsEventsAndMakesOneFrameworkPerType()
	{
		TestScenes.Load("TitleScene");
		GameManager gm = GameManager.Instance;
		var log = new List<string>();
		Receiver a = new GameObject("a").AddComponent<Receiver>();
		Receiver b = new GameObject("b").AddComponent<Receiver>();
		Receiver c = new GameObject("c").AddComponent<Receiver>();
		// Sorts and then clears the log, so each check ignores delivery order and sees only what
		// arrived since the last call.
		Func<string> got = () => { log.Sort(); string s = string.Join(" ", log); log.Clear(); return s; };
		gm.RegisterEvent(GameEvent.ENEMY_HIT, a, d => log.Add("a" + d));
		gm.RegisterEvent(GameEvent.ENEMY_HIT, b, d => { log.Add("b" + d); gm.SendMessage(GameEvent.ENEMY_SPAWN, d); });
		gm.RegisterEvent(GameEvent.ENEMY_SPAWN, c, d => log.Add("c" + d));

		gm.SendMessage(GameEvent.ENEMY_HIT, 1);
		// SendMessage only queues, so nothing runs until the next frame; ENEMY_SPAWN, which b
		// sends while that frame delivers, still reaches c in the same frame (c1).
		Assert.Equal("", got());
		Application.RunFrame();
		Assert.Equal("a1 b1 c1", got());

		gm.SendMessage(GameEvent.ENEMY_HIT, 2);
		gm.UnRegisterEvent(GameEvent.ENEMY_HIT, a);
		gm.SendMessageImmediately(GameEvent.ENEMY_SPAWN, 3);
		Assert.Equal("c3", got());
		UnityEngine.Object.Destroy(c.gameObject);
		Application.RunFrame();
		// a was unregistered after HIT 2 was queued and still misses it; c, destroyed in this
		// frame, still gets SPAWN 2, but from the next frame on it gets nothing (no c4).
		Assert.Equal("b2 c2", got());
		gm.SendMessageImmediately(GameEvent.ENEMY_HIT, 4);
		Application.RunFrame();
		Assert.Equal("b4", got());

		Fw fw = GameManager.GetFramework<Fw>();
		Assert.Same(fw, GameManager.GetFramework<Fw>());
		// AddFramework returns the existing instance instead of making a second one. The framework
		// object hangs under the GameManager's transform, and lookup is by exact type, so a
		// subclass gets an instance of its own.
		Assert.Same(fw, gm.AddFramework<Fw>());
		Assert.Same(gm.transform, fw.transform.parent);
		Assert.NotSame(fw, GameManager.GetFramework<SubFw>());
	}

	[Fact]
	public void RankingFillsFreeSlotsThenReplacesTheLowest()
	{
		PlayerPrefs.DeleteAll();
		var ranking = new LocalRankingManager();
		Func<int, string> scores = id => string.Join(",", ranking.GetAllRecords(1, id).ConvertAll(r => r.ScoreValue));
		RankData best = ranking.GetBestRecord(1, 2);
		Assert.Equal((-1, "", ""), (best.ScoreValue, best.Date, best.Score));
		Assert.Equal("-1,-1,-1,-1,-1,-1,-1,-1,-1,-1", scores(2));

		foreach (int s in new[] { 30, 10, 20 })
			ranking.SubmitScore(1, 2, s);
		Assert.Equal("30,20,10,-1,-1,-1,-1,-1,-1,-1", scores(2));
		for (int s = 40; s <= 100; s += 10)
			ranking.SubmitScore(1, 2, s);
		// Trace: after 30, 10, 20 and then 40 to 100, the ten slots hold 100 down to 10; 5 is
		// lower than every slot and is dropped; 55 pushes out the lowest, 10.
		ranking.SubmitScore(1, 2, 5);
		ranking.SubmitScore(1, 2, 55);
		Assert.Equal("100,90,80,70,60,55,50,40,30,20", scores(2));
		best = ranking.GetBestRecord(1, 2);
		Assert.Equal(("100", DateTime.Now.ToString("yyyy/MM/dd")), (best.Score, best.Date));
		Assert.Equal(-1, ranking.GetBestRecord(1, 3).ScoreValue);
	}

	[Fact]
	public void ByteReaderReadsLinesAndDictionary()
	{
		var reader = new ByteReader(Encoding.UTF8.GetBytes("a,b\r\n\n\tc\nlast"));
		Assert.Equal(new[] { "a,b", "c", "last" }, new[] { reader.ReadLine(), reader.ReadLine(), reader.ReadLine() });
		Assert.Null(reader.ReadLine());
		Assert.False(reader.canRead);

		string text = "// C=1\nK=V=W\r\nM=x\n M = a\\nb \nnokey\n=x\nE=\n";
		// Only K and M survive. The // line is a comment, and K splits at its first '='. The later
		// M line replaces M=x with its trimmed value, with the \n escape turned into a newline.
		// Lines with no '=', an empty key or an empty value are dropped.
		var expected = new Dictionary<string, string> { { "K", "V=W" }, { "M", "a\nb" } };
		Assert.Equal(expected, new ByteReader(Encoding.UTF8.GetBytes(text)).ReadDictionary());
	}

	[Fact]
	public void AnchorCreatorReusesAnchorsAndFallsBackToUIAnchorNull()
	{
		TestScenes.Load("TitleScene");
		Transform camera = GameObject.Find("Camera").transform;
		var creator = new UIAnchorCreator("Camera", new UIAnchorTk2d());
		Transform anchor = creator.GetAnchor("TestAnchor");
		Assert.Same(camera, anchor.parent);
		Assert.Same(anchor, creator.GetAnchor("TestAnchor"));
		Assert.Null(creator.GetAnchor("TestAnchor", "NoCamera"));

		Transform fallback = new UIAnchorCreator("Camera", null).GetAnchor("Other");
		Assert.Equal("UIAnchorNullObject", fallback.name);
		Assert.Same(camera, fallback.parent);
	}
}
