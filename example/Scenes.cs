/*
 * Fills Engine with one builder for each scene name. Each builder creates the scene's objects
 * through Make and Add, which register them with Engine in creation order, and sets the scripts'
 * public fields to them. Engine.Build clears the previous scene before running a builder, then
 * runs Awake on every live behaviour and only afterwards Start, so every field set here is in
 * place before any script reads it. Objects made inactive, or placed under an inactive parent, are
 * skipped by Build; they get Awake and Start in the first frame they are live.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EVP;

/// <summary>
/// Builds the objects of each scene that the scripts load, with their inspector fields filled as the
/// scene would; art and sound are blank named placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sizes every per-level array below, from level roots and times to texts and sprites, so
	/// changing it changes them all together.
	/// </summary>
	public const int Levels = 10;

	public static void Register()
	{
		// Loading a scene name that is not registered here makes Engine.Build throw
		// KeyNotFoundException in the frame that switches, because Build indexes the builder
		// dictionary directly.
		Engine.Register("MainMenu", BuildMainMenu);
		Engine.Register("LevelSelection", BuildLevelSelection);
		Engine.Register("Loading", BuildLoading);
		Engine.Register("GamePlay", BuildGamePlay);
	}

	/// <summary>
	/// The GameObject constructor already adds the object to Engine's list, so everything made here
	/// belongs to the scene being built. With active false, the object and all its descendants drop
	/// out of Engine.Live and get no Awake, Start or Update.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent?.transform);
		made.SetActive(active);
		return made;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + " " + i }).ToArray();
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static string[] PerLevelTexts(string name)
	{
		return Enumerable.Range(0, Levels).Select(i => name + " of level " + i).ToArray();
	}

	/// <summary>
	/// Camera.main looks among live objects for this MainCamera tag together with the Camera
	/// component. The returned AudioSource shares the object, and GamePlay hands it to SoundModel
	/// as CameraSource.
	/// </summary>
	static AudioSource MainCamera()
	{
		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera.AddComponent<AudioSource>();
	}

	static GameObject[] SteeringControls(GameObject parent)
	{
		// Always three controls in this order, the same count as the three pressedSprites each
		// caller sets and the three GamePlaySteers.
		return new[] { "Buttons", "Steering", "Tilt" }.Select(name =>
		{
			GameObject control = Make(name + " Control", parent);
			control.AddComponent<Image>();
			control.AddComponent<Button>().spriteState = new SpriteState { disabledSprite = new Sprite { name = name + " disabled" } };
			return control;
		}).ToArray();
	}

	static void BuildMainMenu()
	{
		MainCamera();
		MainMenu menu = Add<MainMenu>("MainMenu");
		// Index 0 is the main panel and index 1 the settings panel. The button, sliders and play
		// button below are parented by these indices, so reordering the array moves them.
		menu.panels = new[] { Make("Main Panel"), Make("Settings Panel"), Make("Exit Panel") };
		menu.steeringControls = SteeringControls(menu.panels[1]);
		menu.pressedSprites = Sprites("Steer pressed", 3);
		menu.ad = menu.gameObject.AddComponent<AudioSource>();
		menu.ac = Clip("Click");
		menu.btn = Make("RemoveAds Button", menu.panels[0]);
		menu.musics = Add<Slider>("Music Slider", menu.panels[1]);
		menu.sounds = Add<Slider>("Sound Slider", menu.panels[1]);
		PlayRotation play = Add<PlayRotation>("Play Button", menu.panels[0]);
		play.outer = Make("Outer Ring", play.gameObject).transform;
		play.middle = Make("Middle Ring", play.gameObject).transform;
		play.inner = Make("Inner Ring", play.gameObject).transform;
	}

	static void BuildLevelSelection()
	{
		MainCamera();
		LevelSelection selection = Add<LevelSelection>("LevelSelection");
		selection.ad = selection.gameObject.AddComponent<AudioSource>();
		selection.btnclick = Clip("Click");
		// Adding a RectTransform replaces the object's plain Transform, so AllLevels is parented
		// to the same RectTransform that LevelSelection holds as Content.
		selection.Content = Make("Content").AddComponent<RectTransform>();
		selection.AllLevels = Make("AllLevels", selection.Content.gameObject);
		selection.Medals = new GameObject[Levels];
		selection.timmer = new Text[Levels];
		for (int i = 0; i < Levels; i++)
		{
			// Each level button gets its children in this order: lock, time text, medals. The
			// medals object holds four inactive children named for 0 to 3 medals.
			GameObject button = Add<Image>("Level " + i, selection.AllLevels).gameObject;
			Make("Level " + i + " Lock", button);
			selection.timmer[i] = Add<Text>("Level " + i + " Time", button);
			selection.Medals[i] = Make("Level " + i + " Medals", button);
			for (int medals = 0; medals <= 3; medals++)
			{
				Make("Level " + i + " Medals " + medals, selection.Medals[i], false);
			}
		}
		selection.pressedLevels = Sprites("Level pressed", Levels);
		selection.LevelsimpleSprites = Sprites("Level", Levels);
		selection.LevelLocked = Make("Level Locked", null, false);
	}

	static void BuildLoading()
	{
		Loading loading = Add<Loading>("Loading");
		loading.LoadingImage = Add<Image>("Loading Fill", loading.gameObject).gameObject;
		// Image starts with fillAmount 1, so the bar is set to empty here.
		loading.LoadingImage.GetComponent<Image>().fillAmount = 0;
		loading.Roation = Add<Image>("Loading Ring", loading.gameObject);
	}

	static void BuildGamePlay()
	{
		AudioSource cameraSource = MainCamera();
		cameraSource.gameObject.AddComponent<VehicleCameraController>();

		// The Model, View and Controller objects are children of Game. The parts of each sit as
		// further components on that same object, not on objects of their own.
		Game game = Add<Game>("Game");
		Model model = game.model = Add<Model>("Model", game.gameObject);
		View view = game.view = Add<View>("View", game.gameObject);
		Controller controller = game.controller = Add<Controller>("Controller", game.gameObject);
		GeneralModel general = model.general = model.gameObject.AddComponent<GeneralModel>();
		UIModel ui = model.ui = model.gameObject.AddComponent<UIModel>();
		LevelModel level = model.level = model.gameObject.AddComponent<LevelModel>();
		SoundModel sounds = model.sounds = model.gameObject.AddComponent<SoundModel>();
		HintModel hints = model.hints = model.gameObject.AddComponent<HintModel>();
		view.level = view.gameObject.AddComponent<LevelView>();
		controller.general = controller.gameObject.AddComponent<GeneralController>();
		controller.level = controller.gameObject.AddComponent<LevelController>();
		controller.sound = controller.gameObject.AddComponent<SoundController>();
		controller.camera = controller.gameObject.AddComponent<CameraController>();

		// Index order matters: 0 (Controls) holds the three steering objects, 1 (Pause) holds the
		// steering controls and both sliders, and 7 (Objective) holds the objective text.
		general.panels = new[] { "Controls", "Pause", "Complete", "Failed", "Times Up", "All Levels Done", "Complete Effect", "Objective" }
			.Select(name => Make(name + " Panel")).ToArray();
		general.objText = Add<Text>("Objective Text", general.panels[7]);
		general.objectives = PerLevelTexts("Objective");
		general.RateUsDialogue = Make("RateUs Dialogue", null, false);
		general.RewardVideoPanel = Make("Reward Video Panel", null, false);
		general.steeringControls = SteeringControls(general.panels[1]);
		general.pressedSprites = Sprites("Steer pressed", 3);
		general.GamePlaySteers = new[] { Make("Steer Buttons", general.panels[0]), Make("Steering Wheel", general.panels[0]), Make("Tilt Steer", general.panels[0]) };
		// Program's drag and release commands find this component as the first live SteeringWheel.
		// They therefore report no live SteeringWheel while it or the Controls panel is inactive.
		general.GamePlaySteers[1].AddComponent<SteeringWheel>();
		general.timer = Add<Timer>("Timer");
		// Level 0 gets 60 seconds and each later level 10 more, up to 150 for level 9. For level
		// 3's 90 seconds, Timer gives three medals up to 30 seconds used and two up to 60.
		general.timer.levelTimes = Enumerable.Range(0, Levels).Select(i => 60f + 10 * i).ToArray();
		general.minimap = Add<bl_MiniMap>("MiniMap");
		ui.musics = Add<Slider>("Music Slider", general.panels[1]);
		ui.sounds = Add<Slider>("Sound Slider", general.panels[1]);

		GameObject ground = Make("Ground");
		ground.tag = "Ground";
		general.player_vehicles = new GameObject[2];
		sounds.CarsAudioSources = new GameObject[2];
		view.Camera = new GameObject[2];
		for (int v = 0; v < 2; v++)
		{
			// Vehicle 0 carries its physics on its first child, vehicle 1 on its root.
			GameObject vehicle = general.player_vehicles[v] = Make("Vehicle " + v);
			GameObject body = v == 0 ? Make("Vehicle 0 Body", vehicle) : vehicle;
			// Program's enter and exit commands pass the first live Player-tagged object with a
			// Collider. With both vehicles live, that is vehicle 0's body, since it is made first.
			body.tag = "Player";
			body.AddComponent<Collider>();
			body.AddComponent<VehicleController>();
			body.AddComponent<VehicleAudio>();
			// Disabled, so Engine gives it no Start or Update until it is enabled. Its Start then
			// finds the VehicleController added just above on the same object.
			body.AddComponent<ApplyBrakes>().enabled = false;
			Add<LevelFailTrigger>("Vehicle " + v + " Fail Trigger", body);
			sounds.CarsAudioSources[v] = Make("Vehicle " + v + " Audio", body);
			Add<AudioSource>("Vehicle " + v + " Engine Sound", sounds.CarsAudioSources[v]);
			Add<AudioSource>("Vehicle " + v + " Skid Sound", sounds.CarsAudioSources[v]);
			view.Camera[v] = Make("Vehicle " + v + " Camera Views", body);
			for (int c = 0; c < 5; c++)
			{
				Make("Vehicle " + v + " View " + c, view.Camera[v]);
			}
		}

		GameObject allLevels = Make("AllLevels");
		view.level.AllLevels = new GameObject[Levels];
		view.level.level_no = new LevelView.LevelPoints[Levels];
		for (int i = 0; i < Levels; i++)
		{
			GameObject root = view.level.AllLevels[i] = Make("Level " + i, allLevels);
			GameObject start = Make("Level " + i + " Start", root);
			// Level starts stand 100 units apart along x, e.g. level 4 at x 400.
			start.transform.position = new Vector3(100 * i, 0, 0);
			// Levels have one, two or three destinations in turn.
			GameObject[] destinations = Enumerable.Range(0, 1 + i % 3).Select(d =>
			{
				// Only destination 0 starts active. Level 4, for instance, has 1 + 4 % 3 = 2
				// destinations, at z 50 and 100, the second inactive.
				GameObject point = Add<LevelCompleteTrigger>("Level " + i + " Destination " + d, root, d == 0).gameObject;
				point.transform.position = new Vector3(100 * i, 0, 50 * (d + 1));
				return point;
			}).ToArray();
			view.level.level_no[i] = new LevelView.LevelPoints { starting_point = start, destination_point = destinations };
			Add<DangerousArea>("Level " + i + " Dangerous Area", root);
		}

		level.is1stDestinationActivation = level.is1stDestinationDeactivation = true;
		level.is2ndDestinationActivation = level.is2ndDestinationDeactivation = true;
		level.isLevelEndActivation = level.isLevelEndDeactivation = true;
		level.FirstDestinationActivation = PerLevelObjects(allLevels, "First Destination On", false);
		level.FirstDestinationDeactivation = PerLevelObjects(allLevels, "First Destination Off", true);
		level.SecondDestinationActivation = PerLevelObjects(allLevels, "Second Destination On", false);
		level.SecondDestinationDeactivation = PerLevelObjects(allLevels, "Second Destination Off", true);
		level.LevelEndActivation = PerLevelObjects(allLevels, "Level End On", false);
		level.LevelEndDeactivation = PerLevelObjects(allLevels, "Level End Off", true);
		level.thingsToActivateInStart = PerLevelObjects(allLevels, "Start Things", false);
		// At Program's 0.05-second frames, one second of these times is 20 frames of scaled time,
		// e.g. "wait 2" runs 40 frames. No time passes while the time scale is 0.
		level.isActivationDeactivationDelay = true;
		level.ActivationDeactivationDelayTime = 1;
		level.isLevelEndTime = true;
		level.EndTime = 2;
		level.isGameOverDelay = true;
		level.GameOverDelay = 2;
		level.isDisplayBox = true;
		level.HintBoxDisplayTime = 3;
		level.isBoxDelay = true;
		level.HintBoxDelayTime = 1;
		level.isFadeOutEffect = true;
		level.FadeInOutTime = 1;
		level.FadeInAndOut = Add<Animator>("Fade", null, false);
		level.isLevelFailedExtraText = true;
		level.levelFailedText = Add<Text>("Level Failed Text", null, false);
		level.FailedText = "You crashed";
		level.isLevelCompleteExtraText = true;
		level.levelCompleteText = Add<Text>("Level Complete Text", null, false);
		level.CompletedText = "Well driven";

		// The hint text sits under the inactive hint box, so it is not live, and show does not
		// list it, until the box is activated.
		hints.HintBox = Make("Hint Box", null, false);
		hints.hintText = Add<Text>("Hint Text", hints.HintBox);
		hints.hint1 = PerLevelTexts("First hint");
		hints.hint2 = PerLevelTexts("Second hint");

		sounds.CameraSource = cameraSource;
		sounds.PanelsSource = Add<AudioSource>("Panels Source");
		sounds.LevelsSource = Add<AudioSource>("Levels Source");
		sounds.ButtonSource = Add<AudioSource>("Button Source");
		sounds.OtherSource1 = Add<AudioSource>("Other Source 1");
		sounds.OtherSource2 = Add<AudioSource>("Other Source 2");
		sounds.GamePlay = Clip("GamePlay");
		sounds.PauseMenu = Clip("PauseMenu");
		sounds.LevelComplete = Clip("LevelComplete");
		sounds.LevelFailed = Clip("LevelFailed");
		sounds.ButtonClick = Clip("ButtonClick");
		sounds.ObjectiveMenu = Clip("ObjectiveMenu");
		sounds.OtherClip1 = Clip("Checkpoint");
		sounds.OtherClip2 = Clip("Alert");

		// Made last, so in Build their Awake runs after every other behaviour's, though still
		// before any Start.
		Add<DirectionArrow>("Direction Arrow");
		Add<PlayerController>("PlayerController");
	}

	/// <summary>
	/// One object a level under that level's root; level 8 has none, as the scripts skip null entries.
	/// </summary>
	static GameObject[] PerLevelObjects(GameObject allLevels, string name, bool active)
	{
		// GetChild(i) finds level i's root because the roots are allLevels' only children, made in
		// level order. Active applies to the new object alone: the Off objects start live and the
		// On objects do not.
		return Enumerable.Range(0, Levels).Select(i => i == 8 ? null : Make("Level " + i + " " + name, allLevels.transform.GetChild(i).gameObject, active)).ToArray();
	}
}
