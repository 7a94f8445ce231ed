/*
 * Flags a fault for Horse_Run when a collider enters this trigger. The fault sound plays only on
 * this instance's first entry. After 0.2 s, the shared static isFaultCollide is raised for
 * Horse_Run.Update to count and clear.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class IsFaultTrigger : MonoBehaviour
{
	[NonSerialized]
	public static bool isFaultCollide;

	public StartUpSoundController_Script startUpSoundController;

	public bool isMusic;

	public IsFaultTrigger()
	{
	}

	public virtual void Start()
	{
		isFaultCollide = false;
		startUpSoundController = (StartUpSoundController_Script)FindObjectOfType(typeof(StartUpSoundController_Script));
		isMusic = false;
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (!isMusic)
		{
			isMusic = true;
			if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
			{
				startUpSoundController.SendMessage("playFaultSound");
			}
		}
		yield return new WaitForSeconds(0.2f);
		isFaultCollide = true;
	}
}
