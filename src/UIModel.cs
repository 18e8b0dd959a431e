/*
 * Holds the music and sound sliders that SoundController reads and sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIModel : GameElements
{
	public Slider musics,sounds;
}
