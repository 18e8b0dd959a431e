/*
 * Switches gameplay audio between states. Each state method plays one clip on its source and stops
 * or mutes the others. Every state except GamePlay also mutes the selected vehicle's audio
 * children. Volumes come from PlayerPrefs, or 0.5 if none was saved, and go to the sources, the UI
 * sliders and the vehicle's EVP.VehicleAudio; the slider handlers save a value first and then
 * reapply it. All access runs through game.model.sounds, ui and general, so these must be assigned
 * before Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class SoundController : GameElements
{

	void Start ()
	{
		// Sound volume also sets the vehicle's audio levels, so selected_vehicle must be a valid
		// index by Start.
		SetVolumeOfSounds();

		

		SetVolumeOfMusic();
	}
	
	

	public void PauseMenu()
	{
		game.model.sounds.PanelsSource.clip = game.model.sounds.PauseMenu;
		game.model.sounds.PanelsSource.Play();
		game.model.sounds.CameraSource.Stop();
		game.model.sounds.LevelsSource.Stop ();
		// The extra sources are muted rather than stopped, so a clip on them keeps running
		// silently and is heard again when GamePlay unmutes it.
		game.model.sounds.OtherSource1.mute = true;
		game.model.sounds.OtherSource2.mute = true;
		game.model.sounds.ButtonSource.Stop ();
		StopCarsSounds();
	}

	public void GamePlay()
	{
		game.model.sounds.CameraSource.clip = game.model.sounds.GamePlay;
		// Play restarts the gameplay clip from its beginning on every call.
		game.model.sounds.CameraSource.Play();
		game.model.sounds.OtherSource1.mute = false;
		game.model.sounds.OtherSource2.mute = false;
		game.model.sounds.PanelsSource.Stop();
		game.model.sounds.LevelsSource.Stop ();
		game.model.sounds.ButtonSource.Stop ();
		PlayCarsSounds();

	}

	public void ObjectiveMenu()
	{
		game.model.sounds.PanelsSource.clip = game.model.sounds.ObjectiveMenu;
		game.model.sounds.PanelsSource.Play();
		game.model.sounds.CameraSource.Stop();
		game.model.sounds.LevelsSource.Stop ();
		game.model.sounds.OtherSource1.mute = true;
		game.model.sounds.OtherSource2.mute = true;
		game.model.sounds.ButtonSource.Stop ();
		StopCarsSounds();
	}
	public void ButtonClick()
	{
		game.model.sounds.ButtonSource.clip = game.model.sounds.ButtonClick;
		// PlayOneShot lets quick clicks overlap instead of cutting each other off.
		game.model.sounds.ButtonSource.PlayOneShot(game.model.sounds.ButtonSource.clip);
	}

	public void LevelComplete()
	{
		// Result jingles use LevelsSource, so the music on CameraSource and PanelsSource can be
		// stopped separately.
		game.model.sounds.LevelsSource.clip = game.model.sounds.LevelComplete;
		game.model.sounds.LevelsSource.Play();
		game.model.sounds.CameraSource.Stop();
		game.model.sounds.PanelsSource.Stop();
		game.model.sounds.OtherSource1.mute = true;
		game.model.sounds.OtherSource2.mute = true;
		game.model.sounds.ButtonSource.Stop ();
		StopCarsSounds();
	}
	public void LevelFail()
	{
		game.model.sounds.LevelsSource.clip = game.model.sounds.LevelFailed;
		game.model.sounds.LevelsSource.Play();
		game.model.sounds.CameraSource.Stop();
		game.model.sounds.PanelsSource.Stop();
		game.model.sounds.OtherSource1.mute = true;
		game.model.sounds.OtherSource2.mute = true;
		game.model.sounds.ButtonSource.Stop ();
		StopCarsSounds();
	}
	public void OtherSource1()
	{
		
		game.model.sounds.OtherSource1.clip = game.model.sounds.OtherClip1;
		// DangerousArea and LevelCompleteTrigger call these from trigger events. Play restarts a
		// clip that is already playing.
		game.model.sounds.OtherSource1.Play();
	}
	public void OtherSource2()
	{
		
		game.model.sounds.OtherSource2.clip = game.model.sounds.OtherClip2;
		game.model.sounds.OtherSource2.Play();
	}
	public void OtherSource2Stop()
	{
		
		// Stops only OtherSource2; OtherSource1 keeps playing until its clip ends or it is muted.
		game.model.sounds.OtherSource2.Stop();
	}
	public void onMusicVolumeChange()
	{
		// Saving before SetVolumeOfMusic matters, because that method rereads the flag and value
		// from PlayerPrefs.
		PlayerPrefs.SetInt("StartMusicVolume",1);
		PlayerPrefs.SetFloat("MusicVolume",game.model.ui.musics.value);
		SetVolumeOfMusic();

	}
	public void onSoundVolumeChange()
	{
		PlayerPrefs.SetInt("StartSoundVolume",1);
		PlayerPrefs.SetFloat("SoundVolume",game.model.ui.sounds.value);
		SetVolumeOfSounds();

	}
	public void SetVolumeOfSounds()
	{
		if(PlayerPrefs.GetInt("StartSoundVolume")==1)
		{
			// The saved SoundVolume goes to the slider, the four effect sources and, through
			// CarSoundsControl, the vehicle. Without the flag, all of them get 0.5.
			game.model.ui.sounds.value = PlayerPrefs.GetFloat("SoundVolume");
			game.model.sounds.LevelsSource.volume = PlayerPrefs.GetFloat("SoundVolume");
			game.model.sounds.ButtonSource.volume = PlayerPrefs.GetFloat("SoundVolume");
			game.model.sounds.OtherSource1.volume = PlayerPrefs.GetFloat("SoundVolume");
			game.model.sounds.OtherSource2.volume = PlayerPrefs.GetFloat("SoundVolume");
			CarSoundsControl(PlayerPrefs.GetFloat("SoundVolume"));

		}
		else
		{
			game.model.ui.sounds.value = .5f;
			game.model.sounds.LevelsSource.volume = .5f;
			game.model.sounds.ButtonSource.volume = .5f;
			game.model.sounds.OtherSource1.volume = .5f;
			game.model.sounds.OtherSource2.volume = .5f;
			CarSoundsControl(.5f);
		}
		
	}
	public void SetVolumeOfMusic()
	{
		if(PlayerPrefs.GetInt("StartMusicVolume")==1)
		{
			game.model.ui.musics.value = PlayerPrefs.GetFloat("MusicVolume");
			// Music volume covers only CameraSource and PanelsSource; LevelsSource follows the
			// sound setting instead.
			game.model.sounds.CameraSource.volume = PlayerPrefs.GetFloat("MusicVolume");
			game.model.sounds.PanelsSource.volume = PlayerPrefs.GetFloat("MusicVolume");
		}
		else
		{
			game.model.ui.musics.value = .5f;
			game.model.sounds.CameraSource.volume = .5f;
			game.model.sounds.PanelsSource.volume = .5f;
		}
	}

	public void CarSoundsControl(float _val)
	{
		
		// Vehicle 0 keeps its VehicleAudio on its first child, and the other vehicles keep it on
		// their root object.
		if(game.model.general.selected_vehicle==0)
		{
			// Engine levels get half the setting and skid and offroad maximum get the full value.
			// For example, with 0.8, idle, throttle boost, engine max and offroad minimum become
			// 0.4, while skid and offroad max become 0.8.
			game.model.general.player_vehicles[game.model.general.selected_vehicle].transform.GetChild(0).GetComponent<EVP.VehicleAudio>().engine.idleVolume = _val/2;
			game.model.general.player_vehicles[game.model.general.selected_vehicle].transform.GetChild(0).GetComponent<EVP.VehicleAudio>().engine.throttleVolumeBoost = _val/2;
			game.model.general.player_vehicles[game.model.general.selected_vehicle].transform.GetChild(0).GetComponent<EVP.VehicleAudio>().engine.maxVolume = _val/2;

			game.model.general.player_vehicles[game.model.general.selected_vehicle].transform.GetChild(0).GetComponent<EVP.VehicleAudio>().wheels.skidMaxVolume = _val;
			game.model.general.player_vehicles[game.model.general.selected_vehicle].transform.GetChild(0).GetComponent<EVP.VehicleAudio>().wheels.offroadMinVolume = _val/2;
			game.model.general.player_vehicles[game.model.general.selected_vehicle].transform.GetChild(0).GetComponent<EVP.VehicleAudio>().wheels.offroadMaxVolume = _val;
		}
		else
		{
			game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<EVP.VehicleAudio>().engine.idleVolume = _val/2;
			game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<EVP.VehicleAudio>().engine.throttleVolumeBoost = _val/2;
			game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<EVP.VehicleAudio>().engine.maxVolume = _val/2;

			game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<EVP.VehicleAudio>().wheels.skidMaxVolume = _val;
			game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<EVP.VehicleAudio>().wheels.offroadMaxVolume = _val;
			game.model.general.player_vehicles[game.model.general.selected_vehicle].GetComponent<EVP.VehicleAudio>().wheels.offroadMinVolume = _val/2;
		}

		

	} 
	public void StopCarsSounds()
	{
		// Each direct child of the selected vehicle's CarsAudioSources entry must carry an
		// AudioSource. Muting keeps the sources running, so PlayCarsSounds restores sound without
		// restarting it.
		for(int i = 0;i<game.model.sounds.CarsAudioSources[game.model.general.selected_vehicle].transform.childCount;i++)
		{
			game.model.sounds.CarsAudioSources[game.model.general.selected_vehicle].transform.GetChild(i).GetComponent<AudioSource>().mute = true;
		}
	}
	public void PlayCarsSounds()
	{
		for(int i = 0;i<game.model.sounds.CarsAudioSources[game.model.general.selected_vehicle].transform.childCount;i++)
		{
			game.model.sounds.CarsAudioSources[game.model.general.selected_vehicle].transform.GetChild(i).GetComponent<AudioSource>().mute = false;
		}
	}

}
