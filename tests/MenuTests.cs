/*
 * Checks the in-level menu against loaded levels: its normal, pause, win and loss states and the
 * buttons each one shows, the time scale it saves and restores, level loading and unlocking, the
 * banner and aspect layout, and the localized labels and audio components that follow the user
 * settings. ButtonPress runs a menu handler inside a frame's Update and reads the menu's loading
 * indicator in LateUpdate of that same frame. Most facts load a level through LoadLevel, which
 * runs one frame and returns the new menu instance, and send Escape through the input stub.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = NGameMenu.NGameMenuState;

/// <summary>Presses a level menu button from inside a frame, as the UI library does, and sees what the menu shows then.</summary>
public class ButtonPress : MonoBehaviour
{
	/// <summary>
	/// This is called on every Update, so it repeats each frame for as long as the component
	/// exists.
	/// </summary>
	public System.Action press;
	public bool loadingShown;

	void Update() { press(); }
	/// <summary>
	/// This is true only if, within the same frame, the loading indicator is active and time is
	/// frozen.
	/// </summary>
	void LateUpdate() { loadingShown = NGameMenu.Instance.loadingIndicator.activeSelf && Time.timeScale == 0; }
}

public class MenuTests : EngineTest
{
	static NGameMenu LoadLevel(int level)
	{
		Application.LoadLevel(level);
		Frames(1);
		return NGameMenu.Instance;
	}

	static void Escape()
	{
		Input.keysDown.Add(KeyCode.Escape);
		Frames(1);
	}

	[Fact]
	public void LevelMenuStartsNormalAndPausesAndResumesAtTheSavedTimeScale()
	{
		// The tracker must exist for StartLevel to be logged.
		Add<AMAnalytics.EventManager>();
		NGameMenu menu = LoadLevel(1);
		AudioSource engine = Find<CustomAudioSource>().audio, once = Add<AudioSource>();
		once.Play();
		Assert.Equal(State.Normal, menu.State);
		Assert.True(menu.pauseButton.activeSelf);
		Assert.Contains("analytics: StartLevel level1 Standard", Debug.Lines);
		// A scale other than 1 checks that pausing saves it and resuming restores it.
		Time.timeScale = 0.5f;
		Escape();
		Assert.Equal(State.Pause, menu.State);
		Assert.Equal(0, Time.timeScale);
		Assert.True(menu.menuButton.activeSelf && menu.restartButton.activeSelf && menu.playBackButton.activeSelf);
		// Pausing stops the engine's CustomAudioSource but leaves a plain AudioSource playing.
		Assert.False(menu.pauseButton.activeSelf || engine.isPlaying || !once.isPlaying);
		Escape();
		Assert.Equal(State.Normal, menu.State);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(engine.isPlaying);
		menu.OnPauseButton_Click();
		Assert.False(engine.isPlaying);
		menu.OnPlayBackButton_Click();
		Assert.Equal(State.Normal, menu.State);
		Assert.True(engine.isPlaying);
	}

	[Fact]
	public void WinAndLossShowTheirScreensAndEscapeFromThemGoesToTheMenu()
	{
		Add<AMAnalytics.EventManager>();
		NGameMenu menu = LoadLevel(1);
		Time.timeScale = 0.5f;
		menu.OnLost();
		Assert.Equal(State.Loss, menu.State);
		Assert.True(menu.lossLabel.activeSelf && !menu.nextLevelButton.activeSelf);
		menu.OnPlayBackButton_Click();
		// Leaving the loss screen resets the time scale to 1 rather than restoring the 0.5 set
		// before.
		Assert.Equal(1, Time.timeScale);
		menu.OnWon();
		Assert.Equal(State.Win, menu.State);
		Assert.True(menu.winLabel.activeSelf && menu.nextLevelButton.activeSelf);
		// Winning level 1, which is not the last level, logs no GameOver; winning level 2 later
		// does.
		Assert.DoesNotContain(Debug.Lines, l => l.StartsWith("analytics: GameOver"));
		Escape();
		// Escape from the win screen loads the menu level after one more frame.
		Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);

		menu = LoadLevel(2);
		menu.OnWon();
		Assert.False(menu.nextLevelButton.activeSelf);
		Assert.Contains("analytics: GameOver Standard", Debug.Lines);
	}

	[Fact]
	public void HiddenMenuIgnoresEscapeAndStandaloneHasNoPauseButton()
	{
		Application.platform = RuntimePlatform.WindowsPlayer;
		NGameMenu menu = LoadLevel(1);
		// On a standalone platform the pause button is hidden.
		Assert.False(menu.pauseButton.activeSelf);
		menu.HideAll();
		Assert.False(menu.TemplateWidget.gameObject.activeSelf || menu.UserWidget.gameObject.activeSelf);
		Escape();
		Assert.Equal(State.Normal, menu.State);
		menu.ShowAll();
		Assert.True(menu.TemplateWidget.gameObject.activeSelf && menu.UserWidget.gameObject.activeSelf);
		menu.Hide();
		Assert.False(menu.TemplateWidget.gameObject.activeSelf);
		Assert.True(menu.UserWidget.gameObject.activeSelf);
		// Escape is ignored while the template widget is hidden, even when the user widget shows.
		Escape();
		Assert.Equal(State.Normal, menu.State);
		menu.Show();
		Assert.True(menu.TemplateWidget.gameObject.activeSelf);
		Escape();
		Assert.Equal(State.Pause, menu.State);
	}

	[Fact]
	public void ButtonsLoadLevelsWhileTheMenuShowsLoading()
	{
		NGameMenu menu = LoadLevel(1);
		PlayerPrefs.SetInt("coins", 3);
		ButtonPress press = Add<ButtonPress>();
		// The restart handler runs from Update, so the loading indicator and frozen time must show
		// in that frame's LateUpdate before the reload completes.
		press.press = menu.OnRestartButton_Click;
		Frames(1);
		Assert.True(press.loadingShown);
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.NotSame(menu, NGameMenu.Instance);
		PlayerPrefs.Reload();
		// Coins set before the restart are saved to the prefs file by it.
		Assert.Equal(3, PlayerPrefs.GetInt("coins"));

		menu = LoadLevel(1);
		menu.OnNextLevelButton_Click();
		Assert.Equal("level2", Application.loadedLevelName);
		menu = LoadLevel(1);
		menu.NextLevelName = "nowhere";
		menu.NextLevel = 7;
		// An unknown level name and index 7, which is beyond the three levels, each log one error.
		Assert.Equal(2, Debug.Lines.Count(l => l.StartsWith("error: Level")));
		menu.NextLevelName = "menu";
		menu.OnNextLevelButton_Click();
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void WinUnlocksTheNextLevelAcrossRunsWhenTheSettingsAllow()
	{
		LoadLevel(1).OnWon();
		PlayerPrefs.Reload();
		// Winning level 1 saves Level2Unlocked to the prefs file.
		Assert.Equal(1, PlayerPrefs.GetInt("Level2Unlocked"));

		NMenu.AutoUnlock = false;
		Engine.Reset();
		// A fourth level keeps level 2 from being the last, so its next button depends only on the
		// unlock settings.
		Engine.Levels = new[] { "menu", "level1", "level2", "level3" };
		Engine.LayOut = Levels.LayOut;
		NGameMenu menu = LoadLevel(2);
		menu.OnWon();
		// With AutoUnlock off and LockedLevels on, a win neither unlocks level 3 nor shows the
		// next button; turning LockedLevels off allows both.
		Assert.False(menu.nextLevelButton.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Level3Unlocked"));
		NMenu.LockedLevels = false;
		menu.OnWon();
		Assert.True(menu.nextLevelButton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Level3Unlocked"));
	}

	[Fact]
	public void BannerRaisesTheWidgetsByItsHeightAndHidesAgain()
	{
		Screen.width = 720;
		Screen.height = 1280;
		BannerSetup banner = LoadLevel(1).BannerSetter;
		// At 720 by 1280 with a banner, the bottoms of both widgets and the top of the banner
		// widget are offset by 64.
		Assert.Equal(64, banner.menuWidget.bottomAnchor.absolute);
		Assert.Equal(64, banner.userWidget.bottomAnchor.absolute);
		Assert.Equal(64, banner.bannerWidget.topAnchor.absolute);
		AMConfigsParser.AMBuildParamsInside.hasBanner = false;
		banner.SetBanner();
		Assert.False(banner.bannerWidget.gameObject.activeSelf);
		// Without a banner the banner widget is hidden and the three offsets add up to zero.
		Assert.Equal(0, banner.menuWidget.bottomAnchor.absolute + banner.userWidget.bottomAnchor.absolute + banner.bannerWidget.topAnchor.absolute);
	}

	[Fact]
	public void AspectFollowsTheScreenOrientation()
	{
		NGameMenu menu = LoadLevel(1);
		SmartBasedOn smart = Add<SmartBasedOn>();
		smart.targetWidget = Add<UIWidget>();
		Frames(1);
		// At the starting screen size, both widgets keep their aspect based on height.
		Assert.Equal(UIWidget.AspectRatioSource.BasedOnHeight, smart.targetWidget.keepAspectRatio);
		Assert.Equal(UIWidget.AspectRatioSource.BasedOnHeight, menu.pauseButton.GetComponent<UISprite>().keepAspectRatio);
		Screen.width = 720;
		Screen.height = 1280;
		Frames(1);
		// A portrait screen frees the smart widget after a frame; a menu loaded after that bases
		// its button background on width.
		Assert.Equal(UIWidget.AspectRatioSource.Free, smart.targetWidget.keepAspectRatio);
		menu = LoadLevel(1);
		Assert.Equal(UIWidget.AspectRatioSource.BasedOnWidth, menu.buttonBGSprite.GetComponent<UISprite>().keepAspectRatio);
	}

	[Fact]
	public void LabelsReplaceEveryKeyAndTakeTheKoreanFont()
	{
		LocalizedUILabel label = Add<LocalizedUILabel>();
		label.text = "[Play] [Exit]";
		Frames(2);
		// Every bracketed key in the text is replaced, not only the first.
		Assert.Equal("Play Exit", label.text);
		Assert.Null(label.trueTypeFont);
		Localizator.defaultLanguage = SystemLanguage.Korean;
		label = Add<LocalizedUILabel>();
		label.text = "[Win]";
		Frames(2);
		// Korean takes the TrueType font named "font", where English had none.
		Assert.Equal("font", label.trueTypeFont.name);
	}

	[Fact]
	public void OneMusicPlayerChangesTrackWithTheModeAndKeepsSilentWhenItShould()
	{
		Application.LoadLevel(0);
		MusicPlayer player = MusicPlayer.Instance;
		// Child 0 plays the current mode's track; after a level loads, child 1 holds the menu
		// clip.
		AudioSource[] sources = player.GetComponentsInChildren<AudioSource>();
		Frames(2);
		Assert.True(sources[0].isPlaying);
		Assert.StartsWith("menu", sources[0].clip.name);
		LoadLevel(1);
		Frames(1);
		Assert.StartsWith("game", sources[0].clip.name);
		Assert.StartsWith("menu", sources[1].clip.name);
		UserSettings.MusicEnabled = false;
		Frames(1);
		// Turning music off stops both sources within a frame, and turning it back on restarts
		// child 0.
		Assert.False(sources[0].isPlaying || sources[1].isPlaying);
		UserSettings.MusicEnabled = true;
		Frames(1);
		Assert.True(sources[0].isPlaying);
		NGameMenu.Instance.OnWon();
		Frames(1);
		// Winning silences the music.
		Assert.False(sources[0].isPlaying);
		Application.LoadLevel(0);
		Frames(1);
		// Going back to the menu keeps the single original player.
		Assert.Same(player, Object.FindObjectsOfType<MusicPlayer>().Single());
	}

	[Fact]
	public void AudioSourceFollowsTheSoundSettingUntilDestroyed()
	{
		UserSettings.SoundEnabled = false;
		CustomAudioSource custom = Add<CustomAudioSource>();
		Frames(1);
		Assert.False(custom.audio.enabled);
		UserSettings.SoundEnabled = true;
		// The setting applies at once, with no frame in between.
		Assert.True(custom.audio.enabled);
		AudioSource source = custom.audio;
		Object.Destroy(custom);
		UserSettings.SoundEnabled = false;
		// Once the component is destroyed, the setting no longer reaches its AudioSource.
		Assert.True(source.enabled);
	}
}
