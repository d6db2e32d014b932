/*
 * When enabled, shows either the unlocked or the locked child of an achievement slot, using the
 * saved status of the slot whose 1-based number follows the first 11 name characters.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AchievementMenuObject : MonoBehaviour 
{
	private int achievementNum;
	private GameObject unlocked;
	private GameObject locked;

	private void OnEnable()
	{
		achievementNum = int.Parse(name.Remove(0, 11));
		unlocked = transform.GetChild(0).gameObject;
		locked = transform.GetChild(1).gameObject;
		
		unlocked.SetActive(false);
		locked.SetActive(false);
		
		if (GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetAchievementStatus(achievementNum - 1))
		{
			unlocked.SetActive(true);
		}
		else
		{
			locked.SetActive(true);
		}
	}
		
}
