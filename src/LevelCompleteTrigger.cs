/*
 * When the player enters, moves on to the next destination, hides this trigger and plays the first
 * extra sound.
 */
using UnityEngine;

public class LevelCompleteTrigger : GameElements {
	void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player")
		{
			game.controller.level.ActivateNextDestinationPoint();
			gameObject.SetActive(false);
			game.controller.sound.OtherSource1();
		}
	}
}
