using UnityEngine;

/// <summary>
/// Holds references to the sub-controllers that other scripts reach through game.controller.
/// </summary>
public class Controller : GameElements {
    public GeneralController general;
    public LevelController level;
    public SoundController sound;
    public CameraController camera;

    void Start() {
        
    }

    // Update is called once per frame
    void Update() {

    }
}
