/*
 * Holds the inspector-assigned audio sources, clips and per-vehicle audio parents that
 * SoundController plays, stops, mutes and sets volumes on.
 */
using UnityEngine;

public class SoundModel : GameElements
{
	[Header("All Audio Sources")]
	public AudioSource CameraSource,PanelsSource,LevelsSource,ButtonSource,OtherSource1,OtherSource2;

	[Header("All Audio Clips")]
	public AudioClip GamePlay,PauseMenu,LevelComplete,LevelFailed,ButtonClick,ObjectiveMenu,OtherClip1,OtherClip2;

	public GameObject[] CarsAudioSources;
}
