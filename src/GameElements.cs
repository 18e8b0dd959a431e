/*
 * Base component that gives subclasses a scene lookup of the Game object.
 */
using UnityEngine;

public class GameElements : MonoBehaviour
{

	public Game game
 	{
		get
		{
			// Each access searches the scene again, because nothing caches the result.
			return FindObjectOfType<Game>();
		}
	}
}
