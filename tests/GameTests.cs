/*
 * Plays the game end to end through the Play helpers: menus, ads, sound, level unlocking, the
 * intro, the timer, kills, damage and the in-game menus. Each test starts over with Play.Menu or
 * Play.Level, which clear stored preferences and restart the scenes, so no test relies on
 * another's progress. Input is given as text commands such as "click", "wait", "kill" and "key"
 * sent to Scenes.Command. Results are read back from found objects, PlayerPrefs, Application
 * fields, Time.timeScale and ad counters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameTests
{
	[Fact]
	public void MainMenuRequestsAdsAndRestoresTime()
	{
		// The count is taken before the menu starts, so the check below expects exactly one more
		// Unity ad whatever earlier tests showed.
		var unityAds = Advertisement.shown;
		// Clearing the Tappx flag and freezing time first means only the menu's own start can set
		// them back.
		TappxManagerUnity.instance.loaded = false;
		Time.timeScale = 0;
		Play.Menu();
		var ad = Play.Get<GoogleMobileAdsDemoScript>("adMob");
		Assert.NotEqual(System.IntPtr.Zero, ad.banner);
		Assert.True(ad.interstitialLoaded);
		Assert.Equal(unityAds + 1, Advertisement.shown);
		Assert.True(TappxManagerUnity.instance.loaded);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MainMenuButtonsAndEscape()
	{
		Play.Menu();
		Scenes.Command("click More");
		Assert.Contains("developer", Application.openedURL);
		Assert.True(Play.Get<AudioSource>("BtnClick").isPlaying);
		Scenes.Command("click Rate");
		Assert.Contains("details", Application.openedURL);
		// Taken before clicking play, so the check expects that moving to level selection shows
		// exactly one Tappx ad.
		var tappx = TappxManagerUnity.instance.shown;
		Scenes.Command("click play");
		Assert.True(Play.Shown("LevelSlection"));
		Assert.False(Play.Shown("MainMenu"));
		Assert.Equal(tappx + 1, TappxManagerUnity.instance.shown);
		// Cleared first so that only the Escape key can set it.
		Application.quit = false;
		Scenes.Command("key Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void SoundIsOnAtFirstAndTheToggleKeepsTheChoice()
	{
		Play.Menu();
		var sound = Play.Get<SoundController>("Canvas");
		Assert.True(sound.music.isOn && sound.sound.isOn && sound.Musix.isPlaying);
		Scenes.Command("sound off");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(sound.Musix.isPlaying);
		// Restarting without clearing preferences, unlike Play.Menu, checks that the stored 0 is
		// read back as sound and music off.
		Scenes.Start();
		sound = Play.Get<SoundController>("Canvas");
		Assert.False(sound.music.isOn || sound.sound.isOn || sound.Musix.isPlaying);
		Scenes.Command("click play");
		Assert.False(Play.Get<AudioSource>("BtnClick").isPlaying);
		Scenes.Command("level 1");
		// Thirteen seconds passes the intro and the music delay seen in the level-start test, so
		// music would be playing by now if sound were on.
		Scenes.Command("wait 13");
		var stats = Play.Get<gamecmanager>("Stats");
		Assert.False(stats.Bgmusic.isPlaying || stats.Bgmusic2.isPlaying);
		Scenes.Command("click Pause");
		Assert.DoesNotContain(stats.clickSound, stats.audio.oneShots);
	}

	[Fact]
	public void LevelSelectionPlaysOnlyUnlockedLevels()
	{
		Play.Menu();
		Scenes.Command("click play");
		// Fresh preferences leave level 3 locked, so choosing it keeps scene 0 loaded until its
		// _Level_Comp_3 key is set.
		Scenes.Command("level 3");
		Assert.Equal(0, Application.loadedLevel);
		PlayerPrefs.SetInt("_Level_Comp_3", 1);
		Scenes.Command("level 3");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void LevelStartsWithItsTargetThenTheIntroThenEnemiesAndMusic()
	{
		var stats = Play.Level(3);
		Assert.True(Play.Shown("Level3"));
		Assert.False(Play.Shown("Level1"));
		// Level 3 starts with 35 seconds and a target of 6 kills.
		Assert.Equal(35f, stats.timeleft);
		Assert.Equal("0/6", stats.totalkill.text);
		Assert.True(Play.Shown("Camera2"));
		Assert.False(Play.Shown("HUD"));
		// At 8 seconds the intro camera is still up with no enemies; by 9 it has given way to the
		// HUD, and the music follows 3 seconds later.
		Scenes.Command("wait 8");
		Assert.False(stats.mymsgbox);
		Assert.False(Play.Shown("Enemies3"));
		Scenes.Command("wait 1");
		Assert.False(Play.Shown("Camera2"));
		Assert.True(new[] { "HUD", "joystick", "Enemies3", "ship1", "ship2" }.All(Play.Shown));
		Assert.False(stats.Bgmusic2.isPlaying);
		Scenes.Command("wait 3");
		Assert.True(stats.Bgmusic2.isPlaying);
	}

	[Fact]
	public void CountdownBeepsThenTimeRunsOutToGameOver()
	{
		var stats = Play.Level(1);
		Scenes.Command("wait 9.5");
		Assert.Equal("00:29", stats.timer.text);
		// 75.45 shows as "01:15", whole minutes and seconds.
		stats.timeleft = 75.45f;
		Engine.Frame();
		Assert.Equal("01:15", stats.timer.text);
		// With 11.03 left, the beep is not playing after the frame that sets it but is playing
		// after the next one.
		stats.timeleft = 11.03f;
		Engine.Frame();
		Assert.False(stats.BeepClip.isPlaying);
		Engine.Frame();
		Assert.True(stats.BeepClip.isPlaying);
		// After the beep is stopped, the next frame does not start it again.
		stats.BeepClip.Stop();
		Engine.Frame();
		Assert.False(stats.BeepClip.isPlaying);
		// Another 11 seconds runs the time out: GameOver replaces the HUD, the time-up sound
		// plays, one interstitial is shown and time freezes.
		Scenes.Command("wait 11");
		Assert.True(Play.Shown("GameOver"));
		Assert.False(Play.Shown("HUD"));
		Assert.Contains(stats.TimeUpClip, stats.audio.oneShots);
		Assert.Equal(1, Play.Get<GoogleMobileAdsDemoScript>("adMob").interstitialsShown);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void GameOverComesFromHpAndNotOnceTheTargetIsMet()
	{
		var stats = Play.Level(1);
		Scenes.Command("wait 10");
		// Standing in the Commando box drains HP to game over while time is still left.
		Scenes.Command("enter Commando box");
		Scenes.Command("wait 18");
		Assert.True(stats.timeleft > 0);
		Assert.True(Play.Shown("GameOver"));
		Assert.Contains(stats.PlayerDie, stats.audio.oneShots);

		stats = Play.Level(1);
		// Meeting level 1's target just before time runs out keeps GameOver from showing even
		// after timeleft goes below zero.
		Scenes.Command("wait 38.5");
		Scenes.Command("kill");
		Scenes.Command("kill");
		Scenes.Command("wait 1");
		Assert.True(stats.timeleft < 0);
		Assert.False(Play.Shown("GameOver"));
	}

	[Fact]
	public void KillsSpawnAtTheLevelsStepsAndCompleteTheLevel()
	{
		var stats = Play.Level(4);
		// A kill during the intro is not counted.
		Scenes.Command("kill");
		Assert.Equal(0, stats.kill_count);
		Scenes.Command("wait 10");
		// After each of nine kills, counts the live SoldierNPC clones; the expected
		// 1,1,2,2,2,3,3,3,3 are level 4's spawn steps.
		var runners = Enumerable.Range(1, 9).Select(k =>
		{
			Scenes.Command("kill");
			return Engine.objects.Count(g => g.name == "SoldierNPC(Clone)");
		}).ToArray();
		Assert.Equal(new[] { 1, 1, 2, 2, 2, 3, 3, 3, 3 }, runners);
		Assert.Equal("9/9", stats.totalkill.text);
		Assert.False(Play.Shown("LevelComplete"));
		// LevelComplete appears 2 seconds after the last kill and unlocks level 5.
		Scenes.Command("wait 2");
		Assert.True(Play.Shown("LevelComplete"));
		Assert.Equal(1, PlayerPrefs.GetInt("_Level_Comp_5"));
		Assert.Equal(1, Play.Get<GoogleMobileAdsDemoScript>("adMob").interstitialsShown);
	}

	[Fact]
	public void LastLevelOpensGameCompleteAndNextPlaysTheFollowingLevel()
	{
		Play.Level(2);
		Scenes.Command("wait 10");
		for (int k = 0; k < 4; k++)
			Scenes.Command("kill");
		Scenes.Command("wait 2");
		Scenes.Command("click Next");
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal("0/6", Play.Get<gamecmanager>("Stats").totalkill.text);

		// Level 10 needs 25 kills and shows GameComp instead of LevelComplete; its Next leaves the
		// stored level at 10.
		Play.Level(10);
		Scenes.Command("wait 10");
		for (int k = 0; k < 25; k++)
			Scenes.Command("kill");
		Scenes.Command("wait 3");
		Assert.True(Play.Shown("GameComp"));
		Assert.False(Play.Shown("LevelComplete"));
		Scenes.Command("click Next");
		Assert.Equal(10, PlayerPrefs.GetInt("level"));
		Scenes.Command("click Rate");
		Assert.Contains("details", Application.openedURL);
		Scenes.Command("click Main");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void DamageLandsOncePerGateAndNotWhilePaused()
	{
		var stats = Play.Level(1);
		// Of two hits in a row only one lands; setting gamecmanager.Damaged to true lets the next
		// one through.
		stats.DecreasePlayerHp(5);
		stats.DecreasePlayerHp(5);
		Assert.Equal(95, stats.PlayerHP.value);
		gamecmanager.Damaged = true;
		stats.DecreasePlayerHp(5);
		Assert.Equal(90, stats.PlayerHP.value);
		// The blood overlay is up 2 seconds after the hit and gone half a second later.
		Scenes.Command("wait 2");
		Assert.True(Play.Shown("playerblood"));
		Scenes.Command("wait 0.5");
		Assert.False(Play.Shown("playerblood"));
		// While paused, no damage lands even with the gate open.
		Scenes.Command("click Pause");
		gamecmanager.Damaged = true;
		stats.DecreasePlayerHp(5);
		Assert.Equal(90, stats.PlayerHP.value);
	}

	[Fact]
	public void InGameMenusActForTheMenuThatIsOpen()
	{
		var stats = Play.Level(1);
		Scenes.Command("wait 10");
		Scenes.Command("click Pause");
		Assert.True(Play.Shown("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		// Next in the pause menu leaves the stored level at 1.
		Scenes.Command("click Next");
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Scenes.Command("click Resume");
		Assert.False(Play.Shown("PauseMenu"));
		Assert.True(Play.Shown("HUD") && stats.Bgmusic2.isPlaying);
		Assert.Equal(1, Time.timeScale);
		Scenes.Command("click Pause");
		Scenes.Command("click Replay");
		// Replay builds a new Stats object rather than reusing the old one.
		Assert.NotSame(stats, Play.Get<gamecmanager>("Stats"));
		Assert.True(Play.Shown("Level1"));
		Scenes.Command("click Pause");
		Scenes.Command("click Main");
		Assert.Equal(0, Application.loadedLevel);
	}
}
