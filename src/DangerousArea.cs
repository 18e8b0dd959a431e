/*
 * Starts the second extra sound when a Player-tagged collider enters this trigger and stops it on
 * exit.
 */
using UnityEngine;

public class DangerousArea : GameElements {

	private void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player")
		{
			game.controller.sound.OtherSource2();
		}
	}
	private void OnTriggerExit(Collider other)
	{
		if(other.tag=="Player")
		{
			game.controller.sound.OtherSource2Stop();
		}
	}
}
