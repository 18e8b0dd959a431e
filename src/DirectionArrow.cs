using UnityEngine;

public class DirectionArrow : GameElements
{

	
	/// <summary>
	/// Always targets the first destination point of the selected level, read once at Start.
	/// </summary>
	private Transform Destination;

	// Use this for initialization
	void Start ()
	{
		Destination = game.view.level.level_no[game.model.general.selected_level].destination_point[0].transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.LookAt(Destination);
	}
}
