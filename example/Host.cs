// Plays the host's part for the game's scripts: builds the scenes in code as the Unity scenes would hold them,
// and feeds the scripts the player's input and the horse's collisions, one command at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	static int level;
	/// <summary>
	/// The index of the hurdle the horse meets next. Only pass advances it, so fault and crash
	/// strike the hurdle that the following pass clears.
	/// </summary>
	static int nextHurdel;

	// What the main menu sets before a play, then the loading scene, whose Start loads GamePlayScene.
	public static void Begin(int chosenLevel, bool music)
	{
		level = chosenLevel;
		nextHurdel = 0;
		// Exactly one flag is true for levels 1 to 4, and any other number leaves all four false.
		Horse_Run.isLevel1 = level == 1;
		Horse_Run.isLevel2 = level == 2;
		Horse_Run.isLevel3 = level == 3;
		Horse_Run.isLevel4 = level == 4;
		Horse_Run.IsGameOver = false;
		Horse_Run.IsCongrulations = false;
		// The value is stored as 1 or 0, and the sound controller checks it before each play.
		PlayerPrefs.SetInt("IsMusicBtn", music ? 1 : 0);
		Application.platform = RuntimePlatform.Android;
		// Against the pause controller's 1024 by 768 layout, this size gives a GUI scale of 1.25
		// by 0.9375.
		Screen.width = 1280;
		Screen.height = 720;
		// LoadLevel only marks a scene as pending. At the end of a frame, Engine.Frame clears the
		// old objects and builds the pending scene from this table.
		Application.scenes["LoadingScene"] = () => new GameObject("Loading").AddComponent<LoadingScript>();
		Application.scenes["GamePlayScene"] = BuildGamePlayScene;
		Application.LoadLevel("LoadingScene");
		// This runs round(0.06 / 0.02) = 3 frames. A scene asked for during a frame is built only
		// at that frame's end, so each load costs a frame.
		Engine.Run(3 * Engine.step);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent?.transform;
		return child;
	}

	static GameObject Trigger<T>(GameObject parent, string name) where T : Component, new()
	{
		GameObject trigger = Child(parent, name);
		trigger.AddComponent<T>();
		return trigger;
	}

	// Fills a script's field by its name, as Unity fills it from the scene.
	static void Set(object script, string field, object value)
	{
		// GetField finds public instance fields only. An unknown name gives null there, and the
		// SetValue call then throws NullReferenceException.
		script.GetType().GetField(field).SetValue(script, value);
	}

	static GUITexture JumpTexture(string name, bool enabled)
	{
		GUITexture texture = new GameObject(name).AddComponent<GUITexture>();
		// Both jump textures share this rect, counted from the bottom left: x runs from 1100 to
		// 1240 and y from 40 to 180, so jump touches (1170, 110).
		texture.pixelInset = new Rect(1100, 40, 140, 140);
		texture.enabled = enabled;
		return texture;
	}

	static void BuildGamePlayScene()
	{
		GameObject sounds = new GameObject("StartUpSoundController");
		StartUpSoundController_Script controller = sounds.AddComponent<StartUpSoundController_Script>();
		foreach (string source in new[] { "buttonSound", "gameStartSound", "jumpSound", "fallSound", "faultSound", "winSound", "deathSound", "gamePlayBGMusic", "runningMusic" })
		{
			// Each name is both the child's name and the controller's field, so the console prints
			// lines such as "Sound: jumpSound plays".
			Set(controller, source, Child(sounds, source).AddComponent<AudioSource>());
		}
		GameObject player = new GameObject("Player");
		GameObject horse = Child(player, "Horse");
		horse.AddComponent<Animation>();
		horse.AddComponent<Collider>();
		Child(Child(Child(Child(horse, "Bip01"), "Bip01 Pelvis"), "Bip01 Spine"), "Bip01 Spine1");
		GameObject archer = Child(player, "Archer");
		archer.AddComponent<Animation>();
		Horse_Run run = new GameObject("GamePlay").AddComponent<Horse_Run>();
		run.Player = player;
		run.horse = horse.transform;
		run.archer = archer.transform;
		run.horseAnimations = new String[] { "horseIdle", "horseWalk", "horseIdleShake", "horseRun", "horseJump" };
		run.archerAnimations = new String[] { "idleHorse" };
		run.skin = new GUISkin();
		run.JumpTexture = JumpTexture("JumpTexture", true);
		run.JumpTexture_Clicker = JumpTexture("JumpTexture_Clicker", false);
		// Hurdles per level, indexed by level minus one. For example, level 2 gets 13 hurdles,
		// named Hurdel0 to Hurdel12.
		int[] hurdels = { 12, 13, 12, 12 };
		for (int n = 1; n <= 4; n++)
		{
			GameObject position = new GameObject("Level" + n + "Position");
			position.transform.position = new Vector3(500 * n, n, 0);
			Quaternion rotation = new Quaternion();
			rotation.eulerAngles = new Vector3(0, 90 * n, 0);
			position.transform.rotation = rotation;
			Set(run, "Level" + n + "Position", position);
			Set(run, "Road" + n, new GameObject("Road" + n));
			Set(run, "EnvLevel" + n, new GameObject("EnvLevel" + n));
			Set(run, "Level" + n + "CompleteTrigger", Trigger<IsLevelCompleteTrigger>(null, "Level" + n + "CompleteTrigger"));
			GameObject group = new GameObject("HurdelLevel" + n);
			Set(run, "HurdelLevel" + n, group);
			for (int i = 0; i < hurdels[n - 1]; i++)
			{
				GameObject hurdel = Child(group, "Hurdel" + i);
				Trigger<IsHurdelPassTrigger>(hurdel, "Pass");
				Trigger<IsFaultTrigger>(hurdel, "Rod");
				Trigger<IsGameOverTrigger>(hurdel, "Body");
			}
		}
		new GameObject("PauseController").AddComponent<PauseController_Script>().skin = run.skin;
	}

	static Horse_Run Run()
	{
		// This is null while no active Horse_Run exists, as in LoadingScene, and Shown checks for
		// that.
		return (Horse_Run)UnityEngine.Object.FindObjectOfType(typeof(Horse_Run));
	}

	static GameObject Field(string name)
	{
		return (GameObject)typeof(Horse_Run).GetField(name).GetValue(Run());
	}

	static void Click(string style)
	{
		// Only buttons drawn in the last frame's OnGUI can be found, so a button becomes clickable
		// one frame after it first appears.
		Drawn button = GUI.drawn.FirstOrDefault(d => d.kind == "Button" && d.style == style);
		if (button == null)
		{
			Console.WriteLine("No " + style + " button on the screen.");
			return;
		}
		// The drawn rect is measured from the top left and mousePosition from the bottom left, so
		// y is flipped. The pause button, centred at (1211.25, 51.5625) on a 1280 by 720 screen,
		// gives a mouse y of 668.4375.
		Input.mousePosition = new Vector3(button.rect.center.x, Screen.height - button.rect.center.y, 0);
		// In the first frame the mouse is pressed and clicked, so GUI.Button returns true. In the
		// second it is released, so the click does not count twice.
		Input.mouseHeld = Input.mouseClicked = true;
		Engine.Frame();
		Input.mouseHeld = Input.mouseClicked = false;
		Engine.Frame();
	}

	static void Enter(GameObject trigger)
	{
		Engine.Trigger(trigger, Run().horse.gameObject.GetComponent<Collider>());
		Engine.Frame();
	}

	static void Enter(string part)
	{
		// A hurdle index past the level's last hurdle makes Find return null, and .gameObject then
		// throws.
		Enter(Field("HurdelLevel" + level).transform.Find("Hurdel" + nextHurdel + "/" + part).gameObject);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0])
		{
			case "play":
				Click("Play");
				break;
			case "pause":
				Click("Pause");
				break;
			case "jump":
				Input.touches = new[] { new Touch { position = Run().JumpTexture.GetScreenRect().center } };
				Engine.Frame();
				Input.touches = new Touch[0];
				break;
			case "wait":
				// This runs round(seconds / 0.02) frames, so "wait 1.5" runs 75 frames. The
				// invariant culture reads a decimal point on any locale.
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "pass":
				Enter("Pass");
				nextHurdel++;
				break;
			case "fault":
				Enter("Rod");
				break;
			case "crash":
				Enter("Body");
				break;
			case "finish":
				Enter(Field("Level" + level + "CompleteTrigger"));
				break;
			case "back":
				Input.keys.Add(KeyCode.Escape);
				Engine.Frame();
				Input.keys.Clear();
				Engine.Frame();
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
	}

	// What the screen showed in the last frame.
	public static string Shown()
	{
		List<string> shown = GUI.drawn.Select(d => d.ToString()).ToList();
		Horse_Run run = Run();
		if (run != null)
		{
			shown.Add(run.JumpTexture.enabled ? "jump button" : run.JumpTexture_Clicker.enabled ? "jump button pressed" : "no jump button");
			shown.Add(String.Format(CultureInfo.InvariantCulture, "horse {0:0.00} above the road", run.horse.position.y - run.starty));
		}
		return Application.loadedLevelName + ": " + String.Join(", ", shown);
	}
}
