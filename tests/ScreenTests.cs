/*
 * Drives the game's screens through scripted steps given to Play as commands such as "send Object
 * Method", "wait seconds", "type" and "show", and searches the text it returns for scene loads,
 * opened addresses, ad messages and shown values. Each fact starts from a scene, moves on by
 * sending button or event messages, and checks the shared GameManager, music sources, fade values,
 * saved PlayerPrefs keys and leaderboard text. Several pairs of waits bracket the delays the
 * scenes use, so a changed delay fails an assert.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// What the scenes around the game do, played through the start.
/// </summary>
public class ScreenTests : GameTest
{
	[Fact]
	public void StartUpKeepsOneGameManagerAcrossScenesAndPlaysTheLogoMusic()
	{
		// Kept so the later Assert.Same can prove that loading the next scene does not replace the
		// manager instance.
		GameManager first = GameManager.Instance;
		Play("wait 0.1");
		Assert.Equal(first.logoMusic, Find("AudioPlayObject").GetComponent<AudioSource>().clip);
		Play("send LogoScreens OnLogosComplete", "wait 0.1");
		Assert.Same(first, GameManager.Instance);
		Assert.True(first != null);
	}

	[Fact]
	public void SkipLoadScreensGoesStraightToTheMenu()
	{
		GameManager.Instance.skipLoadScreens = true;
		// With skipLoadScreens set, the menu must load within 1.1 seconds and no logo music object
		// is created.
		Assert.Contains("Scene Menu", Play("wait 1.1"));
		Assert.Null(Find("AudioPlayObject"));
	}

	[Fact]
	public void LogoEndsInIntroAndTheManagersButtonsLoadIntroAndTheLoader()
	{
		Assert.Contains("Scene Intro", Play("send LogoScreens OnLogosComplete", "wait 0.02"));
		Assert.Contains("Scene Load", Play("send LogoManager OnStart", "wait 0.02"));
		// The intro load is delayed: nothing loads in the first 0.9 seconds, but the scene appears
		// by 1.1 seconds.
		Assert.DoesNotContain("Scene", Play("send GameManager OnLoadIntro", "wait 0.9"));
		Assert.Contains("Scene Intro", Play("wait 0.2"));
		Assert.Contains("Scene Load", Play("send GameManager OnLoadLoader", "wait 1.1"));
	}

	[Fact]
	public void LoaderFadesItsMusicInRunsTo100AndPlayFadesTheCoverInThenLoadsTheMenu()
	{
		Play("send GameManager OnLoadLoader", "wait 2");
		AudioSource music = Find("LoadMusicObject").GetComponent<AudioSource>();
		// Two seconds in, the volume is still mid-fade, so it is accepted anywhere between 0.25
		// and 0.35, below the 0.6 it settles at.
		Assert.InRange(music.volume, 0.25f, 0.35f);
		Assert.Null(Find("PlayButton"));
		// By 13 seconds in total the bar has reached 1, the percent reads "100 %" and the play
		// button exists.
		Play("wait 11");
		Assert.Equal(0.6f, music.volume);
		Assert.Equal(1f, Find("ProgressBar").GetComponent<UISlider>().value);
		Assert.Equal("100 %", Text("ProgressPercent"));
		Assert.NotNull(Find("PlayButton"));
		Play("send SceneLoader OnClickPlayGame", "wait 2.1");
		Assert.Null(Find("PlayButton"));
		// Two seconds after play, the cover is fully faded in and the play button is gone; the
		// menu follows within another 1.1 seconds.
		Assert.Equal(1f, Find("CoverScreen").GetComponent<UIWidget>().alpha);
		Assert.Contains("Scene Menu", Play("wait 1.1"));
	}

	[Fact]
	public void MenuMusicIsKeptOnReturnTheCoverIsRemovedAndEachButtonWorks()
	{
		// Reset so the menu shows its cover screen again on this load.
		MenuManager.didShowCoverScreen = false;
		Play("send GameManager OnLoadMenu", "wait 3.1");
		GameObject music = Find("MenuMusicObject");
		Assert.Equal(0.6f, music.GetComponent<AudioSource>().volume);
		Assert.NotNull(Find("CoverScreen"));
		Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=", Play("send MenuManager OnClickedRateGame"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", Play("send MenuManager OnClickedMoreApps"));
		Assert.Contains("Scene Credits", Play("send MenuManager OnClickCredits", "wait 1.1"));
		Assert.Contains("Scene Menu", Play("send CreditsManager OnClickMenu", "wait 0.02"));
		Assert.NotNull(Find("CoverScreen"));
		Assert.Contains("Scene LeaderBoard", Play("send MenuManager OnClickLeaderBoard", "wait 1.1"));
		// Going to the leaderboard and back through its menu button removes the cover, while the
		// same menu music object survives with no second copy created.
		Play("send GameManager OnLoadLeaderBoard", "wait 1.1", "send MenuButton OnClick", "wait 1.1");
		Assert.Null(Find("CoverScreen"));
		Assert.Same(music, Find("MenuMusicObject"));
		Assert.Single(Object.FindObjectsOfType<AudioSource>(), s => s.name == "MenuMusicObject");
		Play("send MenuManager OnClickedQuit");
		Assert.True(Host.quit);
		Assert.Contains("Scene Game", Play("send MenuManager OnClickPlay", "wait 1.1"));
	}

	[Fact]
	public void InMetersModeTheNameGoesIntoTheDistanceTableAndSlidesAway()
	{
		GameManager.Instance.gMode = GameManager.GameMode.METERS;
		Play("send GameManager OnLoadGame", "wait 9");
		Assert.Null(Find("PointsTitle"));
		// Read after 9 seconds of play; the saved dScore0 must equal it.
		int distance = GameManager.Instance.GameDistance;
		Assert.True(distance > 5);
		Play("type NameInput Zed", "send HighScore OnSubmit", "wait 0.6");
		Assert.Equal("Zed", PlayerPrefs.GetString("dName0"));
		Assert.Equal(distance, PlayerPrefs.GetInt("dScore0"));
		// Meters mode writes the distance table's d keys and leaves the score table's sName0
		// empty.
		Assert.Equal("", PlayerPrefs.GetString("sName0"));
		// After submit the name input has slid to a local y of 550.
		Assert.Equal(550f, Find("NameInput").transform.localPosition.y);
	}

	[Fact]
	public void LeaderBoardShowsTheSavedTopFiveAndResetWritesDefaults()
	{
		SaveTopFive();
		// The board read after SaveTopFive must list P0 first and a score of 100 fifth.
		string board = Play("send GameManager OnLoadLeaderBoard", "wait 1.1", "show");
		Assert.Contains("Name1: P0", board);
		Assert.Contains("Score5: 100", board);
		// After reset the board shows "DEFAULT" with score 0, while PlayerPrefs holds "default"
		// and 0 under the s keys.
		board = Play("send ResetButton OnClick", "wait 0.6", "show");
		Assert.Contains("Name5: DEFAULT", board);
		Assert.Contains("Score1: 0", board);
		Assert.Equal("default", PlayerPrefs.GetString("sName0"));
		Assert.Equal(0, PlayerPrefs.GetInt("sScore4"));
	}

	[Fact]
	public void CreditsReturnToTheMenuAfter12Seconds()
	{
		Assert.Contains("Scene Credits", Play("send GameManager OnLoadCredits", "wait 1.1"));
		// Credits stay for 11.8 seconds and switch to the menu by 12 seconds.
		Assert.DoesNotContain("Scene", Play("wait 11.8"));
		Assert.Contains("Scene Menu", Play("wait 0.2"));
		Play("send GameManager OnLoadCredits", "wait 1.1", "send CreditsManager OnClickMenu", "wait 0.02");
		// After leaving credits early by the menu button, the credits timer must not pull the game
		// back to the menu 13 seconds later.
		string later = Play("send MenuManager OnClickPlay", "wait 13");
		Assert.Contains("Scene Game", later);
		Assert.DoesNotContain("Scene Menu", later);
	}

	[Fact]
	public void StoreAndWebButtonsOpenTheirAddresses()
	{
		Play("send GameManager OnLoadMenu", "wait 1.1");
		// All six handlers are sent in one Play, so their OpenURL lines collect in one string.
		string opened = Play("send C_HUDStore OnClickedIOSGames", "send C_HUDStore OnClickedAmazonGames",
			"send C_HUDWWW OnClickedLogo", "send C_HUDWWW OnClickedMoreGames", "send C_HUDWWW OnClickedPreLoader",
			"send C_HUDWWW OnClickedWebSite");
		Assert.Contains("OpenURL https://itunes.apple.com/us/artist/samplestudio/id000000000", opened);
		Assert.Contains("field-brandtextbin=Sample%20Studio", opened);
		Assert.Contains("utm_content=Logo&", opened);
		Assert.Contains("utm_content=MoreGames&", opened);
		Assert.Contains("utm_content=Preloader&", opened);
		// Carriage returns are stripped so the trailing newline matches whatever line ending the
		// log uses.
		Assert.Contains("OpenURL http://www.samplestudio.example\n", opened.Replace("\r", ""));
	}

	[Fact]
	public void AdsShowABannerAndAnInterstitialOnlyAfterItsRequest()
	{
		Assert.Contains("Ad: banner shown", Play("send AdManager DisplayAMBanner"));
		// Showing an interstitial before one is requested reports that there is nothing to show.
		Assert.Contains("Ad: no interstitial to show", Play("send AdManager DisplayCBInterstitial"));
		string shown = Play("send AdManager RequestDisplayInterstitial", "wait 0.6");
		Assert.Contains("Ad: interstitial requested", shown);
		Assert.Contains("Ad: interstitial shown", shown);
	}
}
