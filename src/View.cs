using UnityEngine;

/// <summary>
/// Holds the view parts that the controllers reach through game.view.
/// </summary>
public class View : GameElements
{
	public LevelView level;

	/// <summary>
	/// One entry per vehicle, indexed like player_vehicles; its children are that vehicle's camera
	/// views, in the order of CameraController's branches.
	/// </summary>
	[Header("Camera Views of All Vehicles")]
	public GameObject[] Camera;
}
