/*
 * Runs the achievement banner. UnlockAchievement shows only the child matching the index, then a
 * coroutine slides the holder down to y -150, waits 1.5 seconds, slides it back up and destroys
 * the banner.
 */
using System;
using UnityEngine;
using System.Collections;
using Object = UnityEngine.Object;

public class AchievementUnlock : MonoBehaviour 
{

	public GameObject achievementHolder;
	private GameObject[] achievementObjects;
	
	
	
	private void Start()
	{
		// Kept across scene loads, so a level change does not cut the slide short; the coroutine
		// removes the object at the end.
		DontDestroyOnLoad(gameObject);
	}
	
	public void UnlockAchievement(int index)
	{
		
		achievementObjects = new GameObject[achievementHolder.transform.childCount];		
		for (int i = 0; i < achievementObjects.Length; i++)
		{
			achievementObjects[i] = achievementHolder.transform.GetChild(i).gameObject;
			achievementObjects[i].SetActive(false);
		}
		// index must be below the holder's child count.
		achievementObjects[index].SetActive(true);
		
		StartCoroutine(AchievementAnimation());
	}
	
	
	private IEnumerator AchievementAnimation()
	{
		// Slides 10 units per frame, so it stops at the first step at or below -150, and is then
		// set exactly on it.
		while (achievementHolder.transform.localPosition.y > -150)
		{
			achievementHolder.transform.localPosition -= new Vector3(0, 10, 0);
			yield return null;
		}
		achievementHolder.transform.localPosition = new Vector3(0, -150, 0);
		
		yield return new WaitForSeconds(1.5f);
		
		while (achievementHolder.transform.localPosition.y < 0)
		{
			achievementHolder.transform.localPosition += new Vector3(0, 10, 0);
			yield return null;
		}

		Destroy(gameObject);
		
	}
}
