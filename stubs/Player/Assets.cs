// The player's placeholder assets, built in code and wired as the engine's editor would have: the
// build's scenes, the prefabs under Resources, and blank sprites and clips. Art is blank; each button
// calls the handler its name says, passing its own transform.
using System;
using System.Linq;
using System.Reflection;
using CaptureAndSaveLib;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Build clears and refills the scene build list (Splash, GameScene, and an empty Painting scene)
/// and registers, by path, blank sprites for house items and dressing kinds, particle prefabs, a
/// tooltip, the info dialogue and four screen prefabs under Scenes/, which the scenes later load by
/// those paths. Each screen builder makes a root holding its script with a Canvas as child 0,
/// creates images and buttons under it, and assigns the script's fields directly, one private field
/// through reflection. Buttons and toggles made here call their handler with their own
/// RectTransform. In the bedroom only item 0 and items 9 to 11 start visible with sprite 0, and
/// every grid item but 0 gets an active Lock.
/// </summary>
public static class Assets
{
	static readonly string[] houseFolders = { "Wall", "Bed", "Lamp", "Sofa", "Table", "Plant", "Shelf", "Rug", "Clock", "Floor", "Window", "Curtains" };
	static readonly string[] itemParticles = { "Stars", "Hearts", "Bubbles" };
	const int DressingSpritesPerKind = 6;
	static readonly AudioClip mainMenuMusic = new AudioClip("MainMenuBgMusic");

	public static void Build()
	{
		SceneManager.buildList.Clear();
		SceneManager.buildList.Add(Scene("Splash", Splash));
		SceneManager.buildList.Add(Scene("GameScene", GameScene));
		SceneManager.buildList.Add(Scene("Painting", () => new GameObject[0]));

		foreach (string folder in houseFolders)
			for (int i = 0; i < BedroomResourceManager.TOTAL_SPRITES_PER_ITEM; i++)
				Resources.Add("HouseItems/" + folder + "/" + i, new Sprite(i.ToString()));
		foreach (DressType type in Enum.GetValues(typeof(DressType)))
			for (int i = DressingSpritesPerKind - 1; i >= 0; i--)
				Resources.Add("DressingScene/" + type + "/" + i, new Sprite(i.ToString()));
		foreach (string name in itemParticles.Concat(new[] { "Fireworks", "Sparkles" }))
			Resources.Add("ParticleSystems/" + name, Engine.Prefab(() => Particles(name)));

		Resources.Add("Tooltip", Engine.Prefab(() =>
		{
			GameObject root = UI("Tooltip", null);
			root.AddComponent<Tooltip>();
			UI("Text", root.transform).AddComponent<Text>();
			return root;
		}));
		Resources.Add(RALSALIO.Dialogue.PREFAB_FULL_PATH, Engine.Prefab(InfoDialogue));
		Resources.Add("Scenes/MainMenuScene", Engine.Prefab(MainMenu));
		Resources.Add("Scenes/RoomSelectionScene", Engine.Prefab(RoomSelection));
		Resources.Add("Scenes/BedroomScene", Engine.Prefab(Bedroom));
		Resources.Add("Scenes/DressingScene", Engine.Prefab(Dressing));
	}

	static System.Collections.Generic.KeyValuePair<string, Func<GameObject[]>> Scene(string name, Func<GameObject[]> build)
	{
		return new System.Collections.Generic.KeyValuePair<string, Func<GameObject[]>>(name, build);
	}

	static GameObject UI(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name, true);
		if (parent != null)
			go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	static RectTransform Image(string name, Transform parent, Sprite sprite = null, float scale = 1, bool active = true)
	{
		GameObject go = UI(name, parent, active);
		go.AddComponent<Image>().sprite = sprite;
		go.transform.localScale = Vector3.one * scale;
		return (RectTransform)go.transform;
	}

	static RectTransform Button(string name, Transform parent, Action<RectTransform> onClick, float scale = 1, bool active = true)
	{
		RectTransform rt = Image(name, parent, null, scale, active);
		rt.gameObject.AddComponent<Button>().onClick.AddListener(() => onClick(rt));
		return rt;
	}

	static RectTransform Toggle(string name, Transform parent, Action<RectTransform> onValueChanged)
	{
		RectTransform rt = Image(name, parent);
		rt.gameObject.AddComponent<Toggle>().onValueChanged.AddListener(on => onValueChanged(rt));
		return rt;
	}

	static RectTransform ScrollView(string name, Transform parent, Vector2 size, Vector2 position)
	{
		RectTransform view = Image(name, parent);
		view.sizeDelta = size;
		view.anchoredPosition = position;
		view.gameObject.AddComponent<ScrollRect>().content = (RectTransform)UI(name + "Content", view).transform;
		return view;
	}

	/// <summary>A screen's root with its script, and child 0 a Canvas holding what it shows.</summary>
	static T ScreenRoot<T>(out Transform canvas) where T : Component, new()
	{
		GameObject root = UI(typeof(T).Name, null);
		T script = root.AddComponent<T>();
		GameObject canvasObject = UI("Canvas", root.transform);
		canvasObject.AddComponent<Canvas>();
		canvas = canvasObject.transform;
		return script;
	}

	static GameObject Particles(string name)
	{
		GameObject root = new GameObject(name);
		GameObject glow = new GameObject("Glow");
		glow.transform.SetParent(root.transform);
		foreach (GameObject go in new[] { root, glow })
		{
			go.AddComponent<ParticleSystem>();
			go.AddComponent<ParticleSystemRenderer>();
		}
		return root;
	}

	static GameObject[] Splash()
	{
		GameObject splash = UI("Splash", null);
		RunAnimation run = splash.AddComponent<RunAnimation>();
		run.openEyeSprite = new Sprite("EyesOpen");
		run.closedEyeSprite = new Sprite("EyesClosed");
		splash.AddComponent<Image>().sprite = run.openEyeSprite;
		return new[] { splash };
	}

	static GameObject[] GameScene()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();

		GameObject game = new GameObject("GameController");
		game.AddComponent<GameController>().snapShot = game.AddComponent<CaptureAndSave>();

		GameObject sound = new GameObject("SoundController");
		SoundController controller = sound.AddComponent<SoundController>();
		foreach (FieldInfo field in typeof(SoundController).GetFields())
		{
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(controller, new AudioClip(field.Name));
			else if (field.FieldType == typeof(AudioClip[]))
				field.SetValue(controller, new[] { new AudioClip(field.Name + "1"), new AudioClip(field.Name + "2") });
		}
		controller.musicAudioSource = Source("Music", sound);
		controller.soundAudioSourceLoop = Source("SoundLoop", sound);
		controller.soundAudioSource = Source("Sound", sound);

		GameObject ads = new GameObject("AdController");
		ads.AddComponent<AdController>();
		GameObject notifications = new GameObject("NotificationsController");
		notifications.AddComponent<NotificationsController>();
		return new[] { camera, game, sound, ads, notifications };
	}

	static AudioSource Source(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go.AddComponent<AudioSource>();
	}

	static GameObject InfoDialogue()
	{
		GameObject root = UI("InfoDialogue", null);
		RALSALIO.Dialogue dialogue = root.AddComponent<RALSALIO.Dialogue>();
		dialogue.title = UI("Title", root.transform);
		dialogue.title.AddComponent<Text>().text = "Info";
		dialogue.descriptionText = UI("Description", root.transform).AddComponent<Text>();
		dialogue.okayButton = Button("Okay", root.transform, rt => dialogue.OnClickedOkay()).gameObject;
		dialogue.closeButton = Button("Close", root.transform, rt => dialogue.OnClickedClose()).gameObject;
		return root;
	}

	static GameObject MainMenu()
	{
		Transform canvas;
		MainMenuScene menu = ScreenRoot<MainMenuScene>(out canvas);
		menu.panel = Image("Panel", canvas).GetComponent<Image>();
		menu.logo = Button("Logo", canvas, menu.OnClickTitle);
		menu.logo.anchoredPosition = new Vector2(0, 400);
		menu.buttons = new[]
		{
			Button("Play", canvas, menu.OnClickPlay), Button("RateUs", canvas, menu.OnClickRateUs),
			Button("MoreFun", canvas, menu.OnClickMoreFun), Button("Quit", canvas, menu.OnClickQuit),
			Toggle("Music", canvas, menu.OnClickMusic), Toggle("Sound", canvas, menu.OnClickSound)
		};
		menu.musicButton = menu.buttons[4].GetComponent<Toggle>();
		menu.soundButton = menu.buttons[5].GetComponent<Toggle>();
		menu.MainMenuBgMusic = mainMenuMusic;
		return menu.gameObject;
	}

	static GameObject RoomSelection()
	{
		Transform canvas;
		RoomSelectionScene rooms = ScreenRoot<RoomSelectionScene>(out canvas);
		rooms.panel = Image("Panel", canvas).GetComponent<Image>();
		rooms.title = Image("Title", canvas);
		rooms.title.anchoredPosition = new Vector2(0, 500);
		rooms.rooms = new[]
		{
			Button("RoomDesign", canvas, rooms.OnClickRoomDesignScene), Button("Dressing", canvas, rooms.OnClickDressingScene),
			Button("Painting", canvas, rooms.OnClickPaintingScene)
		};
		Button("Back", canvas, rooms.OnClickBack);
		return rooms.gameObject;
	}

	static GameObject Bedroom()
	{
		Transform canvas;
		BedroomScene scene = ScreenRoot<BedroomScene>(out canvas);
		GameObject root = scene.gameObject;
		BedroomItemManager manager = root.AddComponent<BedroomItemManager>();
		BedroomResourceManager resources = root.AddComponent<BedroomResourceManager>();
		Transform room = UI("Room", canvas).transform;
		RectTransform grid = ScrollView("Grid", canvas, new Vector2(1280, 200), new Vector2(0, -300));
		scene.grid = grid;
		scene.gridContent = grid.GetComponent<ScrollRect>().content;
		typeof(BedroomItemManager).GetField("gridParent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, scene.gridContent);

		resources.containers = new BedroomItemContainer[houseFolders.Length];
		resources.particleSystemNames = new string[houseFolders.Length];
		for (int i = 0; i < houseFolders.Length; i++)
		{
			bool fixedPart = i == 0 || i >= 9;
			RectTransform item = Image("RoomItem" + i, room, fixedPart ? Resources.Load<Sprite>("HouseItems/" + houseFolders[i] + "/0") : null, 1, fixedPart);
			item.anchoredPosition = new Vector2(100 * i - 550, 50 * (i % 3));
			BedroomItem bedroomItem = item.gameObject.AddComponent<BedroomItem>();
			bedroomItem.crossButton = Button("Cross" + i, item, bedroomItem.OnClickCrossButton, 0);
			RectTransform gridItem = Button("GridItem" + i, scene.gridContent, manager.OnClickGridItem);
			gridItem.anchoredPosition = new Vector2(110 * i, 0);
			Image("Lock", gridItem, null, 1, i != 0);
			resources.containers[i] = new BedroomItemContainer { index = i, item = bedroomItem, triggerdByButton = gridItem, resourceFolderName = houseFolders[i] };
			resources.particleSystemNames[i] = itemParticles[i % itemParticles.Length];
		}

		scene.panel = Image("Panel", canvas).GetComponent<Image>();
		scene.tutorialDialogue1 = Image("TutorialDialogue1", canvas, null, 0);
		scene.tutorialDialogue2 = Image("TutorialDialogue2", canvas, null, 0);
		manager.tutorialDialogue4 = Image("TutorialDialogue4", canvas, null, 0);
		Button("Hint", canvas, rt => scene.OnClickHint());
		manager.doneButton = Button("Done", canvas, scene.OnClickDone, 0, false);
		scene.menuButtons = new[]
		{
			Button("Home", canvas, scene.OnClickMainMenu, 0), Button("Replay", canvas, scene.OnClickReplay, 0, false),
			Button("Capture", canvas, scene.OnClickCapture, 0, false)
		};
		scene.roomSelectionButton = scene.menuButtons[0];
		manager.videoAdDialogue = UI("VideoDialogue", canvas, false);
		Button("Watch", manager.videoAdDialogue.transform, rt => manager.OnClickVideoDialogueWatch());
		Button("Close", manager.videoAdDialogue.transform, rt => manager.OnClickVideoDialogueClose());
		resources.SmokeParticleSystem = new GameObject("Smoke");
		resources.SmokeParticleSystem.AddComponent<ParticleSystem>();
		resources.SmokeParticleSystem.transform.SetParent(canvas);
		resources.SmokeParticleSystem.SetActive(false);
		return root;
	}

	static GameObject Dressing()
	{
		Transform canvas;
		DressingScene scene = ScreenRoot<DressingScene>(out canvas);
		GameObject root = scene.gameObject;
		DressingItemManager manager = root.AddComponent<DressingItemManager>();
		root.AddComponent<DressingCharacter>();
		scene.panel = Image("Panel", canvas).GetComponent<Image>();
		scene.character = Image("Character", canvas);
		RectTransform mainGrid = ScrollView("MainGrid", canvas, new Vector2(150, 900), new Vector2(-300, 0));
		RectTransform subGrid = ScrollView("SubGrid", canvas, new Vector2(720, 160), new Vector2(0, 175));
		scene.mainGridTransform = mainGrid;
		manager.mainGridTransform = mainGrid;
		manager.subGridTransform = subGrid;

		DressType[] types = (DressType[])Enum.GetValues(typeof(DressType));
		manager.containers = new DressUpContainer[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			string name = types[i].ToString().Substring(0, 1) + types[i].ToString().Substring(1).ToLowerInvariant();
			manager.containers[i] = new DressUpContainer
			{
				dressType = types[i],
				image = Image("Character" + name, scene.character, null, 1, false).GetComponent<Image>(),
				triggerdByButton = Button(name, mainGrid.GetComponent<ScrollRect>().content, manager.OnClickMainGridButton),
				resourceFolderName = types[i].ToString()
			};
		}

		manager.SubGridButtonPrefab = Engine.Prefab(() =>
		{
			RectTransform button = Image("SubGridButton", null);
			button.gameObject.AddComponent<Button>();
			Image("Video", button, null, 1, false);
			return button.gameObject;
		});

		scene.buttons = UI("Buttons", canvas);
		Transform buttons = scene.buttons.transform;
		scene.homeButton = Button("Home", buttons, scene.OnClickMainMenu, 0);
		scene.captureButton = Button("Capture", buttons, scene.OnClickCapture, 0);
		scene.replayButton = Button("Replay", buttons, scene.OnClickReplay, 0);
		scene.moreFunButton = Button("MoreFun", buttons, scene.OnClickMoreFun, 0);
		scene.doneButton = Button("Done", buttons, scene.OnClickDone, 0);
		return root;
	}
}
