/*
 * Opens the MainMenu, LevelSelection and Loading scenes from empty PlayerPrefs and checks that
 * their buttons, sliders and toggles save the expected preferences, switch panels, set audio
 * sources and load the next scene. Handlers are reached through Run's click and slide commands,
 * and its printed output is searched for the outgoing calls. Level selection loads only levels up
 * to the saved Level, and Loading carries the static levelSelected into GamePlay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : SceneTest
{
	static MainMenu Menu => Find<MainMenu>();
	static AudioSource Music => Camera.main.GetComponent<AudioSource>();

	[Fact]
	public void OpensOnPanelZeroWithSavedOrDefaultVolumesAndRemoveAdsHidden()
	{
		// With the StartMusicVolume flag set, the saved 0.2 is used for music. SoundVolume is
		// unsaved, so the sound volume and slider fall back to 0.5.
		PlayerPrefs.SetInt("StartMusicVolume", 1);
		PlayerPrefs.SetFloat("MusicVolume", 0.2f);
		PlayerPrefs.SetInt("RemoveAds", 1);
		Open("MainMenu");
		Assert.Equal(0, ActivePanel(Menu.panels));
		Assert.Equal(0.2f, Music.volume);
		Assert.Equal(0.2f, Menu.musics.value);
		Assert.Equal(0.5f, Menu.ad.volume);
		Assert.Equal(0.5f, Menu.sounds.value);
		// A saved RemoveAds of 1 hides the button.
		Assert.False(Menu.btn.activeSelf);
	}

	[Fact]
	public void PlayLoadsLevelSelection()
	{
		Open("MainMenu");
		Run("click MainMenu.BtnEvents Play");
		Assert.Equal("LevelSelection", Engine.SceneName);
	}

	[Fact]
	public void SettingsHighlightsTheSavedSteerAndTheChoiceIsSaved()
	{
		PlayerPrefs.SetInt("Steer", 2);
		Open("MainMenu");
		Run("click MainMenu.BtnEvents Settings");
		Assert.Equal(1, ActivePanel(Menu.panels));
		// The saved steer mode 2 shows its pressed sprite, and mode 0 shows its button's disabled
		// sprite, so only one mode looks selected.
		Assert.Same(Menu.pressedSprites[2], Menu.steeringControls[2].GetComponent<Image>().sprite);
		Assert.Same(Menu.steeringControls[0].GetComponent<Button>().spriteState.disabledSprite, Menu.steeringControls[0].GetComponent<Image>().sprite);
		Run("click MainMenu.BtnEvents Steering");
		Assert.Equal(1, PlayerPrefs.GetInt("Steer"));
		Assert.Same(Menu.pressedSprites[1], Menu.steeringControls[1].GetComponent<Image>().sprite);
		Run("click MainMenu.BtnEvents Cross");
		Assert.Equal(0, ActivePanel(Menu.panels));
	}

	[Fact]
	public void VolumeSlidersSaveAndApply()
	{
		Open("MainMenu");
		Run("slide MainMenu.musics 0.3", "click MainMenu.onMusicVolumeChange", "slide MainMenu.sounds 0.7", "click MainMenu.onSoundVolumeChange");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.3f, Music.volume);
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(0.7f, Menu.ad.volume);
	}

	[Fact]
	public void MuteTogglesFlipAndMute()
	{
		Open("MainMenu");
		// Each toggle click flips its saved flag between 0 and 1 and mutes or unmutes the matching
		// source; a second Sounds click turns sound back on.
		Run("click MainMenu.BtnEvents Sounds", "click MainMenu.BtnEvents Music");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundSystem"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicSystem"));
		Assert.True(Menu.ad.mute);
		Assert.True(Music.mute);
		Run("click MainMenu.BtnEvents Sounds");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundSystem"));
		Assert.False(Menu.ad.mute);
	}

	[Fact]
	public void ExitAsksAndYesQuits()
	{
		bool quit = false;
		Action quitting = () => quit = true;
		Application.quitting += quitting;
		Open("MainMenu");
		Run("click MainMenu.BtnEvents Exit");
		Assert.Equal(2, ActivePanel(Menu.panels));
		Run("click MainMenu.BtnEvents No");
		Assert.Equal(0, ActivePanel(Menu.panels));
		Assert.False(quit);
		Run("click MainMenu.BtnEvents Yes");
		// The handler is removed before the final assert, so a failing check does not leave it
		// attached for later tests.
		Application.quitting -= quitting;
		Assert.True(quit);
	}

	[Fact]
	public void LinksOutAskTheStandInsAndRestoreLeavesTheGameUnpaid()
	{
		Open("MainMenu");
		string printed = Run("click MainMenu.BtnEvents RateUs", "click MainMenu.BtnEvents MoreApp", "click MainMenu.BtnEvents Game3", "click MainMenu.Restore");
		Assert.Contains("UHMobileNative.openRateUsPage", printed);
		Assert.Contains("UHMobileNative.openMoreAppsPage", printed);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game3", printed);
		Assert.Contains("UHMobileNative.restorePurchases", printed);
		// After Restore, RemoveAds reads 0 and the remove-ads button stays visible.
		Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
		Assert.True(Menu.btn.activeSelf);
	}
}

public class LevelSelectionTests : SceneTest
{
	static LevelSelection Selection => Find<LevelSelection>();

	[Fact]
	public void ListOpensUpToTheSavedLevelWithMedalsBestTimesScrollAndVolumes()
	{
		PlayerPrefs.SetInt("Level", 4);
		PlayerPrefs.SetInt("Star2", 3);
		PlayerPrefs.SetInt("Time2", 135);
		Open("LevelSelection");
		for (int i = 0; i < Scenes.Levels; i++)
		{
			// With Level 4 saved, levels 0 to 4 have their first child inactive and every later
			// level has it active.
			Assert.Equal(i > 4, Selection.AllLevels.transform.GetChild(i).GetChild(0).gameObject.activeSelf);
		}
		// Star2 = 3 turns on child 3 of that level's medal row. Level 1 has no saved stars, so its
		// child 0 shows.
		Assert.True(Selection.Medals[2].transform.GetChild(3).gameObject.activeSelf);
		Assert.True(Selection.Medals[1].transform.GetChild(0).gameObject.activeSelf);
		// 135 seconds is shown as 2 minutes 15 seconds, padded to "02:15".
		Assert.Equal("02:15", Selection.timmer[2].text);
		Assert.Equal(-1550, Selection.Content.offsetMin.x);
		Assert.Equal(0.5f, Selection.ad.volume);
		Assert.Equal(0.5f, Camera.main.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void PickingAnOpenLevelLoadsItThroughLoadingAndBackReturnsToTheMenu()
	{
		PlayerPrefs.SetInt("Level", 4);
		Open("LevelSelection");
		// An open level stores its number in the static levelSelected before the Loading scene
		// loads.
		Run("click LevelSelection.makeLevelSelected 3");
		Assert.Equal("Loading", Engine.SceneName);
		Assert.Equal(3, LevelSelection.levelSelected);
		Open("LevelSelection");
		Run("click LevelSelection.ChangeEvents Back");
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void ALockedLevelIsNotLoaded()
	{
		PlayerPrefs.SetInt("Level", 4);
		Open("LevelSelection");
		Run("click LevelSelection.makeLevelSelected 5");
		Assert.Equal("LevelSelection", Engine.SceneName);
		// Picking locked level 5 loads nothing and leaves levelSelected at the 0 that Open set.
		Assert.Equal(0, LevelSelection.levelSelected);
		// Select with index 5 shows the locked notice, and Cross closes it without leaving the
		// scene.
		Selection.index = 5;
		Run("click LevelSelection.Select");
		Assert.True(Selection.LevelLocked.activeSelf);
		Run("click LevelSelection.ChangeEvents Cross");
		Assert.False(Selection.LevelLocked.activeSelf);
		Assert.Equal("LevelSelection", Engine.SceneName);
	}

	[Fact]
	public void LoadingFillsAndTurnsThenOpensGamePlay()
	{
		Open("Loading", 3);
		Run("wait 0.05");
		Loading loading = Find<Loading>();
		// 0.05 seconds in, the bar is partly filled and the wheel has turned; by 0.1 seconds
		// GamePlay has opened with level 3 from levelSelected.
		Assert.True(loading.LoadingImage.GetComponent<Image>().fillAmount > 0);
		Assert.True(loading.Roation.transform.rotation.eulerAngles.z < 0);
		Run("wait 0.05");
		Assert.Equal("GamePlay", Engine.SceneName);
		Assert.Equal(3, Find<GeneralModel>().selected_level);
	}
}
