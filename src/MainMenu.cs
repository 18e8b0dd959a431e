/*
 * Runs the main menu. On start it restores saved music and click volumes into the camera's audio
 * source, the click source and their sliders, hides the ads button if ads were removed, and shows
 * panel 0. BtnEvents dispatches buttons by name to scene loads, native store calls, panel
 * switches, the steering choice and mute toggles. The settings persist in PlayerPrefs keys that
 * LevelSelection and SoundController also read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
	public GameObject[] panels;
	public GameObject[] steeringControls;
	public AudioSource ad;
	public AudioClip ac;
	public Sprite[] pressedSprites;
	public GameObject btn;

	public Slider musics,sounds;
	public static float musicVolume,soundVolume;
	void Awake()
	{
		
	}
	// Use this for initialization
	void Start ()
	{
		SoundVolumeSetting();
		if(PlayerPrefs.GetInt("RemoveAds")==1)
		{
			btn.SetActive(false);
		}
		// With no saved volume, the source and its slider start at 0.5; SoundVolumeSetting covers
		// the saved case.
		if(PlayerPrefs.GetInt("StartMusicVolume")==0)
		{
			Camera.main.GetComponent<AudioSource>().volume = .5f;
			musics.value = .5f;
		}
		if(PlayerPrefs.GetInt("StartSoundVolume")==0)
		{
			ad.volume = .5f;
			sounds.value = .5f;
		}

			
		activatingPanels(0);
	}

	void activatingPanels(int val)
	{
		// Only the panel at val stays active. Start, No and Cross return to 0, Settings opens 1
		// and Exit opens 2.
		for(int i = 0;i<panels.Length;i++)
		{
			if(i==val)
			{
				panels[i].SetActive(true);
			}
			else
			{
				panels[i].SetActive(false);
			}
		}
	}
	public void onMusicVolumeChange()
	{
		// Setting the flag to 1 makes later scenes use MusicVolume instead of the 0.5 default.
		PlayerPrefs.SetInt("StartMusicVolume",1);
		Camera.main.GetComponent<AudioSource>().volume = musics.value;
		PlayerPrefs.SetFloat("MusicVolume",musics.value);

	}
	public void onSoundVolumeChange()
	{
		PlayerPrefs.SetInt("StartSoundVolume",1);
		ad.volume = sounds.value;
		PlayerPrefs.SetFloat("SoundVolume",sounds.value);

	}
	void SoundVolumeSetting()
	{
		if(PlayerPrefs.GetInt("StartMusicVolume")==1)
		{
			Camera.main.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
			musics.value = PlayerPrefs.GetFloat("MusicVolume");
		}
			
		
		if(PlayerPrefs.GetInt("StartSoundVolume")==1)
		{
			ad.volume = PlayerPrefs.GetFloat("SoundVolume");
			sounds.value = PlayerPrefs.GetFloat("SoundVolume");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Checked every frame so the button hides as soon as RemoveAds becomes 1 while the menu is
		// open.
		if(PlayerPrefs.GetInt("RemoveAds")==1)
		{
			if(btn.activeSelf)
			{
				btn.SetActive(false);
			}
		}
	}
	public void Restore()
	{
		UHMobileNative.instance.restorePurchases();
	}

	public void BtnEvents(string name)
	{
		// The click plays before dispatch, so every named button sounds it, Yes included.
		ad.PlayOneShot(ac);
		if(name=="Play")
		{
			SceneManager.LoadScene("LevelSelection");
		}
		else if(name == "RateUs")
		{
			UHMobileNative.instance.openRateUsPage();
		}
		else if (name == "MoreApp")
		{
			UHMobileNative.instance.openMoreAppsPage ();
		}
		else if(name =="Game1")
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game1");
		}
		else if(name =="Game2")
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game2");
		}
		else if(name =="Game3")
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game3");
		}
		else if(name=="Settings")
		{
			// Settings first highlights the saved steering choice, then shows panel 1.
			SteerControlsSet(PlayerPrefs.GetInt("Steer"));

			activatingPanels(1);

		}
		else if(name=="Exit")
		{
			activatingPanels(2);
		}
		else if(name == "Yes")
		{
			Application.Quit();

		}
		else if(name == "No")
		{
			activatingPanels(0);
		}
		else if(name == "Cross")
		{
			activatingPanels(0);
		}
		else if(name == "Tilt")
		{
			// Tilt, Steering and Buttons save Steer as 2, 1 and 0, which match the
			// steeringControls indices.
			SteerControlsSet(2);

		}
		else if(name == "Steering")
		{
			SteerControlsSet(1);

		}
		else if(name == "Buttons")
		{
			SteerControlsSet(0);

		}
		else if(name == "Sounds")
		{

			// Each press flips the flag between 0 and 1, where 1 means muted. An unsaved key reads
			// 0, so the first press mutes.
			if(PlayerPrefs.GetInt("SoundSystem")==0)
			{
				PlayerPrefs.SetInt("SoundSystem",1);
				ad.mute = true;

			}
			else if(PlayerPrefs.GetInt("SoundSystem")==1)
			{
				PlayerPrefs.SetInt("SoundSystem",0);
				ad.mute = false;

			}
				
		}
		else if(name == "Music")
		{
			if(PlayerPrefs.GetInt("MusicSystem")==0)
			{
				PlayerPrefs.SetInt("MusicSystem",1);
				Camera.main.GetComponent<AudioSource>().mute = true;

			}
			else if(PlayerPrefs.GetInt("MusicSystem")==1)
			{
				PlayerPrefs.SetInt("MusicSystem",0);
				Camera.main.GetComponent<AudioSource>().mute = false;

			}
		}
	}
	public void SteerControlsSet(int val)
	{
		PlayerPrefs.SetInt("Steer",val);
		for(int i=0;i<steeringControls.Length;i++)
		{
			// Rereads the Steer value just saved. The matching control gets its pressed sprite,
			// and the others get their Button's disabled sprite.
			if(i==PlayerPrefs.GetInt("Steer"))
			{
				steeringControls[i].GetComponent<Image>().sprite =pressedSprites[i];
			}
			else
				steeringControls[i].GetComponent<Image>().sprite =steeringControls[i].GetComponent<Button>().spriteState.disabledSprite;
				
		}
		
	}
}
