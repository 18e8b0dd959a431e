/*
 * Feeds player input into the selected vehicle's controller. UI buttons call the throttle, steer
 * and handbrake setters, while Update overwrites steering every frame from the on-screen wheel or
 * the accelerometer, depending on the stored Steer mode.
 */
using UnityEngine;
using EVP;
public class PlayerController : GameElements {
   
    private VehicleController vc;
    private bool forward;

    void Start() {

        if (game.model.general.selected_vehicle == 0) {
            // Vehicle 0 keeps its controller on its first child; other vehicles keep it on the
            // root.
            vc = game.model.general.player_vehicles[game.model.general.selected_vehicle].transform.GetChild(0).GetComponent<VehicleController>();
        } else {
            vc = game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<VehicleController>();
        }
    }

    public void throttleInput(int val) {
        vc.throttleInput = val;
    }
    public void steerInput(int val) {
        vc.steerInput = val;
    }

    public void HandBrake(int val) {
        vc.handbrakeInput = val;
    }

    void Update() {
        // In mode 0, steering comes only from steerInput button calls.
        if (PlayerPrefs.GetInt("Steer")==1) {
            vc.steerInput = game.model.general.GamePlaySteers[1].GetComponent<SteeringWheel>().GetClampedValue();
        } else if (PlayerPrefs.GetInt("Steer")==2) {
            vc.steerInput = Input.acceleration.x;
        }
    }
}
