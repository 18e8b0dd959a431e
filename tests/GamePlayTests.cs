/*
 * Drives the GamePlay scene through Open and Run and checks what each command leaves behind: the
 * active panel, time scale, audio clips, saved PlayerPrefs, and the vehicle and camera components.
 * Each test starts from the base constructor's empty PlayerPrefs, so any saved value a test
 * depends on is set before Open. Play opens a level and clicks Ok past the objective panel, and
 * most tests start there. Timed effects are checked on both sides of their delay with wait
 * commands. The later tests pin down the rules the earlier ones rest on: which vehicle each level
 * uses, medals, best times, unlocking and the timer.
 */
using System.Linq;
using System.Text.RegularExpressions;
using EVP;
using UnityEngine;
using Xunit;

public class GamePlayTests : SceneTest
{
	/// <summary>
	/// Each of these properties looks its object up again on every read, so after Open loads a new
	/// scene it returns that scene's instance, not one from an earlier load.
	/// </summary>
	static GeneralModel General => Find<GeneralModel>();
	static LevelModel Level => Find<LevelModel>();
	static SoundModel Sounds => Find<SoundModel>();
	static Timer Clock => Find<Timer>();
	static VehicleCameraController FollowCamera => Camera.main.GetComponent<VehicleCameraController>();
	/// <summary>
	/// Index of the first active panel, or -1 if none is active. The tests read 7 as the objective,
	/// 0 as play, 1 pause, 2 level complete, 3 failed, 4 time up, 5 after the last level, and 6 the
	/// moment of completion.
	/// </summary>
	static int Panel => ActivePanel(General.panels);

	/// <summary>Vehicle 0 has its physics on its first child, vehicle 1 on its root.</summary>
	static GameObject Body(int vehicle)
	{
		// By the vehicle rule tested below, levels 2, 3, 5 and 7 use index 0. So Play(2) pairs
		// with Body(0), and Play(0) or Play(4) pairs with Body(1).
		GameObject root = General.player_vehicles[vehicle];
		return vehicle == 0 ? root.transform.GetChild(0).gameObject : root;
	}

	static void Play(int level)
	{
		Open("GamePlay", level);
		// Open leaves the objective panel up with timeScale 0; Ok dismisses it and lets time run.
		Run("click GeneralController.btnEvents Ok");
	}

	[Fact]
	public void RoundStartsOnTheChosenLevelWithItsVehicleObjectiveSteeringCameraAndMinimap()
	{
		// Steer mode 2 is saved before Open so the scene reads it on load, which is why
		// GamePlaySteers[2] is the control shown.
		PlayerPrefs.SetInt("Steer", 2);
		Open("GamePlay", 2);
		LevelView levels = Find<LevelView>();
		Assert.True(levels.AllLevels[2].activeSelf);
		Assert.False(levels.AllLevels[0].activeSelf);
		Assert.True(General.player_vehicles[0].activeSelf);
		Assert.False(General.player_vehicles[1].activeSelf);
		Assert.Equal(levels.level_no[2].starting_point.transform.position, General.player_vehicles[0].transform.position);
		Assert.Equal(7, Panel);
		Assert.Equal(General.objectives[2], General.objText.text);
		Assert.Equal(0, Time.timeScale);
		Assert.Same(Sounds.ObjectiveMenu, Sounds.PanelsSource.clip);
		Assert.True(Sounds.PanelsSource.isPlaying);
		Assert.True(General.GamePlaySteers[2].activeSelf);
		Assert.False(General.GamePlaySteers[0].activeSelf);
		Assert.Same(Find<View>().Camera[0].transform.GetChild(0), FollowCamera.target);
		Assert.Same(General.player_vehicles[0], Find<bl_MiniMap>().Target);
		Assert.True(Level.thingsToActivateInStart[2].activeSelf);
		// The follow camera is still off 0.25 seconds after Ok and on by 0.3, so it switches on
		// only after a short delay.
		Run("click GeneralController.btnEvents Ok", "wait 0.25");
		Assert.False(FollowCamera.enabled);
		Run("wait 0.05");
		Assert.True(FollowCamera.enabled);
	}

	[Fact]
	public void OkStartsPlayAndTheTimerCounts()
	{
		Play(0);
		Assert.Equal(0, Panel);
		Assert.Equal(1, Time.timeScale);
		Assert.Same(Sounds.GamePlay, Sounds.CameraSource.clip);
		Assert.True(Sounds.CameraSource.isPlaying);
		Assert.False(Sounds.CarsAudioSources[1].transform.GetChild(0).GetComponent<AudioSource>().mute);
		Run("wait 2");
		// Precision 3 compares to three decimal places, so the timer must match the 2 seconds
		// waited.
		Assert.Equal(2, Clock.TimeConsumeInLevel, 3);
	}

	[Fact]
	public void InputButtonsReachTheVehicleController()
	{
		Play(2);
		// Each click passes its number to the named input, and the asserts check that the same
		// values arrive on the active vehicle's controller.
		Run("click PlayerController.throttleInput 1", "click PlayerController.steerInput -1", "click PlayerController.HandBrake 1");
		VehicleController vehicle = Body(0).GetComponent<VehicleController>();
		Assert.Equal(1, vehicle.throttleInput);
		Assert.Equal(-1, vehicle.steerInput);
		Assert.Equal(1, vehicle.handbrakeInput);
	}

	[Fact]
	public void DestinationsTurnOnTheNextWithHintsFadesAndObjectChanges()
	{
		Play(2);
		HintModel hints = Find<HintModel>();
		GameObject[] points = Find<LevelView>().level_no[2].destination_point;
		// A new GameObject sits at the origin with no rotation; after LookAt it faces the first
		// destination, and the arrow must hold that same rotation.
		Transform probe = new GameObject("Probe").transform;
		probe.LookAt(points[0].transform);
		Assert.Equal(probe.rotation, Find<DirectionArrow>().transform.rotation);

		// Entering the trigger retires destination 0 and turns on destination 1, and it also plays
		// a sound, starts the fade with isAgain set and queues hint 1.
		Run("enter LevelCompleteTrigger");
		Assert.False(points[0].activeSelf);
		Assert.True(points[1].activeSelf);
		Assert.Same(Sounds.OtherClip1, Sounds.OtherSource1.clip);
		Assert.True(Sounds.OtherSource1.isPlaying);
		Assert.True(Level.FadeInAndOut.gameObject.activeSelf);
		Assert.True(Level.FadeInAndOut.GetBool("isAgain"));
		Assert.Equal(hints.hint1[2], hints.hintText.text);
		Assert.False(hints.HintBox.activeSelf);
		// The hint text is set at once, but the box appears only after 1 second, when the fade has
		// ended; by 4 seconds the box is hidden again.
		Run("wait 1");
		Assert.True(hints.HintBox.activeSelf);
		Assert.False(Level.FadeInAndOut.gameObject.activeSelf);
		Assert.True(Level.FirstDestinationActivation[2].activeSelf);
		Assert.False(Level.FirstDestinationDeactivation[2].activeSelf);
		Run("wait 3");
		Assert.False(hints.HintBox.activeSelf);

		// A second entry moves the same way to destination 2 with hint 2 and the second activation
		// lists.
		Run("enter LevelCompleteTrigger", "wait 1");
		Assert.True(points[2].activeSelf);
		Assert.Equal(hints.hint2[2], hints.hintText.text);
		Assert.True(hints.HintBox.activeSelf);
		Assert.True(Level.SecondDestinationActivation[2].activeSelf);
		Assert.False(Level.SecondDestinationDeactivation[2].activeSelf);
	}

	[Fact]
	public void PassingTheLastDestinationCompletesTheLevel()
	{
		// Saving Level 4 makes level 4 the highest unlocked, so clearing it raises Level to 5
		// below.
		PlayerPrefs.SetInt("Level", 4);
		Play(4);
		// Two trigger entries finish level 4. The throttle click comes after completion, and the
		// asserts show the brakes override it: throttle 0, handbrake 1.
		Run("wait 1.5", "enter LevelCompleteTrigger", "enter LevelCompleteTrigger", "click PlayerController.throttleInput 1");
		VehicleController vehicle = Body(1).GetComponent<VehicleController>();
		Assert.True(Body(1).GetComponent<ApplyBrakes>().enabled);
		Assert.Equal(0, vehicle.throttleInput);
		Assert.Equal(1, vehicle.handbrakeInput);
		Assert.Same(Find<View>().Camera[1].transform.GetChild(4), FollowCamera.target);
		Assert.Equal(6, Panel);
		// Finishing about 1.5 seconds in saves 3 medals and a best time of 1, so the fraction of a
		// second is dropped.
		Assert.Equal(3, PlayerPrefs.GetInt("Star4"));
		Assert.Equal(1, PlayerPrefs.GetInt("Time4"));
		Assert.True(Level.levelCompleteText.gameObject.activeSelf);
		Assert.Equal(Level.CompletedText, Level.levelCompleteText.text);
		// Panel 6 shows at once, and the level-complete panel 2 replaces it after 2 seconds.
		Run("wait 2");
		Assert.Equal(2, Panel);
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Assert.True(Level.LevelEndActivation[4].activeSelf);
		Assert.False(Level.LevelEndDeactivation[4].activeSelf);
		Assert.Same(Sounds.LevelComplete, Sounds.LevelsSource.clip);
		Assert.True(Sounds.LevelsSource.isPlaying);
		Assert.True(General.RateUsDialogue.activeSelf);
	}

	[Fact]
	public void TouchingTheGroundFailsTheLevelAfterTheDelay()
	{
		Play(0);
		// The fade is switched on by hand so the test can see the failure path hide it.
		Level.FadeInAndOut.gameObject.SetActive(true);
		Run("hit LevelFailTrigger Ground");
		Assert.True(Level.levelFailedText.gameObject.activeSelf);
		Assert.Equal(Level.FailedText, Level.levelFailedText.text);
		Assert.Same(Sounds.LevelFailed, Sounds.LevelsSource.clip);
		Assert.True(Sounds.LevelsSource.isPlaying);
		// The failure text and sound come at once, but the failed panel waits for the 2-second
		// delay.
		Assert.Equal(0, Panel);
		Run("wait 2");
		Assert.Equal(3, Panel);
		Assert.False(Level.FadeInAndOut.gameObject.activeSelf);
	}

	[Fact]
	public void TimesUpOffersTheRewardVideoAndStartTimerAgainResumes()
	{
		Play(0);
		// 60.5 seconds runs past level 0's limit, so panel 4 is up when the reward video is asked
		// for.
		string printed = Run("wait 60.5", "click GeneralController.ShowRewardVideo");
		Assert.Equal(4, Panel);
		Assert.True(General.RewardVideoPanel.activeSelf);
		Assert.Contains("UHMobileNative.showRewardedVideo", printed);
		Run("click GeneralController.CloseRewardVideoPanel");
		Assert.False(General.RewardVideoPanel.activeSelf);
		Run("click GeneralController.StartTimerAgain", "wait 1");
		Assert.Equal(0, Panel);
		// One second after StartTimerAgain, 59 seconds are left, so the timer restarts from 60.
		Assert.Equal(59, Clock.timeLeft, 3);
	}

	[Fact]
	public void PauseMenuPausesResumesRestartsGoesHomeAndNext()
	{
		Play(1);
		Run("click GeneralController.btnEvents Pause");
		Assert.Equal(1, Panel);
		Assert.Equal(0, Time.timeScale);
		Assert.Same(Sounds.PauseMenu, Sounds.PanelsSource.clip);
		// Steering in the pause menu saves mode 1 and switches the shown control to match.
		Run("click GeneralController.btnEvents Steering");
		Assert.Equal(1, PlayerPrefs.GetInt("Steer"));
		Assert.True(General.GamePlaySteers[1].activeSelf);
		Run("click GeneralController.btnEvents Resume");
		Assert.Equal(0, Panel);
		Assert.Equal(1, Time.timeScale);
		Run("click GeneralController.btnEvents Restart");
		Assert.Equal(7, Panel);
		// Next from level 1 stores level 2 in the static levelSelected and goes through the
		// Loading scene.
		Run("click GeneralController.btnEvents Next");
		Assert.Equal("Loading", Engine.SceneName);
		Assert.Equal(2, LevelSelection.levelSelected);
		Play(1);
		Run("click GeneralController.btnEvents Pause", "click GeneralController.btnEvents Home");
		Assert.Equal("MainMenu", Engine.SceneName);
		// Going Home from pause restores timeScale 1, which the pause had set to 0.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RateUsDialogButtonsAndLinks()
	{
		Open("GamePlay", 0);
		General.RateUsDialogue.SetActive(true);
		string printed = Run("click GeneralController.btnEvents LikeIt");
		Assert.False(General.RateUsDialogue.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.Contains("UHMobileNative.openRateUsPage", printed);
		// Clearing the prefs removes the RateUs flag, so the RateUs button is checked for setting
		// it from nothing.
		PlayerPrefs.DeleteAll();
		General.RateUsDialogue.SetActive(true);
		printed = Run("click GeneralController.btnEvents RateUs", "click GeneralController.btnEvents Dismiss", "click GeneralController.btnEvents Game1");
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.Contains("UHMobileNative.openRateUsPage", printed);
		Assert.False(General.RateUsDialogue.activeSelf);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game1", printed);
	}

	[Fact]
	public void ChangeCameraAngleStepsToTheNextView()
	{
		Open("GamePlay", 2);
		Run("click CameraController.changeCameraAngle");
		// One click moves the camera target to child 1 and switches to a closer view that does not
		// follow velocity.
		Assert.Same(Find<View>().Camera[0].transform.GetChild(1), FollowCamera.target);
		Assert.False(FollowCamera.smoothFollowSettings.followVelocity);
		Assert.Equal(7, FollowCamera.smoothFollowSettings.distance);
		Assert.Equal(4, FollowCamera.smoothFollowSettings.height);
	}

	[Fact]
	public void GameplayVolumesSaveAndReachSourcesAndTheCar()
	{
		Open("GamePlay", 2);
		// Music volume reaches the camera and panel sources and the engine's idle volume, and
		// sound volume reaches the level and alert sources and the skid volume.
		Run("slide UIModel.musics 0.4", "click SoundController.onMusicVolumeChange", "slide UIModel.sounds 0.8", "click SoundController.onSoundVolumeChange");
		VehicleAudio audio = Body(0).GetComponent<VehicleAudio>();
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.4f, Sounds.CameraSource.volume);
		Assert.Equal(0.4f, Sounds.PanelsSource.volume);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(0.8f, Sounds.LevelsSource.volume);
		Assert.Equal(0.8f, Sounds.OtherSource2.volume);
		Assert.Equal(0.4f, audio.engine.idleVolume);
		Assert.Equal(0.8f, audio.wheels.skidMaxVolume);
	}

	[Fact]
	public void DangerAreaPlaysTheAlertWhileInside()
	{
		Play(0);
		// The alert clip plays only while the vehicle is inside the area and stops when it leaves.
		Run("enter DangerousArea");
		Assert.Same(Sounds.OtherClip2, Sounds.OtherSource2.clip);
		Assert.True(Sounds.OtherSource2.isPlaying);
		Run("exit DangerousArea");
		Assert.False(Sounds.OtherSource2.isPlaying);
	}

	// The rules that the jobs rest on.

	[Fact]
	public void LevelsTwoThreeFiveAndSevenUseVehicleZeroAndTheOthersVehicleOne()
	{
		for (int level = 0; level < Scenes.Levels; level++)
		{
			Open("GamePlay", level);
			// Levels 2, 3, 5 and 7 expect vehicle 0, and every other level expects vehicle 1; only
			// the expected vehicle is active.
			int expected = new[] { 2, 3, 5, 7 }.Contains(level) ? 0 : 1;
			Assert.Equal(expected, General.selected_vehicle);
			Assert.True(General.player_vehicles[expected].activeSelf);
			Assert.False(General.player_vehicles[1 - expected].activeSelf);
		}
	}

	[Fact]
	public void MedalsAreKeptOnlyWhenEqualOrBetter()
	{
		PlayerPrefs.SetInt("Star0", 2);
		Play(0);
		// At 45 seconds fewer medals are earned than the saved 2 (the timer test gives 1 by 41
		// seconds), so the saved 2 is kept. Finishing at once then earns 3, which replaces it.
		Run("wait 45", "enter LevelCompleteTrigger");
		Assert.Equal(2, PlayerPrefs.GetInt("Star0"));
		Play(0);
		Run("enter LevelCompleteTrigger");
		Assert.Equal(3, PlayerPrefs.GetInt("Star0"));
	}

	[Fact]
	public void BestTimeOfZeroMeansNoneAndOnlyALowerOrEqualTimeReplacesIt()
	{
		Play(0);
		// A saved best of 0 counts as no record, so 5.5 seconds stores 5. A slower 8.5 leaves 5,
		// and a faster 3.5 stores 3.
		Run("wait 5.5", "enter LevelCompleteTrigger");
		Assert.Equal(5, PlayerPrefs.GetInt("Time0"));
		Play(0);
		Run("wait 8.5", "enter LevelCompleteTrigger");
		Assert.Equal(5, PlayerPrefs.GetInt("Time0"));
		Play(0);
		Run("wait 3.5", "enter LevelCompleteTrigger");
		Assert.Equal(3, PlayerPrefs.GetInt("Time0"));
	}

	[Fact]
	public void OnlyClearingTheHighestUnlockedLevelUnlocksTheNextAndTheLastShowsPanelFive()
	{
		// Level 0 is not the highest unlocked, so clearing it leaves Level at 3. Clearing level 9
		// shows panel 5 and raises Level no further.
		PlayerPrefs.SetInt("Level", 3);
		Play(0);
		Run("enter LevelCompleteTrigger", "wait 2");
		Assert.Equal(2, Panel);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		PlayerPrefs.SetInt("Level", 9);
		Play(9);
		Run("enter LevelCompleteTrigger", "wait 2");
		Assert.Equal(5, Panel);
		Assert.Equal(9, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void FailingAfterCompletionShowsNoFailurePanelAndCompletingAfterFailingCountsNothing()
	{
		Play(0);
		// Completion decides the round: a later hit on the ground still ends on panel 2. A failure
		// first leaves panel 3, and the completion after it saves no medals.
		Run("enter LevelCompleteTrigger", "hit LevelFailTrigger Ground", "wait 2");
		Assert.Equal(2, Panel);
		Play(3);
		Run("hit LevelFailTrigger Ground", "enter LevelCompleteTrigger", "wait 2");
		Assert.Equal(3, Panel);
		Assert.Equal(0, PlayerPrefs.GetInt("Star3"));
	}

	[Fact]
	public void CameraViewWrapsByTheNumberOfViews()
	{
		Open("GamePlay", 2);
		// Five clicks bring the camera back to child 0 with its first settings. Since one click
		// moves it to child 1, the cycle has five views.
		Run(Enumerable.Repeat("click CameraController.changeCameraAngle", 5).ToArray());
		Assert.Same(Find<View>().Camera[0].transform.GetChild(0), FollowCamera.target);
		Assert.True(FollowCamera.smoothFollowSettings.followVelocity);
		Assert.Equal(42, FollowCamera.smoothFollowSettings.distance);
	}

	[Fact]
	public void WheelAndTiltModesOverwriteTheButtonSteer()
	{
		PlayerPrefs.SetInt("Steer", 1);
		Play(0);
		VehicleController vehicle = Body(1).GetComponent<VehicleController>();
		// In wheel mode a drag of 100 sets steer to 0.5, and the button press after it does not
		// replace that value.
		Run("drag 100", "click PlayerController.steerInput -1");
		Assert.Equal(0.5f, vehicle.steerInput);
		// In tilt mode the 0.7 reading becomes the steer value, again ahead of the button.
		Run("click GeneralController.btnEvents Tilt", "tilt 0.7", "click PlayerController.steerInput -1");
		Assert.Equal(0.7f, vehicle.steerInput);
	}

	[Fact]
	public void TimerGivesMedalsByThirdsCallsTimesUpOnceAndStandsStillWhileFrozen()
	{
		Play(0);
		// At 19 seconds the level is worth 3 medals, at 21 it is worth 2 and at 41 it is worth 1.
		// While paused, 10 seconds of waiting add nothing, because timeScale is 0.
		Run("wait 19");
		Assert.Equal(3, Clock.currentMedals);
		Run("click GeneralController.btnEvents Pause", "wait 10");
		Assert.Equal(19, Clock.TimeConsumeInLevel, 3);
		Run("click GeneralController.btnEvents Resume", "wait 2");
		Assert.Equal(2, Clock.currentMedals);
		Run("wait 20");
		Assert.Equal(1, Clock.currentMedals);
		string printed = Run("wait 30");
		// Past the limit, TimesUp is printed exactly once, not on every frame, and panel 4 shows.
		Assert.Single(Regex.Matches(printed, "TimesUp"));
		Assert.Equal(4, Panel);
	}

	[Fact]
	public void WheelClampsAtItsMaximumAndReturnsToCentre()
	{
		PlayerPrefs.SetInt("Steer", 1);
		Play(0);
		SteeringWheel wheel = Find<SteeringWheel>();
		// 500 clamps at 1. The -300 drag then lands at -0.5, which fits a scale of 100 per 0.5
		// applied from the clamped position, not from 500.
		Run("drag 500");
		Assert.Equal(1, wheel.GetClampedValue());
		Run("drag -300");
		Assert.Equal(-0.5f, wheel.GetClampedValue());
		Run("release");
		Assert.Equal(0, wheel.GetClampedValue());
		// Releasing the wheel centres it, and the vehicle's steer input returns to 0 as well.
		Assert.Equal(0, Body(1).GetComponent<VehicleController>().steerInput);
	}
}
