using UnityEngine;

/// <summary>
/// Each level's root object with its starting point and destination points.
/// </summary>
public class LevelView : GameElements
{
	[Header("Root Object of Each Level")]
	public GameObject[] AllLevels;

	[Header("Starting and Destination Points of Each Level")]
	public LevelPoints[] level_no;

	[System.Serializable]
	public class LevelPoints
	{
		public GameObject starting_point;
		public GameObject[] destination_point;
	}
}
