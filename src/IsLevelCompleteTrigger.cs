/*
 * Marks the finish. On this instance's first entry it pauses the gameplay and running music. Every
 * entry raises the shared static isLevelCompleteCollide, which Horse_Run.Update and GetCash read;
 * Start resets it when the scene loads.
 */
using System;
using UnityEngine;

[Serializable]
public class IsLevelCompleteTrigger : MonoBehaviour
{
	[NonSerialized]
	public static bool isLevelCompleteCollide;

	public bool iscallingMethod;

	public StartUpSoundController_Script startUpSoundController;

	public bool isMusic;

	public IsLevelCompleteTrigger()
	{
	}

	public virtual void Start()
	{
		isLevelCompleteCollide = false;
		iscallingMethod = false;
		startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
		isMusic = false;
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!isMusic)
		{
			isMusic = true;
			print("islevl complete Enter");
			startUpSoundController.SendMessage("setGamePlayBGMusicPause");
			startUpSoundController.SendMessage("setRunningMusicPause");
		}
		isLevelCompleteCollide = true;
	}
}
