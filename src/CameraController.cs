/*
 * Drives the main camera's follow component so that it tracks the selected player vehicle. On
 * start it aims at the first child of that vehicle's camera-anchor object, points the minimap at
 * the vehicle, and switches the follow component off for 0.3 seconds before turning it back on.
 * The parameterless changeCameraAngle steps through the anchor's children using a counter kept in
 * the general model. For each view it applies a distance and height preset that depends on the
 * view index and on whether vehicle 0 or another vehicle is selected. Both overloads read
 * selected_vehicle, so it must be set before they run.
 */
using UnityEngine;

public class CameraController : GameElements {
    private void Start() {
        // The argument is not read, so this call always selects the first anchor child with the
        // far default preset.
        changeCameraAngle(0);
        setMinimapTarget();
        Camera.main.GetComponent<EVP.VehicleCameraController>().enabled = false;
        // Invoke finds the method by its name string, so renaming ActivateCameraController makes
        // this call fail without a compile error.
        Invoke("ActivateCameraController", 0.3f);
    }

    void ActivateCameraController() {
        Camera.main.GetComponent<EVP.VehicleCameraController>().enabled = true;
    }

    public void setMinimapTarget() {
        // Indexes player_vehicles with selected_vehicle, so that index must be valid for the
        // array.
        game.model.general.minimap.Target = game.model.general.player_vehicles[game.model.general.selected_vehicle];
    }

    /// <summary>
    /// val is not used; the result depends only on selected_vehicle.
    /// </summary>
    public void changeCameraAngle( int val) {
        Camera.main.GetComponent<EVP.VehicleCameraController>().target = game.view.Camera[game.model.general.selected_vehicle].transform.GetChild(0);
        Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = true;
        // Vehicle 0 gets a farther and higher view (distance 42, height 13) than any other vehicle
        // index (17 and 9).
        if (game.model.general.selected_vehicle == 0) {
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 42;
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 13;
        } else {
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 17;
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 9;
        }
    }

    public void changeCameraAngle() {
            // camera_no only increases; the modulo below wraps it onto the anchor's child count.
            // With 5 children, counter values 5 through 9 map to views 0 through 4 again.
            game.model.general.camera_no++;
        int n = game.model.general.camera_no % game.view.Camera[game.model.general.selected_vehicle].transform.childCount;
        Debug.Log(n);
        // Presets exist only for n from 0 to 4. If an anchor has more children, higher views keep
        // the last distance, height and followVelocity and only the target changes.
        if (n == 0) {
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = true;
            if (game.model.general.selected_vehicle == 0) {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 42;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 13;
            } else {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 17;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 9;
            }
        } else if (n == 1) {
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
            if (game.model.general.selected_vehicle == 0) {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 7;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 4;
            } else {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 4;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 3;
            }
        } else if (n == 2) {
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
            if (game.model.general.selected_vehicle == 0) {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 35;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 12;
            } else {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 14;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 8;
            }
        } else if (n == 3) {
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
            if (game.model.general.selected_vehicle == 0) {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 35;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 12;
            } else {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 14;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 8;
            }
        } else if (n == 4) {
            Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity = false;
            if (game.model.general.selected_vehicle == 0) {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 20;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 7;
            } else {
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.distance = 17;
                Camera.main.GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.height = 8;
            }
        }
        // The target is assigned after the settings and is child n of the selected vehicle's
        // anchor.
        Camera.main.GetComponent<EVP.VehicleCameraController>().target = game.view.Camera[game.model.general.selected_vehicle].transform.GetChild(n);
    }
}
