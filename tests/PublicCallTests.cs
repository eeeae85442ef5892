/*
 * Drives the audio player, rating prompt, tutorial scrollable page and font group through their
 * public members and checks the resulting state. Most tests load the title scene first, and the
 * page tests then open the tutorial by clicking its button. The audio and rating tests change
 * shared state such as mutes, volume, PlayerPrefs and the shown-this-session flag, so each one
 * saves the original values and restores them in a finally block.
 */
using System.Collections.Generic;
using SyreVik.Framework;
using SyreVik.Localization;
using UnityEngine;
using Xunit;

public class PublicCallTests
{
	/// <summary>
	/// Counts the scroll messages that the page sends through the background item's send-message
	/// target.
	/// </summary>
	class ScrollTarget : MonoBehaviour
	{
		public int Count;
		void OnScrolled(tk2dUIScrollablePage p) { Count++; }
	}

	static AudioPlayer Audio()
	{
		TestScenes.Load("TitleScene");
		return GameManager.GetFramework<AudioPlayer>();
	}

	/// <summary>
	/// Opens the tutorial from the title screen and returns its page, which starts at offset 0. The
	/// other tests expect a 640-unit page width and 1280 units of scroll range, which fits three
	/// pages in a 640-wide view.
	/// </summary>
	static tk2dUIScrollablePage Tutorial()
	{
		TestScenes.Load("TitleScene");
		Commands.Run("click PanelTitleBottom OnTutorialClicked");
		return GameObject.Find("ScrollablePage").GetComponent<tk2dUIScrollablePage>();
	}

	/// <summary>
	/// Negated because the content container moves left as the view scrolls right, so page 1 reads
	/// as 640.
	/// </summary>
	static float Offset(tk2dUIScrollablePage p) { return -p.contentContainer.transform.localPosition.x; }

	static void Drag(tk2dUIScrollablePage p, int dx, float offset)
	{
		Commands.Run("drag Background " + dx);
		Assert.Equal(offset, Offset(p));
	}

	[Fact]
	public void AudioPlayer_ChannelsMusicVolumeSpeedAndFadeOut()
	{
		AudioPlayer a = Audio();
		bool soundMute = a.IsSoundMute;
		try
		{
			a.IsSoundMute = false;
			int n = a.SoundAudioSources.Count;
			// Playing on channel n+1 grows the source list to n+2 entries, because index n+1 needs
			// that many.
			a.PlayAudio(n + 1, "card");
			Assert.Equal(n + 2, a.SoundAudioSources.Count);
			a.SetAudioPlaybackSpeed(n + 1, 2f);
			// Channel n+5 does not exist, so this call is expected to do nothing rather than
			// throw.
			a.SetAudioPlaybackSpeed(n + 5, 2f);
			Assert.Equal(2f, a.SoundAudioSources[n + 1].pitch);
			a.PlayAudio(n + 1, "card");
			// Replaying a clip on a channel resets its pitch to 1.
			Assert.Equal(1f, a.SoundAudioSources[n + 1].pitch);
			a.IsSoundMute = true;
			// While sound is muted, playing on a new channel does not create any sources.
			a.PlayAudio(n + 4, "card");
			Assert.Equal(n + 2, a.SoundAudioSources.Count);

			AudioSource music = a.MusicAudioSource;
			Assert.True(music.isPlaying);
			a.PauseMusic(true);
			Assert.Equal(0f, music.pitch);
			// With true as the second argument, the paused title music resumes at pitch 1 and the
			// requested clip is not loaded.
			a.PlayMusic("game_bgm", true);
			Assert.Equal(1f, music.pitch);
			Assert.Equal("title_bgm", a.PlayingMusicClipName);
			a.StopMusic();
			Assert.False(music.isPlaying);
			a.PlayMusic("game_bgm", false);
			Assert.True(music.isPlaying && !music.loop);
			Assert.Equal("game_bgm", music.clip.name);

			int faded = 0;
			a.SetMusicVolume(1f);
			a.FadeOutMusic(() => faded++);
			// The fade halves the volume at once. Its callback has not run after 0.1 s and has run
			// exactly once after 0.6 s.
			Assert.Equal(0.5f, music.volume);
			Commands.Wait(0.1f);
			Assert.Equal(0, faded);
			Commands.Wait(0.5f);
			Assert.Equal(1, faded);
			Assert.Equal(0f, music.volume);
		}
		finally
		{
			a.IsSoundMute = soundMute;
			a.SetMusicVolume(1f);
		}
	}

	[Fact]
	public void AudioPlayer_SavedMutesAndAdTemporaryMusicMute()
	{
		AudioPlayer a = Audio();
		bool soundMute = a.IsSoundMute, musicMute = a.IsMusicMute;
		try
		{
			a.PlayAudio(1, "card");
			a.IsSoundMute = true;
			// The sound mute is saved to PlayerPrefs as 1 and applied to every existing source.
			Assert.Equal(1, PlayerPrefs.GetInt("SETTING_KEY_SOUND_MUTE"));
			Assert.All(a.SoundAudioSources, s => Assert.True(s.mute));
			a.IsSoundMute = false;
			Assert.All(a.SoundAudioSources, s => Assert.False(s.mute));

			a.IsMusicMute = false;
			// The temporary mute silences the music source but leaves the saved setting at 0.
			a.IsMusicMuteTemp = true;
			Assert.True(a.MusicAudioSource.mute);
			Assert.Equal(0, PlayerPrefs.GetInt("SETTING_KEY_MUSIC_MUTE"));
			a.IsMusicMute = true;
			// Clearing the temporary mute does not unmute music while the saved mute is on.
			a.IsMusicMuteTemp = false;
			Assert.True(a.MusicAudioSource.mute);
			Assert.Equal(1, PlayerPrefs.GetInt("SETTING_KEY_MUSIC_MUTE"));
			a.IsMusicMute = false;
			Assert.False(a.MusicAudioSource.mute);
		}
		finally
		{
			a.IsMusicMuteTemp = false;
			a.IsSoundMute = soundMute;
			a.IsMusicMute = musicMute;
		}
	}

	[Fact]
	public void RatingHelper_ShowsOnceASessionOkMarksReviewedCancelDoesNot()
	{
		TestScenes.Load("TitleScene");
		// Clears any earlier review mark so the prompt can appear.
		PlayerPrefs.DeleteAll();
		bool showed = RatingHelper.sIsShowed;
		var window = GameManager.GetFramework<UIManager>().GetPanel("ConfirmWindow");
		int ok = 0;
		try
		{
			RatingHelper.sIsShowed = false;
			RatingHelper.ShowRating(() => ok++);
			Assert.True(window.IsShow());
			Assert.Equal("Enjoying the game? Please rate it!", window.GetComponentInChildren<tk2dTextMesh>().text);
			// Cancel closes the window without marking a review. Because the session flag stays
			// set, a second request in the same session shows nothing.
			Commands.Run("click ConfirmWindow OnCancelClicked");
			Assert.False(window.IsShow());
			RatingHelper.ShowRating(() => ok++);
			Assert.False(window.IsShow());
			Assert.False(RatingHelper.IsReviewd());

			RatingHelper.sIsShowed = false;
			RatingHelper.ShowRating(() => ok++);
			// OK runs the callback once and records the review. After that, even a reset session
			// flag does not bring the prompt back.
			Commands.Run("click ConfirmWindow OnOkClicked");
			Assert.Equal(1, ok);
			Assert.True(RatingHelper.IsReviewd());
			RatingHelper.sIsShowed = false;
			RatingHelper.ShowRating(() => ok++);
			Assert.False(window.IsShow());
		}
		finally
		{
			RatingHelper.sIsShowed = showed;
			PlayerPrefs.DeleteAll();
		}
	}

	[Fact]
	public void ScrollablePage_DragSnapsToPagesEndsAndVeto()
	{
		var p = Tutorial();
		var pages = new List<int>();
		var asked = new List<int>();
		p.OnPageChangedCB += pages.Add;
		// A 700-unit drag moves on to the next page, while a 100-unit drag snaps back. Each snap
		// still reports a page, which gives the sequence 1,1,2,2,1,0.
		Drag(p, -700, 640);
		Drag(p, -100, 640);
		Drag(p, -700, 1280);
		Drag(p, 100, 1280);
		// The veto callback is asked once, with (3, 2), and returning false keeps the view at
		// 1280, which is Value 1.
		p.OnPrePageChangeCB = (cur, target) => { asked.Add(cur); asked.Add(target); return false; };
		Drag(p, 400, 1280);
		Assert.Equal(1f, p.Value);
		p.OnPrePageChangeCB = null;
		Drag(p, 400, 640);
		Drag(p, 700, 0);
		Assert.Equal(new[] { 1, 1, 2, 2, 1, 0 }, pages);
		Assert.Equal(new[] { 3, 2 }, asked);
	}

	[Fact]
	public void ScrollablePage_ValuePercentAndLengthsMoveContentScrollbarAndNotify()
	{
		var p = Tutorial();
		var bar = new GameObject("Bar").AddComponent<tk2dUIScrollbar>();
		p.scrollBar = bar;
		var target = new GameObject("Target").AddComponent<ScrollTarget>();
		p.backgroundUIItem.sendMessageTarget = target.gameObject;
		p.SendMessageOnScrollMethodName = "OnScrolled";
		int scrolled = 0;
		p.OnScroll += s => scrolled++;

		// Setting the same value a second time raises no extra scroll event. 0.5 of the 1280-unit
		// range gives offset 640.
		p.Value = 0.5f;
		p.Value = 0.5f;
		Assert.Equal(640f, Offset(p));
		Assert.Equal(0.5f, bar.Value);
		// Clamped to 1 (offset 1280) without raising OnScroll.
		p.SetScrollPercentWithoutEvent(2f);
		Assert.Equal(1280f, Offset(p));
		Assert.Equal(1f, bar.Value);
		Assert.Equal(1, scrolled);
		// Each length change notifies once, both through the event and through SendMessage. The
		// offset stays at 1280 out of a 2560−320 = 2240 range, so Value ≈ 0.5714.
		p.ContentLength = 2560;
		p.VisibleAreaLength = 320;
		Assert.Equal(1280f, Offset(p), 2);
		Assert.Equal(1280f / 2240f, p.Value, 4);
		Assert.Equal(3, scrolled);
		Assert.Equal(3, target.Count);
		// When the view is as long as the content there is no range, so Value and page changes
		// stay at 0.
		p.VisibleAreaLength = 2560;
		Assert.Equal(0f, p.Value);
		p.SetCurrentPage(1);
		Assert.Equal(0f, p.Value);
	}

	[Fact]
	public void ScrollablePage_WheelStepsValueThroughScrollbarWhenThereIsOne()
	{
		var p = Tutorial();
		p.Value = 0.5f;
		Commands.Run("wheel Background 1");
		// Without a scrollbar, each wheel notch changes Value by 0.1.
		Assert.Equal(0.4f, p.Value, 4);
		Commands.Run("wheel Background -1");
		Assert.Equal(0.5f, p.Value, 4);

		var bar = new GameObject("Bar").AddComponent<tk2dUIScrollbar>();
		bar.scrollStep = 0.25f;
		p.scrollBar = bar;
		// The page is toggled off and on after the bar is assigned, and the following wheel notch
		// is then expected to use the bar's 0.25 step: 0.5 + 0.25 = 0.75, which is offset 960.
		p.gameObject.SetActive(false);
		p.gameObject.SetActive(true);
		p.Value = 0.5f;
		Commands.Run("wheel Background -1");
		Assert.Equal(0.75f, p.Value);
		Assert.Equal(960f, Offset(p));
		// Setting the bar's value drives the page, so 0.25 of 1280 gives offset 320.
		bar.Value = 0.25f;
		Assert.Equal(0.25f, p.Value);
		Assert.Equal(320f, Offset(p));
	}

	[Fact]
	public void ScrollablePage_LayoutAndContentChangesAndMeasuring()
	{
		var p = Tutorial();
		var layout = p.backgroundUIItem.gameObject.AddComponent<tk2dUILayout>();
		p.BackgroundLayoutItem = layout;
		// While the layout is linked, this reshape sets the visible length to 960. After it is
		// unlinked, another reshape leaves that length unchanged.
		layout.Reshape(new Vector3(-100, 0, 0), new Vector3(220, 0, 0), true);
		Assert.Equal(960f, p.VisibleAreaLength);
		p.BackgroundLayoutItem = null;
		layout.Reshape(Vector3.zero, new Vector3(100, 0, 0), true);
		Assert.Equal(960f, p.VisibleAreaLength);

		var content = p.contentContainer.AddComponent<tk2dUILayoutContainer>();
		p.ContentLayoutContainer = content;
		content.SetInnerSize(new Vector2(2560, 100));
		Assert.Equal(2560f, p.ContentLength);

		// Before the pages have meshes, the measured length is 960 × 0.9 = 864.
		Assert.Equal(960f * 0.9f, p.MeasureContentLength(), 2);
		foreach (Transform page in p.contentContainer.transform.GetComponentsInChildren<Transform>())
			if (page.name.StartsWith("Page"))
				page.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(640, 1136, 0)) };
		// Three 640-wide page meshes measure 1920, and inactive pages are left out, giving 1280.
		Assert.Equal(1920f, p.MeasureContentLength());
		p.contentContainer.transform.Find("Page3").gameObject.SetActive(false);
		Assert.Equal(1280f, p.MeasureContentLength());
	}

	[Fact]
	public void WelviraFontGroup_FontsPerLanguageAndNameValidity()
	{
		var g = new WelviraFontGroup();
		tk2dFontData en = new tk2dFontData(), ko = new tk2dFontData(), en2 = new tk2dFontData();
		g.SetFontData("English", en);
		g.SetFontData("Korean", ko);
		// Setting a language a second time replaces its font.
		g.SetFontData("English", en2);
		Assert.Same(en2, g.GetFontData("English"));
		Assert.Same(ko, g.GetFontData("Korean"));
		Assert.Null(g.GetFontData("French"));
		// The name is invalid both by default and when set to NULL.
		Assert.False(g.IsNameValid());
		g.Name = WelviraFontGroup.NULL;
		Assert.False(g.IsNameValid());
		g.Name = "Title";
		Assert.True(g.IsNameValid());
	}
}
