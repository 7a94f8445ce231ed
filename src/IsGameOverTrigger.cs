/*
 * Ends the run on hurdle contact. On this instance's first entry it pauses the running music and
 * plays the death sound. Every entry raises the shared static isHurdelCollide, which
 * Horse_Run.Update turns into game over.
 */
using System;
using UnityEngine;

[Serializable]
public class IsGameOverTrigger : MonoBehaviour
{
	[NonSerialized]
	public static bool isHurdelCollide;

	public StartUpSoundController_Script startUpSoundController;

	public bool isMusic;

	public IsGameOverTrigger()
	{
	}

	public virtual void Start()
	{
		isHurdelCollide = false;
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
			print("OnTrigger Enter");
			isMusic = true;
			startUpSoundController.SendMessage("setRunningMusicPause");
			if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
			{
				startUpSoundController.SendMessage("playDeathSound");
			}
		}
		isHurdelCollide = true;
	}
}
