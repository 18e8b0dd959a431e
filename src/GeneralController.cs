/*
 * Runs the gameplay scene's flow: it reads the chosen level, picks and enables the matching
 * vehicle, shows one UI panel at a time, and handles button clicks, level completion, time-out and
 * failure. Progress is stored in PlayerPrefs under keys such as "Star" plus level, "Time" plus
 * level, "Level", "Steer" and "RateUs". On completion it brakes the vehicle, moves the camera four
 * views on, and records medals and best time. It then ends the level at once or after a delay,
 * through Invoke calls made by method name. The isGameOver and isLevelComplete flags guard
 * completion and failure against each other, so whichever happens first decides which panel
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GeneralController : GameElements {

    private void Awake() {
        // Runs in Awake, so the banner is hidden before OnEnable and Start run.
        UHMobileNative.instance.hideBanner();
    }

    /// <summary>
    /// Path back into play after time runs out: the timer resumes, the reward panel closes and
    /// panel 0 returns, the same panel that Ok and Resume show while time runs.
    /// </summary>
    public void StartTimerAgain() {
        game.model.general.timer.AgainTimer();
        CloseRewardVideoPanel();
        activatingPanels(0);
    }

    public void ShowRewardVideo() {
        UHMobileNative.instance.showRewardedVideo();
    }

    private void OnEnable() {
        // For objects active at scene load, OnEnable runs before every Start, so selected_level
        // and selected_vehicle are set before Start methods here and elsewhere read them.
        game.model.general.selected_level = LevelSelection.levelSelected;
        SetSelectedVehicle();
        ActivateVehicle(game.model.general.selected_vehicle);
        SteerControlsSet(PlayerPrefs.GetInt("Steer"));
    }
    void SetSelectedVehicle() {
        // Levels 2, 3, 5 and 7 use vehicle 0; every other level number uses vehicle 1.
        if (game.model.general.selected_level == 2 || game.model.general.selected_level == 3 || game.model.general.selected_level == 5 || game.model.general.selected_level == 7) {
            game.model.general.selected_vehicle = 0;
        } else {
            game.model.general.selected_vehicle = 1;
        }
    }

    void Start() {

        // The scene opens on panel 7 with time frozen; time resumes only when a button such as Ok
        // or Resume sets timeScale back to 1.
        activatingPanels(7);

        Time.timeScale = 0;

        // objectives is indexed by level number, so it needs an entry for every level.
        game.model.general.objText.text = game.model.general.objectives[game.model.general.selected_level];

        PlayerPrefs.SetInt("FirstCycle", 1);
        game.controller.sound.ObjectiveMenu();
        // Entries may be null for levels that have nothing to switch on at start.
        if (game.model.level.thingsToActivateInStart[game.model.general.selected_level] != null) {
            game.model.level.thingsToActivateInStart[game.model.general.selected_level].SetActive(true);
        }
    }

    void Update() {

    }

    void ActivateRewardVideoPanel() {
        game.model.general.RewardVideoPanel.SetActive(true);
    }

    public void CloseRewardVideoPanel() {
        game.model.general.RewardVideoPanel.SetActive(false);
    }

    void SetMedals(int lvl_no, int current_medal) {
        // A missing key reads as 0. Because the test is >=, an equal count rewrites the same
        // value, and a lower count never replaces a higher stored one.
        if (current_medal >= PlayerPrefs.GetInt("Star" + lvl_no)) {
            PlayerPrefs.SetInt("Star" + lvl_no, current_medal);
        }
    }
    void SetBestTime(int lvl_no, int currentTime) {
        // A stored 0 means no time is recorded yet; after that only an equal or shorter time is
        // kept. Example: stored 95 with new 88 gives 88, and new 102 leaves 95.
        if (PlayerPrefs.GetInt("Time" + lvl_no) == 0) {
            PlayerPrefs.SetInt("Time" + lvl_no, currentTime);
        } else if (currentTime <= PlayerPrefs.GetInt("Time" + lvl_no)) {
            PlayerPrefs.SetInt("Time" + lvl_no, currentTime);
        }
    }

    public void btnEvents(string name) {
        if (name == "Pause") {
            Time.timeScale = 0;
            activatingPanels(1);

            game.controller.sound.PauseMenu();
        } else if (name == "Ok") {
            activatingPanels(0);
            Time.timeScale = 1;
            game.controller.sound.GamePlay();
        } else if (name == "Resume") {
            Time.timeScale = 1;
            activatingPanels(0);
            game.controller.sound.GamePlay();
        } else if (name == "Next") {
            // Next raises the static levelSelected and goes through the Loading scene; OnEnable in
            // the next gameplay scene reads the new value.
            LevelSelection.levelSelected++;
            SceneManager.LoadScene("Loading");
           
        } else if (name == "Restart") {
            // timeScale is static and survives scene loads, so it is reset to 1 here because a
            // pause or panel may have left it at 0.
            Time.timeScale = 1;
            SceneManager.LoadScene("GamePlay");
            
        } else if (name == "Home") {
            Time.timeScale = 1;
            SceneManager.LoadScene("MainMenu");
            
        } else if (name == "RateUs") {
            
            UHMobileNative.instance.openRateUsPage();
            PlayerPrefs.SetInt("RateUs", 1);
        } else if (name == "Game1") {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game1");
        } else if (name == "Game2") {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game2");
        } else if (name == "Game3") {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game3");
        } else if (name == "Dismiss") {
            game.model.general.RateUsDialogue.SetActive(false);

        } else if (name == "LikeIt") {
            PlayerPrefs.SetInt("RateUs", 1);
            game.model.general.RateUsDialogue.SetActive(false);
            UHMobileNative.instance.openRateUsPage();
            
        }else if (name == "Tilt") {
            SteerControlsSet(2);
        } else if (name == "Steering") {
            SteerControlsSet(1);
        }  else if (name == "Buttons") {
            SteerControlsSet(0);
        }
    }

    public void activatingPanels(int val) {
        // Only the panel at index val is shown; an index outside the array hides every panel.
        for (int i = 0; i < game.model.general.panels.Length; i++) {
            if (i == val) {
                game.model.general.panels[i].SetActive(true);
            } else {
                game.model.general.panels[i].SetActive(false);
            }
        }
    }

    public void LevelComplete() {
        // Skipped once GameOver has run, so a failed level cannot also complete.
        if (!game.model.general.isGameOver) {
            // Vehicle 1 holds its brake component on the root and vehicle 0 on its first child,
            // matching where PlayerController looks for the vehicle controller.
            if (game.model.general.selected_vehicle == 1) {
                game.model.general.player_vehicles[1].GetComponent<ApplyBrakes>().enabled = true;
            } else {
                game.model.general.player_vehicles[0].transform.GetChild(0).GetComponent<ApplyBrakes>().enabled = true;
            }
            // Four calls move camera_no four steps along the cycle; with five anchor children,
            // view 0 ends on view 4.
            game.controller.camera.changeCameraAngle();
            game.controller.camera.changeCameraAngle();
            game.controller.camera.changeCameraAngle();
            game.controller.camera.changeCameraAngle();
            activatingPanels(6);
            SetMedals(game.model.general.selected_level, game.model.general.timer.currentMedals);
            // Time is floored to whole seconds before the comparison, so 61.9 is stored as 61.
            SetBestTime(game.model.general.selected_level, Mathf.FloorToInt(game.model.general.timer.TimeConsumeInLevel));
            game.model.general.timer.isComplete = false;

            if (game.model.level.isLevelEndTime) {
                // With isLevelEndTime, panel 6 stays visible for EndTime seconds before
                // CompletelyLevelEnd shows the result panel.
                Invoke("CompletelyLevelEnd", game.model.level.EndTime);
            } else {
                CompletelyLevelEnd();
            }

            if (game.model.level.isActivationDeactivationDelay) {
                Invoke("ActivateDeactiveObjectsAtLevelComplete", game.model.level.ActivationDeactivationDelayTime);
            } else {
                ActivateDeactiveObjectsAtLevelComplete();
            }
            if (game.model.level.isLevelCompleteExtraText) {
                game.model.level.levelCompleteText.text = game.model.level.CompletedText;
                game.model.level.levelCompleteText.gameObject.SetActive(true);
            } else {
                game.model.level.levelCompleteText.gameObject.SetActive(false);
            }

            // Set last; GameOver reads this flag to skip the failure panel.
            game.model.general.isLevelComplete = true;
        }

    }

    void ActivateDeactiveObjectsAtLevelComplete() {
        game.controller.level.ActivateObjectsAfterLevelComplete();
        game.controller.level.DeactivateObjectsAfterLevelComplete();
    }
    void CompletelyLevelEnd() {
        LikeItDialogue();
        if (game.model.general.selected_level == 9) {
            // Level 9 shows panel 5 instead of panel 2 and leaves the unlocked level counter
            // alone.
            activatingPanels(5);
        } else {
            // The next level unlocks only when the highest unlocked level is beaten. Example: with
            // Level at 3, finishing level 3 stores 4, while finishing level 1 keeps 3.
            if (PlayerPrefs.GetInt("Level") == game.model.general.selected_level) {
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            }
            activatingPanels(2);
        }

        game.controller.sound.LevelComplete();
    }

    public void TimesUp() {
        Debug.Log("TimesUp");
        activatingPanels(4);
        // Panel 4 and the reward video panel appear together; the reward path returns through
        // StartTimerAgain.
        ActivateRewardVideoPanel();

    }

    public void GameOver() {
        // Set first so that a later LevelComplete call is ignored.
        game.model.general.isGameOver = true;
        if (game.model.level.isLevelFailedExtraText) {
            game.model.level.levelFailedText.text = game.model.level.FailedText;
            game.model.level.levelFailedText.gameObject.SetActive(true);
        } else {
            game.model.level.levelFailedText.gameObject.SetActive(false);
        }
        // When the level is already complete, the failure text and sound still run, but panel 3 is
        // not shown.
        if (!game.model.general.isLevelComplete) {
            if (game.model.level.isGameOverDelay) {
                Invoke("GameOverDelay", game.model.level.GameOverDelay);
            } else {
                GameOverDelay();
            }

        }
        game.controller.sound.LevelFail();
    }

    public void GameOverDelay() {

        activatingPanels(3);

        // Hides the fade overlay that LevelController may have left switched on.
        game.model.level.FadeInAndOut.gameObject.SetActive(false);

    }
    public void ActivateVehicle(int val) {
        game.model.general.steerSaved = PlayerPrefs.GetInt("Steer");
        for (int i = 0; i < game.model.general.player_vehicles.Length; i++) {
            if (i == val) {
                game.model.general.player_vehicles[i].SetActive(true);
            } else {
                game.model.general.player_vehicles[i].SetActive(false);
            }
        }
    }

    public void SteerControlsSet(int val) {
        // The choice is saved and then read back, so the highlighted button and the active in-game
        // control always match the stored value. Index i pairs steeringControls, pressedSprites
        // and GamePlaySteers, so the three arrays must line up.
        PlayerPrefs.SetInt("Steer", val);
        for (int i = 0; i < game.model.general.steeringControls.Length; i++) {
            if (i == PlayerPrefs.GetInt("Steer")) {
                game.model.general.steeringControls[i].GetComponent<Image>().sprite = game.model.general.pressedSprites[i];
                game.model.general.GamePlaySteers[i].SetActive(true);
            } else {
                // Buttons that are not selected show the disabled sprite from their own sprite
                // state.
                game.model.general.steeringControls[i].GetComponent<Image>().sprite = game.model.general.steeringControls[i].GetComponent<Button>().spriteState.disabledSprite;
                game.model.general.GamePlaySteers[i].SetActive(false);
            }
        }
    }

    public void LikeItDialogue() {
        // Levels 4 and 7 offer the rating dialog until the RateUs or LikeIt button stores RateUs
        // as 1; every other level hides it.
        if (game.model.general.selected_level == 4) {
            if (PlayerPrefs.GetInt("RateUs") == 0) {
                game.model.general.RateUsDialogue.SetActive(true);
            }
        } else if (game.model.general.selected_level == 7) {
            if (PlayerPrefs.GetInt("RateUs") == 0) {
                game.model.general.RateUsDialogue.SetActive(true);
            }
        } else {
            game.model.general.RateUsDialogue.SetActive(false);
        }
    }


}
