// The game's jobs, run through the example's scene and commands. The game keeps its state in statics: one class, one test at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game as the example's host does, with Host.Begin and Host.Command, then checks the
/// loaded scene, the fields of the scene's Horse_Run, the GUI drawn in the last frame, the sound
/// lines on the console and the saved ints. The constructor captures the console and empties
/// PlayerPrefs with no file behind it. Begin can be called again within one test to start another
/// run; PlayerPrefs are not reopened in between, so cash earned by the first run is still counted
/// when the second one pays.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Holds everything the game writes, such as the "Sound: ... plays" lines and the loading
	/// scene's output, for the assertions to search.
	/// </summary>
	StringWriter console = new StringWriter();

	public GameTests()
	{
		Console.SetOut(console);
		// A null path clears the stored ints and leaves no file, so SetInt keeps values in memory
		// and writes nothing to disk.
		PlayerPrefs.Open(null);
	}

	/// <summary>
	/// Sends each command in order after starting the level, then returns the Horse_Run found in
	/// the loaded scene.
	/// </summary>
	static Horse_Run Begin(int level, bool music, params string[] commands)
	{
		Host.Begin(level, music);
		foreach (string command in commands)
		{
			Host.Command(command);
		}
		return (Horse_Run)UnityEngine.Object.FindObjectOfType(typeof(Horse_Run));
	}

	static string[] Shown()
	{
		return GUI.drawn.Select(d => d.ToString()).ToArray();
	}

	/// <summary>
	/// Measured from the run's starting y, so 0 means the horse is on the ground.
	/// </summary>
	static float Height(Horse_Run run)
	{
		return run.horse.position.y - run.starty;
	}

	[Fact]
	public void TheLoadingSceneLoadsTheGamePlayScene()
	{
		Host.Begin(1, false);
		// By the time Begin returns, the loading scene has already handed over to the play scene,
		// and the loading scene's name was the first thing printed.
		Assert.Equal("GamePlayScene", Application.loadedLevelName);
		Assert.StartsWith("LoadingScene", console.ToString());
	}

	[Fact]
	public void TheChosenLevelIsSetUp()
	{
		Horse_Run run = Begin(3, false);
		Assert.Equal(run.Level3Position.transform.position, run.Player.transform.position);
		Assert.Equal(run.Level3Position.transform.rotation, run.Player.transform.rotation);
		Assert.Equal(new[] { false, false, true, false }, new[] { run.Road1, run.Road2, run.Road3, run.Road4 }.Select(o => o.activeSelf));
		Assert.Equal(new[] { false, false, true, false }, new[] { run.HurdelLevel1, run.HurdelLevel2, run.HurdelLevel3, run.HurdelLevel4 }.Select(o => o.activeSelf));
		Assert.Equal(new[] { false, false, true, false }, new[] { run.EnvLevel1, run.EnvLevel2, run.EnvLevel3, run.EnvLevel4 }.Select(o => o.activeSelf));
		Assert.Equal(new[] { false, false, true, false }, new[] { run.Level1CompleteTrigger, run.Level2CompleteTrigger, run.Level3CompleteTrigger, run.Level4CompleteTrigger }.Select(o => o.activeSelf));
		Assert.Same(run.horse.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1"), run.archer.parent);
	}

	[Fact]
	public void PlayLeavesTheInstructionsForTheHudAndStartsTheMusicOnlyWhenItIsOn()
	{
		Begin(1, true);
		Assert.Equal(new[] { "Box [Instructions]", "Button [Play]" }, Shown());
		Host.Command("play");
		Assert.Equal(new[] { "Label \"Time:      0:00\"", "Label \"Hurdels: 0/12\"", "Label \"Faults:    0\"", "Button [Pause]" }, Shown());
		Assert.Contains("Sound: gamePlayBGMusic plays", console.ToString());
		console.GetStringBuilder().Clear();
		Begin(1, false, "play");
		Assert.DoesNotContain("Sound:", console.ToString());
	}

	[Fact]
	public void TheHorseJumpsUpThreeAndLandsAndAPressInTheAirDoesNothing()
	{
		Horse_Run run = Begin(1, true, "play", "jump");
		Assert.True(run.JumpTexture_Clicker.enabled && !run.JumpTexture.enabled);
		float top = 0;
		// Forty-five single-frame waits, 0.9 s in all, record the highest point reached during the
		// jump.
		for (int i = 0; i < 45; i++)
		{
			Host.Command("wait 0.02");
			top = Math.Max(top, Height(run));
		}
		// It turns down in the frame in which it passes starty + 3.
		Assert.InRange(top, 3f - 6 * Engine.step, 3f + 4 * Engine.step);
		Assert.False(run.JumpTexture_Clicker.enabled);
		Host.Command("jump");
		// Height 0 after this wait shows that the press made while still in the air started no new
		// jump.
		Host.Command("wait 0.4");
		Assert.Equal(0, Height(run));
		Assert.Contains("Sound: jumpSound plays", console.ToString());
	}

	[Fact]
	public void TheHudShowsTimeHurdelsByLevelAndFaults()
	{
		// At 64.5 s the clock shows 1:04, and level 2 counts 13 hurdles where levels 1, 3 and 4
		// count 12.
		Horse_Run run = Begin(2, false, "play", "wait 64.5");
		Assert.Equal(new[] { "Label \"Time:      1:04\"", "Label \"Hurdels: 0/13\"", "Label \"Faults:    0\"" }, Shown().Take(3));
		Begin(4, false, "play");
		Assert.Contains("Label \"Hurdels: 0/12\"", Shown());
	}

	[Fact]
	public void HurdelPassesAreCountedTwoCloseTogetherToo()
	{
		// The two passes have no wait between them, yet both are counted.
		Begin(3, false, "play", "pass", "pass", "wait 0.5");
		Assert.Contains("Label \"Hurdels: 2/12\"", Shown());
	}

	[Fact]
	public void KnockedRodsAreCountedAsFaults()
	{
		Begin(1, true, "play", "fault", "wait 0.3");
		Assert.Contains("Label \"Faults:    1\"", Shown());
		Host.Command("pass");
		Host.Command("fault");
		Host.Command("wait 0.3");
		Assert.Contains("Label \"Faults:    2\"", Shown());
		Assert.Contains("Sound: faultSound plays", console.ToString());
	}

	[Fact]
	public void ACrashEndsTheRunAndStopsTheClock()
	{
		Horse_Run run = Begin(1, true, "play", "wait 1", "crash");
		float timer = run.timer;
		Host.Command("wait 1");
		Assert.True(Horse_Run.IsGameOver);
		// The timer keeps the value it had at the crash.
		Assert.Equal(timer, run.timer);
		Assert.False(run.JumpTexture.enabled || run.JumpTexture_Clicker.enabled);
		Assert.Empty(Shown());
		Assert.Contains("Sound: deathSound plays", console.ToString());
	}

	[Fact]
	public void ACleanFinishPaysTheTimeTableAndUnlocksTheCarAFaultedOneEndsInGameOver()
	{
		// A clean level 2 finish after about 2 s pays 1000, taking 100 to 1100, and unlocks car_2.
		PlayerPrefs.SetInt("totleCash", 100);
		Begin(2, true, "play", "wait 2", "finish");
		Assert.True(Horse_Run.IsCongrulations);
		Assert.Equal(1100, PlayerPrefs.GetInt("totleCash"));
		Assert.Equal(1, PlayerPrefs.GetInt("car_2"));
		Assert.Contains("Sound: winSound plays", console.ToString());
		// One fault at about 2.5 s pays 800, taking the total to 1900, but the run ends in game
		// over and car_3 stays locked.
		Begin(3, false, "play", "wait 2", "fault", "wait 0.5", "finish");
		Assert.True(Horse_Run.IsGameOver && !Horse_Run.IsCongrulations);
		Assert.Equal(1900, PlayerPrefs.GetInt("totleCash"));
		Assert.Equal(0, PlayerPrefs.GetInt("car_3"));
	}

	[Fact]
	public void PauseStopsTheClockAndTheJumpUntilItIsPressedAgain()
	{
		Horse_Run run = Begin(1, false, "play", "wait 1", "pause");
		float timer = run.timer;
		Host.Command("jump");
		Host.Command("wait 1");
		Assert.Equal(timer, run.timer);
		Assert.Equal(0, Height(run));
		Assert.Equal(new[] { "Button [Pause]" }, Shown());
		Assert.False(run.JumpTexture.enabled || run.JumpTexture_Clicker.enabled);
		Host.Command("pause");
		Host.Command("jump");
		// After unpausing, a single jump command is enough to move both the clock and the horse.
		Assert.True(run.timer > timer && Height(run) > 0);
	}

	[Fact]
	public void TheBackKeyOnThePhoneLoadsTheMainMenu()
	{
		Begin(1, false, "play", "back");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void GetCashPaysByFaultsAndTime()
	{
		Horse_Run run = Begin(1, false);
		// Each time pairs with the same column of every cash row; for example, 2 faults at 4:25
		// must pay 650.
		int[,] times = { { 1, 45 }, { 4, 10 }, { 4, 25 }, { 4, 35 }, { 4, 45 }, { 4, 55 }, { 5, 10 }, { 5, 45 }, { 6, 0 } };
		int[][] cash =
		{
			new[] { 1000, 1000, 950, 900, 900, 850, 800, 700, 500 },
			new[] { 800, 800, 750, 700, 700, 650, 600, 500, 400 },
			new[] { 700, 700, 650, 600, 550, 550, 500, 400, 300 },
			new[] { 600, 550, 550, 500, 450, 450, 400, 300, 200 },
			new[] { 500, 500, 450, 450, 400, 350, 300, 200, 100 },
		};
		// GetCash pays only while this flag is set; once it is cleared, the last check expects 0.
		IsLevelCompleteTrigger.isLevelCompleteCollide = true;
		for (int faults = 0; faults < 5; faults++)
		{
			for (int t = 0; t < 9; t++)
			{
				// The statics are set directly, so no run has to be played to reach each case.
				Horse_Run.isFalutValue = faults;
				Horse_Run.minutes = times[t, 0];
				Horse_Run.seconds = times[t, 1];
				run.GetCash();
				Assert.True(cash[faults][t] == Horse_Run.currentCash, faults + " faults at " + times[t, 0] + ":" + times[t, 1]);
			}
		}
		IsLevelCompleteTrigger.isLevelCompleteCollide = false;
		run.GetCash();
		Assert.Equal(0, Horse_Run.currentCash);
	}
}
