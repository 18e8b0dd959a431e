/*
 * Holds shared gameplay state and the inspector references that other components read through
 * game.model.general. It includes UI panels, steering and vehicle objects, objective texts, the
 * selected level, vehicle, camera and steer indices, and the game-over and level-complete flags.
 */
using UnityEngine;
using UnityEngine.UI;


public class GeneralModel : GameElements
{
	[Header("Drag Objective Screen Text here")]
	public Text objText;

	[Header("All UI Panels, Pause,Level Complete etc")]
	public GameObject[] panels;

	[Header("Drag the RateUs Dialogue Panel here")]
	public GameObject RateUsDialogue;

	[Header("Objectives of All levels")]
	public string[] objectives;

	[Header("Steering Controls that are on Pause Menu")]
	public GameObject[] steeringControls;

	[Header("Drag all the Player Vehicles")]
	public GameObject[] player_vehicles;

	[Header("Pressed Sprites of Pause Menu Steer Images")]
	public Sprite[] pressedSprites;

	[Header("Timer Script Reference")]
	public Timer timer;

	[Header("Drag GamePlay all Steerings here.")]
	public GameObject[] GamePlaySteers;

	
	//Global Variables
	[Header("Shows Which Camera Active")]
	public int camera_no;

	[Header("Shows Which Vehicle is Selected.")]
	public int selected_vehicle;

	[Header("Shows Which Level is Selected.")]
	public int selected_level;

	[Header("Shows Which Steer is Selected By User.")]
	public int steerSaved;

	[Header("Game Over Check.")]
	public bool isGameOver;

	[Header("Level Complete Check.")]
	public bool isLevelComplete;

	public bl_MiniMap minimap;

	public GameObject RewardVideoPanel;
}
