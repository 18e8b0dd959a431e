/*
 * Calls GameOver once this object collides with Ground, then disables the object.
 */
using UnityEngine;

public class LevelFailTrigger : GameElements
{

	private void OnCollisionEnter (Collision other)
	{
		if(other.gameObject.tag=="Ground")
		{
			game.controller.general.GameOver();
			gameObject.SetActive(false);
		}	
	}
}
