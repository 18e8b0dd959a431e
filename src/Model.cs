using UnityEngine;

/// <summary>
/// Holds the model parts that the controllers read.
/// </summary>
public class Model : GameElements
{
	public GeneralModel general;
	public UIModel ui;
	public LevelModel level;
	public SoundModel sounds;
	public HintModel hints;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
