/*
 * Enables the selected level's object, places the chosen vehicle at that level's start point, and
 * steps through the level's destination points. ActivateNextDestinationPoint is the entry point
 * from outside: it advances currentDestination and either hands over to
 * GeneralController.LevelComplete after the last point or shows the next point. Unless the level
 * is simple, reaching points 1 and 2 triggers staged changes: an optional fade, a hint box, and
 * switching per-level objects on or off. Each of these can be delayed through Invoke by a time
 * taken from the level model. Per-level arrays are indexed by selected_level and may hold null
 * entries.
 */
using UnityEngine;

public class LevelController : GameElements {
    
   
    public int currentDestination;
    bool isControlSwitch;
    private void OnEnable() {
      
    }
    void Start() {
        // Runs in Start, after GeneralController's OnEnable has set selected_level and
        // selected_vehicle.
        ActivateTheSelectedLevel();
        SetTheActiveLevelStartingPosition();
        // This class never switches on point 0; ActivateNextDestinationPoint handles index 1 and
        // later.
        currentDestination = 0;
    }

     
    void Update() {
        
    }

    public void ActivateTheSelectedLevel() {
        for (int i = 0; i < game.view.level.AllLevels.Length; i++) {
            if (i == game.model.general.selected_level) {
                game.view.level.AllLevels[i].SetActive(true);
            } else {
                game.view.level.AllLevels[i].SetActive(false);
            }
        }
    }

    public void SetTheActiveLevelStartingPosition() {
        
        // Copies both position and rotation, so the vehicle starts with the start point's exact
        // pose.
        game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<Transform>().position = game.view.level.level_no[game.model.general.selected_level].starting_point.GetComponent<Transform>().position;
        game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<Transform>().rotation = game.view.level.level_no[game.model.general.selected_level].starting_point.GetComponent<Transform>().rotation;
    }

    public void ActivateNextDestinationPoint() {
        currentDestination++;
        // With three points, successive calls move currentDestination to 1, 2 and then 3; the
        // third call completes the level instead of showing a point.
        if (currentDestination >= game.view.level.level_no[game.model.general.selected_level].destination_point.Length) {
            game.controller.general.LevelComplete();
        } else {
            // Points reached earlier are not deactivated here.
            game.view.level.level_no[game.model.general.selected_level].destination_point[currentDestination].SetActive(true);

            // Only points 1 and 2 have staged changes; later points simply appear.
            if (!game.model.level.isSimple) {
                if (currentDestination == 1) {
                    FirstDestination();
                } else if (currentDestination ==2) {
                    SecondDestination();
                }
            }
           
        }
       
    }

    void FirstDestination() {
        if (game.model.level.isFadeOutEffect) {
            game.model.level.FadeInAndOut.gameObject.SetActive(true);
            game.model.level.FadeInAndOut.enabled = true;
            // isAgain is set here; FadeInOutFalse and PerformChangesBackStage1 clear it again.
            game.model.level.FadeInAndOut.SetBool("isAgain", true);
        }
        PerformChangesBackStage();
    }

    void SecondDestination() {
        if (game.model.level.isFadeOutEffect) {
            game.model.level.FadeInAndOut.gameObject.SetActive(true);
            game.model.level.FadeInAndOut.enabled = true;
            game.model.level.FadeInAndOut.SetBool("isAgain", true);
        }
        PerformChangesBackStage1();
    }
    void PerformChangesBackStage() {
        if (game.model.level.isDisplayBox ) {
            // The hint text is set at once, even when the box appears only after a delay.
            game.model.hints.hintText.text = game.model.hints.hint1[game.model.general.selected_level];
            if (game.model.level.isBoxDelay) {
                Invoke("DisplayBox", game.model.level.HintBoxDelayTime);
            } else {
                DisplayBox();
            }
           
        }
           
            if (game.model.level.isFadeOutEffect) {
            // The fade overlay is hidden after FadeInOutTime seconds.
            Invoke("FadeInOutFalse", game.model.level.FadeInOutTime);
        }
        if (game.model.level.isActivationDeactivationDelay) {
            Invoke("ActivationDeactivation", game.model.level.ActivationDeactivationDelayTime);
        } else {
            ActivationDeactivation();
        }
    }

    void PerformChangesBackStage1() {
        if (game.model.level.isDisplayBox) {
            game.model.hints.hintText.text = game.model.hints.hint2[game.model.general.selected_level];
            if (game.model.level.isBoxDelay) {
                Invoke("DisplayBox", game.model.level.HintBoxDelayTime);
            } else {
                DisplayBox();
            }
            
        }
        
        if (game.model.level.isFadeOutEffect) {
            Invoke("FadeInOutFalse", game.model.level.FadeInOutTime);
            // Here isAgain is cleared at once, while the overlay stays until FadeInOutFalse runs.
            game.model.level.FadeInAndOut.SetBool("isAgain", false);
        }
        if (game.model.level.isActivationDeactivationDelay) {
            Invoke("ActivationDeactivation1", game.model.level.ActivationDeactivationDelayTime);
        } else {
            ActivationDeactivation1();
        }
    }

    void ActivationDeactivation() {
         // Needs both the flag and a non-null entry for the level; a null entry means there is
         // nothing to change for that level.
         if (game.model.level.is1stDestinationActivation && game.model.level.FirstDestinationActivation[game.model.general.selected_level] != null) {
                game.model.level.FirstDestinationActivation[game.model.general.selected_level].SetActive(true);
            }
        
            if (game.model.level.is1stDestinationDeactivation && game.model.level.FirstDestinationDeactivation[game.model.general.selected_level] != null) {
                game.model.level.FirstDestinationDeactivation[game.model.general.selected_level].SetActive(false);
            }
        }
    

    void ActivationDeactivation1() {
       
            if (game.model.level.is2ndDestinationActivation && game.model.level.SecondDestinationActivation[game.model.general.selected_level] != null) {
                game.model.level.SecondDestinationActivation[game.model.general.selected_level].SetActive(true);
            }
     
            if (game.model.level.is2ndDestinationDeactivation && game.model.level.SecondDestinationDeactivation[game.model.general.selected_level] != null) {
                game.model.level.SecondDestinationDeactivation[game.model.general.selected_level].SetActive(false);
            }
       
    }

    void FadeInOutFalse() {
        game.model.level.FadeInAndOut.gameObject.SetActive(false);
        game.model.level.FadeInAndOut.SetBool("isAgain", false);
    }

    void DisplayBox() {

        game.model.hints.HintBox.SetActive(true);
        // The box stays up for HintBoxDisplayTime seconds. A box shown again while an earlier hide
        // is still pending is hidden by that earlier timer.
        Invoke("WaitForHintShow",game.model.level.HintBoxDisplayTime);
    }

    void WaitForHintShow() {
        game.model.hints.HintBox.SetActive(false);
    }

    /// <summary>
    /// Called by GeneralController after completion, either directly or after a delay.
    /// </summary>
    public void ActivateObjectsAfterLevelComplete() {
        if (game.model.level.isLevelEndActivation && game.model.level.LevelEndActivation[game.model.general.selected_level]!=null) {
            game.model.level.LevelEndActivation[game.model.general.selected_level].SetActive(true);
        }
    }

    public void DeactivateObjectsAfterLevelComplete() {
        if (game.model.level.isLevelEndDeactivation && game.model.level.LevelEndDeactivation[game.model.general.selected_level] != null) {
            game.model.level.LevelEndDeactivation[game.model.general.selected_level].SetActive(false);
        }
    }
}
