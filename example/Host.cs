/*
 * Runs the game's scenes from the console: Start registers a builder for each build index, makes
 * the two ad objects that outlive scene loads and loads scene 1, and Main then prints the screen
 * after each line that Command handles. A word other than wait, back or quit names a public
 * method, which Tap finds on a live script and calls as a button tap, so any load it asks for is
 * built before one frame runs. Each builder makes its scene's objects by name and wires them into
 * the scripts' fields.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what the Unity player would: builds each scene's objects (art and sound as blank
/// placeholders), runs frames and delivers taps and keys typed at the console.
/// </summary>
public static class Host
{
	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null && Command(line))
			Console.WriteLine(Screen());
	}

	/// <summary>Registers the build list, makes the ad objects and loads the menu.</summary>
	public static void Start()
	{
		// Reset destroys even kept objects, so a repeated Start, as the tests make, leaves one
		// adMob and one uad rather than two of each.
		Engine.Reset();
		Engine.scenes[1] = ("Menu", Menu);
		Engine.scenes[2] = ("LevelSelect", Select);
		var courses = new[] { "Grass", "Road", "Beach", "Snow", "CartoonEnv" };
		for (int i = 0; i < courses.Length; i++)
		{
			// The copy gives each lambda its own name; capturing i instead would leave every
			// builder seeing 5 after the loop and indexing past the array.
			string course = courses[i];
			Engine.scenes[3 + i] = (course, () => Course(course));
		}
		foreach (var name in new[] { "adMob", "uad" })
			UnityEngine.Object.DontDestroyOnLoad(Obj(name).AddComponent<AdService>());
		// LoadLevel only queues scene 1; Tap then builds it, and the frame after runs its scripts'
		// Awake and Start.
		Engine.Tap(() => Application.LoadLevel(1));
	}

	/// <summary>Runs one typed line; false once the game quits.</summary>
	public static bool Command(string line)
	{
		// For example, "StagePlay 2" calls StagePlay with the int 2, and "wait 1.5" runs 96 frames
		// of 1/64 s.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		if (words[0] == "quit")
			return false;
		if (words[0] == "wait")
			Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "back")
			Engine.Press(KeyCode.Escape);
		else
			Tap(words[0], words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
		return !Engine.quit;
	}

	static void Tap(string method, object[] args)
	{
		// Objects come in the order they were made, so the ad objects precede the scene's own, and
		// only each object's first MonoBehaviour is asked.
		foreach (var script in Engine.Live().Select(g => g.GetComponent<MonoBehaviour>()).Where(s => s != null))
		{
			// DeclaredOnly leaves out methods inherited from MonoBehaviour; the typed numbers must
			// fit the method's parameters or Invoke throws.
			var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m != null)
			{
				Engine.Tap(() => m.Invoke(script, args));
				return;
			}
		}
		Console.WriteLine("No script here has " + method);
	}

	/// <summary>The scene's name and its active objects: locked buttons marked, texts and places shown.</summary>
	public static string Screen()
	{
		return Engine.sceneName + ": " + string.Join(", ", Engine.Live().Select(g =>
		{
			var button = g.GetComponent<Button>();
			var text = g.GetComponent<Text>();
			var at = g.transform.position;
			// For example, a stage button that is not interactable prints as "Stage2 (locked)" and
			// the spawn point as "SpawnPoint at (2, 0.5, -8)"; an object at the zero vector shows
			// no place.
			return g.name + (button != null && !button.interactable ? " (locked)" : "") + (text != null ? " \"" + text.text + "\"" : "")
				+ (at != default ? string.Format(CultureInfo.InvariantCulture, " at ({0}, {1}, {2})", at.x, at.y, at.z) : "");
		}));
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	static GameObject[] Objs(string name, int count, GameObject parent = null, bool active = false)
	{
		// Names start at 1, so index i holds name i+1: Objs("Stage", 5) gives Stage1 to Stage5.
		return Enumerable.Range(1, count).Select(i => Obj(name + i, parent, active)).ToArray();
	}

	static void Menu()
	{
		// Named after its script type, as the tests' Script lookup needs.
		var menu = Obj("MainMenu").AddComponent<MainMenu>();
		menu.RateUs = Obj("RateUs", null, false);
		menu.ExitDialog = Obj("ExitDialog", null, false);
		menu.LoadingObj = Obj("Loading", null, false);
		menu.RemoveAdsItem = new VirtualItem { Name = "Remove Ads", ItemKey = "remove_ads" };
	}

	static void Select()
	{
		var select = Obj("LevelSelect").AddComponent<LevelSelect>();
		select.Locked = true;
		select.Load_Screen = Obj("Loading", null, false);
		select.StageObj = Obj("Stages");
		select.StageButtons.AddRange(Objs("Stage", 5, select.StageObj, true).Select(g => g.AddComponent<Button>()));
		select.LevelObj = Obj("Holes", null, false);
		foreach (var hole in Objs("Hole", 20, select.LevelObj, true))
		{
			// This Open object is each hole's child at index 0.
			Obj("Open", hole);
			select.LevelButtons.Add(hole.AddComponent<Button>());
		}
		select.CharacterSelection = Obj("CharacterSelection", null, false);
		select.next = Obj("Next", select.CharacterSelection);
		select.prev = Obj("Prev", select.CharacterSelection, false);
		select.characters = Objs("Character", 6);
		select.FillBar = Obj("FillBar", select.Load_Screen).AddComponent<Slider>();
		select.SelCam = Obj("SelCam", null, false);
		Obj("Camera").tag = "CamRotate";
		Obj("Environment").tag = "Enr";
	}

	static void Course(string name)
	{
		var manager = Obj("LevelManager").AddComponent<LevelManager>();
		manager.PlayerMain = Obj("Ball");
		var dialogs = manager.Game_Elements = new Game_Dialogues();
		dialogs.LevelComplete = Obj("LevelComplete", null, false);
		dialogs.FinalComplete = Obj("FinalComplete", null, false);
		dialogs.LevelFailed = Obj("LevelFailed", null, false);
		dialogs.GameExit = Obj("GameExit", null, false);
		dialogs.Instruction_Panel = Obj("Instruction", null, false);
		dialogs.InstructionText = dialogs.Instruction_Panel.AddComponent<Text>();
		dialogs.LoadingScreen = Obj("Loading", null, false);
		dialogs.Timer = Obj("Timer", null, false);
		dialogs.Timer_txt = dialogs.Timer.AddComponent<Text>();
		var sfx = manager.SFX_Elements = new SFX_Objects();
		sfx.Background_SFX = Obj("Music");
		sfx.FXAudioSource = Obj("FX").AddComponent<AudioSource>();
		sfx.LevelCompleteSFX = new AudioClip { name = "LevelComplete" };
		sfx.LevelFailedSFX = new AudioClip { name = "LevelFailed" };
		sfx.CoundDownSFX = Obj("CountDown", null, false);
		var spawn = Obj("SpawnPoint").transform;
		spawn.position = new Vector3(2, 0.5f, -8);
		spawn.rotation = Quaternion.Euler(0, 90, 0);
		// Every course but Grass is time-based, and each course gets this single level.
		manager.Levels = new[] { new Level_Data { LevelObject = Obj("Hole", null, false), SpawnPoint = spawn, Objective = 1,
			isTimeBased = name != "Grass", LevelTime = 75, Instruction = "Putt the ball into the hole." } };
		manager.PlayersObj = Objs("Player", 6);
		foreach (var player in manager.PlayersObj)
			player.AddComponent<Animator>();
		manager.wonCam = Obj("WonCam", null, false);
		manager.RotatrAroundObj = Obj("RotateAround", null, false);
		manager.wonSprite = Objs("WonSprite", 5);
		manager.nextBtn = Obj("Next", dialogs.LevelComplete);
		manager.nextStageBtn = Obj("NextStage", dialogs.LevelComplete, false);
		manager.StageStatus = Obj("StageStatus", dialogs.LevelComplete, false);
		manager.GStatus = Obj("GStatus", dialogs.LevelComplete);
		Obj("GStatusText", manager.GStatus).AddComponent<Text>().text = "Hole complete!";
		Obj("Stick").tag = "Stick";
		var controller = Obj("Controller");
		controller.AddComponent<GameController>().Direction = Obj("Direction", controller);
		manager.Controller = controller;
	}
}
