/*
 * Runs one round of the horse-jumping game. Start places the player, enables only the chosen
 * level's road, hurdles, scenery and finish trigger, and mounts the archer on the horse. Nothing
 * moves until the Play button in OnGUI sets gameStart and isJumpClick, which open the gate in
 * Update and the timer in FixedUpdate. Each frame, Update reads touch and mouse input for the jump
 * button, cross-fades horse and archer clips when newHorseAnimation is set, steps the jump, and
 * consumes the static flags raised by the trigger scripts to count faults and hurdles or end the
 * run. OnGUI turns the timer into the minutes and seconds that GetCash later prices.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Horse_Run : MonoBehaviour
{
	/// <summary>
	/// Reference resolution for the GUI: OnGUI scales everything laid out at 1024 by 768 to the
	/// real screen.
	/// </summary>
	float originalWidth;

	float originalHeight;

	Vector3 scale;

	public Transform archer;

	/// <summary>
	/// Archer clip names; Start blends only the first entry.
	/// </summary>
	public String[] archerAnimations;

	int curentAnimationID;

	String currentAnimationName;

	String previousAnimationName;

	public Transform horse;

	int currentHorseAnimationID;

	String currentHorseAnimationName;

	String previousHorseAnimationName;

	/// <summary>
	/// Horse clip names indexed by currentHorseAnimationID. Update looks up the name whenever
	/// newHorseAnimation is set, so every ID written must be a valid index.
	/// </summary>
	public String[] horseAnimations;

	/// <summary>
	/// A request flag, set together with a new currentHorseAnimationID and consumed and cleared by
	/// Update on its next gated frame.
	/// </summary>
	public bool newHorseAnimation;

	public GUISkin skin;

	[NonSerialized]
	public static bool gameStart;

	/// <summary>
	/// True while the horse is on the ground and may start a jump. It is cleared when a jump starts
	/// and set again by DoJumpDown on landing.
	/// </summary>
	public bool isJumpBtn;

	public bool isJump;

	public bool moveUp;

	public bool UpToDown;

	public bool horseRun;

	public bool horseJump;

	public bool horseWalk;

	/// <summary>
	/// The master gate for Update's game logic and the FixedUpdate timer; it stays false until Play
	/// is pressed.
	/// </summary>
	public bool isJumpClick;

	/// <summary>
	/// The horse's ground height, captured in Start and used as the baseline for each jump.
	/// </summary>
	public float starty;

	public bool collideANim;

	public bool LevelCOmplete;

	public bool isFaultCheck;

	[NonSerialized]
	public static int isFalutValue;

	public bool isHudelPassCheck;

	public int isHurdelPassValue;

	public GUITexture JumpTexture;

	public GUITexture JumpTexture_Clicker;

	public bool jumpBtn;

	/// <summary>
	/// Stays true while the button is held after a jump starts, so holding the button does not
	/// repeat the jump.
	/// </summary>
	public bool isJump2;

	/// <summary>
	/// Seconds of play, advanced only in FixedUpdate.
	/// </summary>
	public float timer;

	[NonSerialized]
	public static int minutes;

	[NonSerialized]
	public static int seconds;

	public bool isCashCalling;

	public bool isLevelDone;

	/// <summary>
	/// The running cash total, read from PlayerPrefs in Awake and written back by GetCash.
	/// </summary>
	public int oldcash;

	[NonSerialized]
	public static int currentCash;

	public GameObject Player;

	public GameObject Level1Position;

	public GameObject Level2Position;

	public GameObject Level3Position;

	public GameObject Level4Position;

	public GameObject Level1CompleteTrigger;

	public GameObject Level2CompleteTrigger;

	public GameObject Level3CompleteTrigger;

	public GameObject Level4CompleteTrigger;

	public GameObject Road1;

	public GameObject Road2;

	public GameObject Road3;

	public GameObject Road4;

	public GameObject HurdelLevel1;

	public GameObject HurdelLevel2;

	public GameObject HurdelLevel3;

	public GameObject HurdelLevel4;

	public GameObject EnvLevel1;

	public GameObject EnvLevel2;

	public GameObject EnvLevel3;

	public GameObject EnvLevel4;

	[NonSerialized]
	public static bool IsGameOver;

	[NonSerialized]
	public static bool IsCongrulations;

	[NonSerialized]
	public static bool GameOverGUI;

	[NonSerialized]
	public static bool isLevel1;

	[NonSerialized]
	public static bool isLevel2;

	[NonSerialized]
	public static bool isLevel3;

	[NonSerialized]
	public static bool isLevel4;

	public StartUpSoundController_Script startUpSoundController;

	/// <summary>
	/// Makes the jump sound and the music pause fire once per jump, on its first rising frame.
	/// </summary>
	public bool isjumping;

	public Horse_Run()
	{
		originalWidth = 1024f;
		originalHeight = 768f;
	}

	/// <summary>
	/// Resets per-run state before Start runs, including the static fields, which keep their values
	/// across scene loads. The saved cash total is read here once per load.
	/// </summary>
	public virtual void Awake()
	{
		gameStart = false;
		isJumpBtn = false;
		isJumpClick = false;
		collideANim = false;
		LevelCOmplete = false;
		isFaultCheck = false;
		isHudelPassCheck = false;
		isCashCalling = false;
		isLevelDone = false;
		isFalutValue = 0;
		isHurdelPassValue = 0;
		minutes = 0;
		seconds = 0;
		currentCash = 0;
		GameOverGUI = false;
		oldcash = PlayerPrefs.GetInt("totleCash");
	}

	public virtual void Start()
	{
		// Only one level block runs. If no isLevel flag is set, the player stays where it is and
		// no level objects are toggled. Level 1 copies only the position; levels 2 to 4 also copy
		// the rotation.
		if (isLevel1)
		{
			Player.transform.position = Level1Position.transform.position;
			Level1CompleteTrigger.SetActive(true);
			Level2CompleteTrigger.SetActive(false);
			Level3CompleteTrigger.SetActive(false);
			Level4CompleteTrigger.SetActive(false);
			Road1.SetActive(true);
			Road2.SetActive(false);
			Road3.SetActive(false);
			Road4.SetActive(false);
			HurdelLevel1.SetActive(true);
			HurdelLevel2.SetActive(false);
			HurdelLevel3.SetActive(false);
			HurdelLevel4.SetActive(false);
			EnvLevel1.SetActive(true);
			EnvLevel2.SetActive(false);
			EnvLevel3.SetActive(false);
			EnvLevel4.SetActive(false);
		}
		else if (isLevel2)
		{
			Player.transform.position = Level2Position.transform.position;
			Player.transform.rotation = Level2Position.transform.rotation;
			Level1CompleteTrigger.SetActive(false);
			Level2CompleteTrigger.SetActive(true);
			Level3CompleteTrigger.SetActive(false);
			Level4CompleteTrigger.SetActive(false);
			Road1.SetActive(false);
			Road2.SetActive(true);
			Road3.SetActive(false);
			Road4.SetActive(false);
			HurdelLevel1.SetActive(false);
			HurdelLevel2.SetActive(true);
			HurdelLevel3.SetActive(false);
			HurdelLevel4.SetActive(false);
			EnvLevel1.SetActive(false);
			EnvLevel2.SetActive(true);
			EnvLevel3.SetActive(false);
			EnvLevel4.SetActive(false);
		}
		else if (isLevel3)
		{
			Player.transform.position = Level3Position.transform.position;
			Player.transform.rotation = Level3Position.transform.rotation;
			Level1CompleteTrigger.SetActive(false);
			Level2CompleteTrigger.SetActive(false);
			Level3CompleteTrigger.SetActive(true);
			Level4CompleteTrigger.SetActive(false);
			Road1.SetActive(false);
			Road2.SetActive(false);
			Road3.SetActive(true);
			Road4.SetActive(false);
			HurdelLevel1.SetActive(false);
			HurdelLevel2.SetActive(false);
			HurdelLevel3.SetActive(true);
			HurdelLevel4.SetActive(false);
			EnvLevel1.SetActive(false);
			EnvLevel2.SetActive(false);
			EnvLevel3.SetActive(true);
			EnvLevel4.SetActive(false);
		}
		else if (isLevel4)
		{
			Player.transform.position = Level4Position.transform.position;
			Player.transform.rotation = Level4Position.transform.rotation;
			Level1CompleteTrigger.SetActive(false);
			Level2CompleteTrigger.SetActive(false);
			Level3CompleteTrigger.SetActive(false);
			Level4CompleteTrigger.SetActive(true);
			Road1.SetActive(false);
			Road2.SetActive(false);
			Road3.SetActive(false);
			Road4.SetActive(true);
			HurdelLevel1.SetActive(false);
			HurdelLevel2.SetActive(false);
			HurdelLevel3.SetActive(false);
			HurdelLevel4.SetActive(true);
			EnvLevel1.SetActive(false);
			EnvLevel2.SetActive(false);
			EnvLevel3.SetActive(false);
			EnvLevel4.SetActive(true);
		}
		// Blending both models to weight 1 gives them an initial pose. The names stored as
		// previous here are the ones Update fades out on its first clip change.
		curentAnimationID = 0;
		currentAnimationName = GetAnimationName(archerAnimations[0]);
		previousAnimationName = currentAnimationName;
		archer.animation.Blend(currentAnimationName, 1f);
		currentHorseAnimationID = 0;
		currentHorseAnimationName = horseAnimations[currentHorseAnimationID];
		previousHorseAnimationName = currentHorseAnimationName;
		horse.animation.Blend(currentHorseAnimationName, 1f);
		// Play then makes idleHorse the archer's active clip until Update's first cross-fade.
		archer.animation.Play("idleHorse");
		currentHorseAnimationName = horseAnimations[currentHorseAnimationID];
		horse.animation.Blend(currentHorseAnimationName, 1f);
		// Parents the archer to a spine bone of the horse rig, found by hierarchy path, so the
		// rider follows the horse's body. The offset and the 180, 90, 0 rotation are in that
		// bone's local space.
		archer.parent = horse.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1");
		archer.transform.localPosition = new Vector3(-0.4f, 1.45f, 0f);
		Quaternion quaternion = archer.transform.localRotation;
		quaternion.eulerAngles = new Vector3(180f, 90f, 0f);
		archer.transform.localRotation = quaternion;
		// Taken after the level placement above; DoJumpUp and DoJumpDown measure the jump from
		// this height.
		starty = horse.transform.position.y;
		// The sound controller is found by type and driven by SendMessage with method names, so
		// renaming those methods breaks the calls without a compile error.
		startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
		if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
		{
			startUpSoundController.SendMessage("playGameStartSound");
		}
	}

	/// <summary>
	/// Called for every active touch and for the held left mouse button. Any one of them inside the
	/// jump graphic's screen rect marks the button as pressed this frame.
	/// </summary>
	public virtual void MovementControl(Vector2 position)
	{
		if (JumpTexture.GetScreenRect().Contains(position))
		{
			jumpBtn = true;
		}
	}

	public virtual void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so timer grows in physics-step
		// increments. It stops while paused, after game over and after a win.
		if (isJumpClick && !(PauseController_Script.paused || IsGameOver || IsCongrulations))
		{
			timer += Time.deltaTime;
		}
	}

	public virtual void Update()
	{
		// All game logic below runs only after Play, and only while the game is not paused, lost
		// or won.
		if (isJumpClick && !(PauseController_Script.paused || IsGameOver || IsCongrulations))
		{
			// jumpBtn is rebuilt from the input each frame, so it means the button is currently
			// held, not that it was clicked.
			jumpBtn = false;
			for (int i = 0; i < Input.touchCount; i++)
			{
				MovementControl(Input.touches[i].position);
			}
			if (Input.GetMouseButton(0))
			{
				MovementControl(Input.mousePosition);
			}
			if (jumpBtn)
			{
				JumpTexture.enabled = false;
				JumpTexture_Clicker.enabled = true;
				// A jump starts only on a new press (isJump2 false) and only when the horse has
				// landed (isJumpBtn true). It starts the rise and requests horse clip index 4.
				if (!isJump2 && isJumpBtn)
				{
					moveUp = true;
					isJumpBtn = false;
					isJump2 = true;
					newHorseAnimation = true;
					currentHorseAnimationID = 4;
				}
			}
			else
			{
				JumpTexture.enabled = true;
				JumpTexture_Clicker.enabled = false;
				// Releasing the button re-arms the press detection.
				isJump2 = false;
			}
			bool syncArcherToHorse = false;
			if (newHorseAnimation)
			{
				currentHorseAnimationName = horseAnimations[currentHorseAnimationID];
				syncArcherToHorse = true;
				String archerAnimationName = "idleHorse";
				// horseIdleShoot is drawn with the horseIdle clip, so horseIdle is the name that
				// has to be faded out.
				switch (previousHorseAnimationName)
				{
					case "horseIdleShoot":
						{
							previousHorseAnimationName = "horseIdle";
							break;
						}
				}
				horse.animation.Blend(previousHorseAnimationName, 0f);
				switch (currentHorseAnimationName)
				{
					case "horseIdleShoot":
						{
							horse.animation.Blend("horseIdle", 1f);
							syncArcherToHorse = false;
							archerAnimationName = "idleHorseBowShoot";
							// The shoot clip restarts from the beginning and is not phase-matched
							// to the horse.
							archer.animation["idleHorseBowShoot"].time = 0;
							break;
						}
					default:
						{
							horse.animation.Blend(currentHorseAnimationName, 1f);
							// Copying normalizedTime keeps the new gait in phase with the old one.
							// For example, a switch made 40% through a walk cycle starts the run
							// at 40%.
							horse.animation[currentHorseAnimationName].normalizedTime = horse.animation[previousHorseAnimationName].normalizedTime;
							break;
						}
				}
				archer.animation.Blend(previousAnimationName, 0f);
				// Picks the archer clip that matches the horse clip. One-shot horse clips are
				// rewound to 0, which overrides the phase copy above. Names not listed keep the
				// idleHorse default.
				switch (currentHorseAnimationName)
				{
					case "horseIdle":
					case "horseIdleShake":
						{
							archerAnimationName = "idleHorse";
							break;
						}
					case "horseWalk":
						{
							archerAnimationName = "walkHorse";
							horseWalk = true;
							horseRun = false;
							break;
						}
					case "horseRun":
						{
							archerAnimationName = "runHorse";
							horseRun = true;
							horseWalk = false;
							break;
						}
					case "horseSpinRight":
						{
							archerAnimationName = "spinRightHorse";
							break;
						}
					case "horseSpinLeft":
						{
							archerAnimationName = "spinLeftHorse";
							break;
						}
					case "horseJump":
						{
							horse.animation[currentHorseAnimationName].normalizedTime = 0;
							archerAnimationName = "jumpHorse";
							horseJump = true;
							break;
						}
					case "horseTwoLegs":
						{
							horse.animation[currentHorseAnimationName].normalizedTime = 0;
							archerAnimationName = "archerHorseTwoLegs";
							break;
						}
					case "horseGetOn":
						{
							horse.animation[currentHorseAnimationName].normalizedTime = 0;
							archerAnimationName = "archerHorseGetOn";
							break;
						}
					case "horseGetOff":
						{
							horse.animation[currentHorseAnimationName].normalizedTime = 0;
							archerAnimationName = "archerHorseGetOff";
							break;
						}
				}
				if (syncArcherToHorse)
				{
					// Puts the rider at the same point in its cycle as the horse.
					archer.animation[archerAnimationName].normalizedTime = horse.animation[currentHorseAnimationName].normalizedTime;
				}
				archer.animation.Blend(archerAnimationName, 1f);
				previousAnimationName = archerAnimationName;
				previousHorseAnimationName = currentHorseAnimationName;
				// The coroutine clears horseJump as soon as it starts, so the wait runs once per
				// jump clip.
				if (horseJump)
				{
					StartCoroutine(DoWaitAfterJumpAnim());
				}
				newHorseAnimation = false;
			}
			// The jump sound and the running-music pause fire only on the first rising frame.
			if (moveUp)
			{
				if (!isjumping)
				{
					if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
					{
						startUpSoundController.SendMessage("playJumpSound");
					}
					startUpSoundController.SendMessage("setRunningMusicPause");
					isjumping = true;
				}
				DoJumpUp();
			}
			// isjumping is cleared on every descending frame, which re-arms the jump sound for the
			// next jump.
			if (UpToDown)
			{
				DoJumpDown();
				isjumping = false;
			}
			// On Android, the back key returns to the main menu.
			if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
			{
				Application.LoadLevel("MainMenuScene");
			}
			// A hurdle hit ends the run once: collideANim blocks repeats while the static flag
			// stays raised. It also requests horse clip index 0.
			if (IsGameOverTrigger.isHurdelCollide && !collideANim)
			{
				startUpSoundController.SendMessage("playFaultSound");
				collideANim = true;
				newHorseAnimation = true;
				currentHorseAnimationID = 0;
				IsGameOver = true;
			}
			// Runs once per run because of LevelCOmplete. Cash is paid before the outcome is
			// decided, so a finish with faults still adds its payout; for example, one fault at
			// 4:25 adds 750 and then sets IsGameOver. A fault-free finish unlocks the car key for
			// levels 1 to 3; level 4 unlocks none.
			if (IsLevelCompleteTrigger.isLevelCompleteCollide && !LevelCOmplete)
			{
				LevelCOmplete = true;
				GetCash();
				if (isFalutValue <= 0)
				{
					IsCongrulations = true;
					if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
					{
						startUpSoundController.SendMessage("playWinSound");
					}
					if (isLevel1)
					{
						if (PlayerPrefs.GetInt("car_1") == 0)
						{
							PlayerPrefs.SetInt("car_1", 1);
						}
					}
					else if (isLevel2)
					{
						if (PlayerPrefs.GetInt("car_2") == 0)
						{
							PlayerPrefs.SetInt("car_2", 1);
						}
					}
					else if (isLevel3)
					{
						if (PlayerPrefs.GetInt("car_3") == 0)
						{
							PlayerPrefs.SetInt("car_3", 1);
						}
					}
				}
				else
				{
					IsGameOver = true;
					if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
					{
						startUpSoundController.SendMessage("playDeathSound");
					}
				}
			}
			// Faults are ignored once the run has ended. The static flag is cleared and counted
			// only outside the 0.2 s cooldown.
			if (IsFaultTrigger.isFaultCollide && !IsGameOver && !IsCongrulations && !isFaultCheck)
			{
				IsFaultTrigger.isFaultCollide = false;
				isFaultCheck = true;
				isFalutValue++;
				StartCoroutine(DOWaitAfterFault());
			}
			// Hurdle passes are counted the same way, but they are still counted after the run has
			// ended.
			if (IsHurdelPassTrigger.isHurdelPassCollide && !isHudelPassCheck)
			{
				IsHurdelPassTrigger.isHurdelPassCollide = false;
				isHudelPassCheck = true;
				isHurdelPassValue++;
				StartCoroutine(DOWaitAfterHurdelPass());
			}
		}
		// This check sits outside the gate, so the jump graphics are hidden whenever the game is
		// paused, even before Play, and stay hidden after game over.
		if (PauseController_Script.paused || IsGameOver)
		{
			JumpTexture.enabled = false;
			JumpTexture_Clicker.enabled = false;
		}
	}

	public virtual void OnGUI()
	{
		// Scales the 1024 by 768 layout to the screen; a 2048 by 1536 screen gives a scale of 2,
		// 2. The previous matrix is restored at the end so later GUI code is not affected.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		Matrix4x4 previousMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.skin = skin;
		GUI.skin.button.fontSize = 30;
		if (gameStart && !(IsGameOver || PauseController_Script.paused || IsCongrulations))
		{
			// minutes and seconds are refreshed only while the run is live, so after the finish
			// they keep the last shown time, which GetCash uses. For example, a timer of 125.7
			// gives 2 and 5, shown as 2:05.
			minutes = Mathf.FloorToInt(timer / 60);
			seconds = Mathf.FloorToInt(timer - (minutes * 60));
			String time = String.Format("{0:0}:{1:00}", minutes, seconds);
			if (!GameOverGUI)
			{
				GUI.Label(new Rect(5, 70, 900, 900), "Time:      " + time);
				if (isLevel1)
				{
					// The hurdle total for each level is fixed here: 12, 13, 12 and 12.
					GUI.Label(new Rect(5, 123, 900, 900), "Hurdels: " + isHurdelPassValue + "/12");
				}
				else if (isLevel2)
				{
					GUI.Label(new Rect(5, 123, 900, 900), "Hurdels: " + isHurdelPassValue + "/13");
				}
				else if (isLevel3)
				{
					GUI.Label(new Rect(5, 123, 900, 900), "Hurdels: " + isHurdelPassValue + "/12");
				}
				else if (isLevel4)
				{
					GUI.Label(new Rect(5, 123, 900, 900), "Hurdels: " + isHurdelPassValue + "/12");
				}
				GUI.Label(new Rect(5, 172, 900, 900), "Faults:    " + isFalutValue);
			}
		}
		if (!gameStart)
		{
			GUI.Box(new Rect(0, 0, originalWidth, originalHeight), string.Empty, GUI.skin.GetStyle("Instructions"));
			// Play arms every gate at once: gameStart for the HUD, isJumpClick for Update and the
			// timer, and isJumpBtn for the first jump. It also requests horse clip index 3.
			if (GUI.Button(new Rect(scale.x + 370, scale.y + 570, 280, 57), string.Empty, GUI.skin.GetStyle("Play")))
			{
				gameStart = true;
				isJumpBtn = true;
				isJumpClick = true;
				newHorseAnimation = true;
				currentHorseAnimationID = 3;
				if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
				{
					startUpSoundController.SendMessage("playButtonSound");
				}
				startUpSoundController.SendMessage("setGamePlayBGMusic");
				startUpSoundController.SendMessage("setRunningMusic");
			}
		}
		GUI.matrix = previousMatrix;
	}

	/// <summary>
	/// Returns the name unchanged.
	/// </summary>
	public virtual String GetAnimationName(String animationName)
	{
		return animationName;
	}
}
