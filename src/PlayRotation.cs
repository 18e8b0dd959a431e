using UnityEngine;

/// <summary>
/// Holds three transforms for the play button's animation.
/// </summary>
public class PlayRotation : MonoBehaviour {

	public Transform outer,middle,inner;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
