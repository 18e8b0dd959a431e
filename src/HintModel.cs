/*
 * Holds a hint box and its text, plus hint string arrays tied to the first and second
 * destinations.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintModel : GameElements
{
	[Header("Hint Box to Display Hints")]
	public GameObject HintBox;

	[Header("Text to Show the Hints")]
	public Text hintText;

	[Header("Hint to Display After First Destination")]
	public string[] hint1;

	[Header("Hint to Display After Second Destination")]
	public string[] hint2;

}
