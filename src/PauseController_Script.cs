/*
 * Shows a pause button during a run that is not yet over and flips the static paused flag on each
 * click; Awake clears the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseController_Script : MonoBehaviour
{
	[NonSerialized]
	public static bool paused;

	public GUISkin skin;

	public PauseController_Script()
	{
	}

	public virtual void Awake()
	{
		paused = false;
	}

	public virtual void OnGUI()
	{
		// Scales the 1024 by 768 layout to the screen, so at 1280 by 720 the scale is 1.25 by
		// 0.9375.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024f, Screen.height / 768f, 1));
		GUI.skin = skin;
		if (Horse_Run.gameStart && !(Horse_Run.IsGameOver || Horse_Run.IsCongrulations))
		{
			if (GUI.Button(new Rect(924, 10, 90, 90), string.Empty, GUI.skin.GetStyle("Pause")))
			{
				paused = !paused;
			}
		}
	}
}
