/*
 * Runs the level selection screen. On start it reads saved progress from PlayerPrefs and uses it
 * to lock buttons past the last unlocked level, highlight that level, set music and click volumes,
 * show each level's medal and best time, and place the scroll content. Button presses go through
 * makeLevelSelected, which records the index and, after the first call, runs Select. Select loads
 * the Loading scene and stores the choice in the static levelSelected, which survives the scene
 * change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
	public float best_time;
	public int medals,index,currentLevel;
	public GameObject[] medal_images;
	public GameObject AllLevels;
	public Text[] timmer;
	public GameObject[] Medals;
	public Sprite[] pressedLevels;
	public Sprite[] LevelsimpleSprites;
	public Text timeText;
	public GameObject LevelLocked;
	public static int levelSelected; 
	public AudioSource ad;
	public AudioClip btnclick;
	public RectTransform Content;

	bool isFirstTime;
	// Use this for initialization
	void Start()
	{
		SetTheLastUnlockedLevel();
		SoundVolumeSetting();
		GetAllLevelMedals();
		GetAllLevelBestTime();
		setLevelPositions();
		// After the offsets are set, puts the content's world y at 0 and keeps its x and z.
		Content.position = new Vector3(Content.transform.position.x,0,Content.transform.position.z);
	}

	void GetAllLevelMedals()
	{
		for(int i = 0;i<AllLevels.transform.childCount;i++)
		{
			// The saved star count picks which child of that level's medal holder to show. An
			// unsaved key reads 0, so child 0 shows. This method only activates children and never
			// hides them.
			int val = PlayerPrefs.GetInt ("Star" + i.ToString ());
			Medals[i].transform.GetChild(val).gameObject.SetActive(true);
		}

	}
	void GetAllLevelBestTime()
	{
		for(int i = 0;i<AllLevels.transform.childCount;i++)
		{
			// Splits the saved seconds. For example, 135 gives 2 minutes and 15 seconds and shows
			// as 02:15, while an unsaved level shows 00:00.
			int minutes = Mathf.FloorToInt(PlayerPrefs.GetInt ("Time"+i) / 60F);
			int seconds = PlayerPrefs.GetInt ("Time"+i) - minutes * 60;
			timmer[i].text = string.Format("{0:00}:{1:00}", minutes,seconds);
		}

	}
	void SoundVolumeSetting()
	{
		// A flag of 1 means a slider has saved a volume; otherwise the music and click sources
		// fall back to 0.5.
		if(PlayerPrefs.GetInt("StartMusicVolume")==1)
		{
			Camera.main.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");

		}
		else
		{
			Camera.main.GetComponent<AudioSource>().volume = .5f;
		}
		if(PlayerPrefs.GetInt("StartSoundVolume")==1)
		{
			ad.volume = PlayerPrefs.GetFloat("SoundVolume");

		}
		else
		{
			ad.volume = .5f;
		}	
	}
	void SetTheLastUnlockedLevel()
	{
		currentLevel = PlayerPrefs.GetInt("Level");
		lockedLevels(currentLevel);
		// This reset makes the following makeLevelSelected call highlight without loading. It also
		// applies when Cross reruns this method.
		isFirstTime = false;
		makeLevelSelected(currentLevel);
		ShowLevelSelectedSprite(currentLevel);
	}

	public void ShowLevelSelectedSprite(int val)
	{
		// AllLevels children, pressedLevels and LevelsimpleSprites must line up by index, and each
		// needs at least LevelsimpleSprites.Length entries.
		for(int i = 0;i<LevelsimpleSprites.Length;i++)
		{
			if(i==val)
			{
				AllLevels.transform.GetChild(i).GetComponent<Image>().sprite = pressedLevels[i];
			}
			else
				AllLevels.transform.GetChild(i).GetComponent<Image>().sprite = LevelsimpleSprites[i];
			

		}
	}

	public void setLevelPositions()
	{
		// Chooses offsets by the range of the saved Level: 3 to 5, 6 to 8, or 9 and above. Levels
		// 0 to 2 keep the layout's own offsets.
		if(PlayerPrefs.GetInt ("Level")>2 && PlayerPrefs.GetInt ("Level")<6)
		{
			Content.offsetMin  = new Vector2(-1550,Content.offsetMin.y);
			Content.offsetMax =  new Vector2(1950f,Content.offsetMax.y);
		}
		else if(PlayerPrefs.GetInt ("Level")>5 && PlayerPrefs.GetInt ("Level")<9)
		{
			Content.offsetMin  = new Vector2(-2550,Content.offsetMin.y);
			Content.offsetMax =  new Vector2(950f,Content.offsetMax.y);
		}
		else if(PlayerPrefs.GetInt ("Level")>8)
		{
			Content.offsetMin  = new Vector2(-2900,Content.offsetMin.y);
			Content.offsetMax =  new Vector2(550f,Content.offsetMax.y);
		}
	}

	public void lockedLevels(int val)
	{
		for(int i = 0;i<AllLevels.transform.childCount;i++)
		{
			// The first child of each level button is hidden up to val and shown past it. For
			// example, with val 2, buttons 0 to 2 have it hidden.
			if(i<=val)
			{
				AllLevels.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				AllLevels.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
			}
		}
	}
	public void makeLevelSelected(int level_no)
	{
		// An index above the saved Level is ignored, so the highlight and index stay as they were.
		if(level_no<=PlayerPrefs.GetInt("Level"))
		{
			// A call from SetTheLastUnlockedLevel only highlights; later calls from button presses
			// also play the click and load the level, through Select.
			if(isFirstTime)
			{
				ShowLevelSelectedSprite(level_no);
				index = level_no;
				Select();
			}
			ShowLevelSelectedSprite(level_no);
			index = level_no;
			isFirstTime = true;

		}
	}
	public void Select()
	{
		ad.PlayOneShot(btnclick);

		// An index past currentLevel shows the LevelLocked panel instead of loading a scene.
		if(index<=currentLevel)
		{
			levelSelected = index;
			SceneManager.LoadScene("Loading");
		}
		else
		{
			LevelLocked.SetActive(true);
		}
	}
	public void ChangeEvents(string name)
	{
		ad.PlayOneShot(btnclick);

		if(name == "Cross")
		{
			// Closing the locked panel also resets the highlight and index to the last unlocked
			// level.
			LevelLocked.SetActive(false);
			SetTheLastUnlockedLevel();

		}
		else if(name == "Back")
		{
			SceneManager.LoadScene("MainMenu");
		}
	}
}
