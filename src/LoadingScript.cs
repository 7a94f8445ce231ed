/*
 * Logs the current scene's name, then starts loading GamePlayScene in the background.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingScript : MonoBehaviour
{
	public LoadingScript()
	{
	}

	public virtual void Start()
	{
		Debug.Log(Application.loadedLevelName);
		Application.LoadLevelAsync("GamePlayScene");
	}
}
