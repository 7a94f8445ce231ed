/*
 * Handles the horse's jump motion, two short cooldowns after scoring events, and the cash paid at
 * the finish. These members are called from Update in the other part of Horse_Run. A jump rises
 * until the horse is 3 units above starty, then falls until it is back at starty, where it snaps
 * into place and the jump flags are re-armed. The two 0.2 s coroutines reopen fault and hurdle
 * counting after each hit. GetCash turns the fault count and the minutes and seconds last shown by
 * OnGUI into a payout and adds it to the saved total.
 */
using UnityEngine;
using System.Collections;

public partial class Horse_Run : MonoBehaviour
{
	/// <summary>
	/// Update starts this when the chosen horse clip is named horseJump. It clears horseJump at
	/// once, so the clip switch does not start it again. After 1 s it asks Update for horse clip
	/// index 3, the same index the Play button starts with, and restores the running music.
	/// </summary>
	public virtual IEnumerator DoWaitAfterJumpAnim()
	{
		horseJump = false;
		yield return new WaitForSeconds(1f);
		newHorseAnimation = true;
		if (PlayerPrefs.GetInt("IsMusicBtn") == 1)
		{
			startUpSoundController.SendMessage("playFallSound");
		}
		startUpSoundController.SendMessage("setRunningMusic");
		currentHorseAnimationID = 3;
	}

	/// <summary>
	/// Ends the fault cooldown 0.2 s after a counted fault. While isFaultCheck is set, Update
	/// leaves IsFaultTrigger.isFaultCollide raised, so a hit during the window is counted when the
	/// window closes rather than dropped.
	/// </summary>
	public virtual IEnumerator DOWaitAfterFault()
	{
		yield return new WaitForSeconds(0.2f);
		isFaultCheck = false;
	}

	/// <summary>
	/// The same 0.2 s cooldown for hurdle passes; it reopens counting in Update.
	/// </summary>
	public virtual IEnumerator DOWaitAfterHurdelPass()
	{
		yield return new WaitForSeconds(0.2f);
		isHudelPassCheck = false;
	}

	public virtual void DoJumpUp()
	{
		// Called every frame while moveUp is set. The horse rises at 4 units per second scaled by
		// frame time. At 3 units above the ground height recorded in Start, it hands over to the
		// descent.
		horse.transform.Translate(Vector3.up * 4 * Time.deltaTime);
		if (horse.transform.position.y >= (starty + 3))
		{
			moveUp = false;
			UpToDown = true;
		}
	}

	public virtual void DoJumpDown()
	{
		// The horse falls at 6 units per second, faster than it rose. If it drops below starty it
		// is snapped back to that height, and only then are isJumpBtn and isJumpClick set, so
		// Update accepts the next jump.
		horse.transform.Translate(Vector3.down * 6 * Time.deltaTime);
		if (horse.transform.position.y < starty)
		{
			horse.transform.position = new Vector3(horse.transform.position.x, starty, horse.transform.position.z);
			UpToDown = false;
			isJumpClick = true;
			isJumpBtn = true;
		}
	}

	public virtual void GetCash()
	{
		// Pays only after the level-complete trigger has fired; otherwise the payout is 0 and the
		// saved total is untouched. The branch is picked by fault count, then by the time shown on
		// screen, where seconds runs from 0 to 59.
		if (IsLevelCompleteTrigger.isLevelCompleteCollide)
		{
			switch (isFalutValue)
			{
				case 0:
					{
						// With no faults, read the tiers top down. 4:20 or less pays 1000, 4:21 to
						// 4:30 pays 950 and 4:31 to 4:50 pays 900. The rest of minute 4 pays 850,
						// 5:00 to 5:30 pays 800, the rest of minute 5 pays 700, and 6:00 or later
						// pays 500. The minutes < 4 parts of the later tests never match, because
						// the first test already takes those times.
						if (minutes < 4 || (minutes == 4 && seconds <= 20))
						{
							currentCash = 1000;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 30))
						{
							currentCash = 950;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 50))
						{
							currentCash = 900;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 60))
						{
							currentCash = 850;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 30))
						{
							currentCash = 800;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 60))
						{
							currentCash = 700;
						}
						else
						{
							currentCash = 500;
						}
						break;
					}
				case 1:
					{
						print("case 1 minutes : secondes --" + minutes + ":" + seconds);
						// One fault uses the same time bands, paying 800 down to 400.
						if (minutes < 4 || (minutes == 4 && seconds <= 20))
						{
							currentCash = 800;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 30))
						{
							currentCash = 750;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 50))
						{
							currentCash = 700;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 60))
						{
							currentCash = 650;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 30))
						{
							currentCash = 600;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 60))
						{
							currentCash = 500;
						}
						else
						{
							currentCash = 400;
						}
						break;
					}
				case 2:
					{
						print("case 2 minutes : secondes --" + minutes + ":" + seconds);
						// Two faults use the same bands except that 4:31 to 4:40 pays 600 and 4:41
						// to 4:59 pays 550, falling to 300 after six minutes.
						if (minutes < 4 || (minutes == 4 && seconds <= 20))
						{
							currentCash = 700;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 30))
						{
							currentCash = 650;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 40))
						{
							currentCash = 600;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 60))
						{
							currentCash = 550;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 30))
						{
							currentCash = 500;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 60))
						{
							currentCash = 400;
						}
						else
						{
							currentCash = 300;
						}
						break;
					}
				case 3:
					{
						print("case 3 minutes : secondes --" + minutes + ":" + seconds);
						// Three faults: the top tier ends at 3:20, so everything from 3:21 to 4:30
						// pays 550. For example, 3:45 fails the first test and matches minutes < 4
						// in the second.
						if (minutes < 3 || (minutes == 3 && seconds <= 20))
						{
							currentCash = 600;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 30))
						{
							currentCash = 550;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 40))
						{
							currentCash = 500;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 60))
						{
							currentCash = 450;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 30))
						{
							currentCash = 400;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 60))
						{
							currentCash = 300;
						}
						else
						{
							currentCash = 200;
						}
						break;
					}
				default:
					{
						// Four or more faults, or any other value, land here. Tiers run from 500
						// for 4:20 or less down to 100 for six minutes or more.
						print("case default isFalutValue" + isFalutValue);
						if (minutes < 4 || (minutes == 4 && seconds <= 20))
						{
							currentCash = 500;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 40))
						{
							currentCash = 450;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 50))
						{
							currentCash = 400;
						}
						else if (minutes < 4 || (minutes == 4 && seconds <= 60))
						{
							currentCash = 350;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 30))
						{
							currentCash = 300;
						}
						else if (minutes < 5 || (minutes == 5 && seconds <= 60))
						{
							currentCash = 200;
						}
						else
						{
							currentCash = 100;
						}
						break;
					}
			}
			// oldcash was loaded from the saved total in Awake, so the payout is added and written
			// straight back. A second call would add it twice, which Update prevents with its
			// LevelCOmplete flag.
			oldcash += currentCash;
			PlayerPrefs.SetInt("totleCash", oldcash);
			print("currentCash " + currentCash);
			print("currentCash " + PlayerPrefs.GetInt("totleCash"));
		}
		else
		{
			currentCash = 0;
		}
	}

	public virtual void LevelComplete()
	{
		if (IsLevelCompleteTrigger.isLevelCompleteCollide)
		{
		}
	}
}
