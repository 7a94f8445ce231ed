/*
 * Holds the game's nine sound sources and plays one on request only when the IsMusicBtn preference
 * is 1. The two pause calls act whatever that setting holds.
 */
using System;
using UnityEngine;

[Serializable]
public class StartUpSoundController_Script : MonoBehaviour
{
	public AudioSource buttonSound;

	public AudioSource gameStartSound;

	public AudioSource jumpSound;

	public AudioSource fallSound;

	public AudioSource faultSound;

	public AudioSource winSound;

	public AudioSource deathSound;

	public AudioSource gamePlayBGMusic;

	public AudioSource runningMusic;

	public StartUpSoundController_Script()
	{
	}

	void PlaySound(AudioSource sound)
	{
		// A missing IsMusicBtn key reads as 0, so sound stays off until the key is set to 1.
		if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
		{
			sound.Play();
		}
	}

	public virtual void playButtonSound()
	{
		PlaySound(buttonSound);
	}

	public virtual void playGameStartSound()
	{
		PlaySound(gameStartSound);
	}

	public virtual void playJumpSound()
	{
		PlaySound(jumpSound);
	}

	public virtual void playFallSound()
	{
		PlaySound(fallSound);
	}

	public virtual void playFaultSound()
	{
		PlaySound(faultSound);
	}

	public virtual void playWinSound()
	{
		PlaySound(winSound);
	}

	public virtual void playDeathSound()
	{
		PlaySound(deathSound);
	}

	public virtual void setGamePlayBGMusic()
	{
		PlaySound(gamePlayBGMusic);
	}

	public virtual void setGamePlayBGMusicPause()
	{
		// This skips the IsMusicBtn check, so it pauses even with music off.
		gamePlayBGMusic.Pause();
	}

	public virtual void setRunningMusic()
	{
		PlaySound(runningMusic);
	}

	public virtual void setRunningMusicPause()
	{
		runningMusic.Pause();
	}
}
