/*
 * Caches the 15 achievement flags from saved data and unlocks achievements from progress checks.
 * Each check calls UnlockAchievement, which rereads the saved flag. Only if that flag was unset
 * does it mark the flag, spawn a banner prefab at the UI root and save the flag.
 * CheckGameCompleteAchievement reads the cache, so it only unlocks index 14 once indices 11 and 9
 * are set there.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class AchievementsManager : MonoBehaviour 
{
	private PlayerPrefsData playerPrefsData;
	
	private bool[] bAchievements = new bool[15];
	
	public GameObject unlockPrefab;

	
	private void Start()
	{
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		
		for (int i = 0; i < bAchievements.Length; i++)
		{
			bAchievements[i] = playerPrefsData.GetAchievementStatus(i);
		}
	}
	
	public void UnlockAchievement(int index)
	{
		// Rereading the saved flag keeps a repeat call from spawning a second banner.
		bAchievements[index] = playerPrefsData.GetAchievementStatus(index);
		if (!bAchievements[index])
		{
			bAchievements[index] = true;
		
			GameObject banner = Instantiate(unlockPrefab, GameObject.Find("UI Root").transform.position, unlockPrefab.transform.rotation) as GameObject;
			banner.GetComponent<AchievementUnlock>().UnlockAchievement(index);
			
			
			playerPrefsData.SetAchievementStatus(index, true);
		}
	}
	
	public void CheckLevelCompleteAchievements()
	{
		// Tiers are checked in order and stop at the first miss; e.g. level 5 unlocks 0 and 1,
		// then returns at the level-9 test.
		int level = GlobalVars.iCurrentLevel;
		
		if (level >= 0)  // first level
		{
			UnlockAchievement(0);
		}
		else return;
		
		if (level >= 2)
		{
			UnlockAchievement(1);
		}
		else return;
		
		if (level == 3 && GlobalVars.bSuperTruck)
		{
			UnlockAchievement(2);
		}
		
		if (level >= 9)
		{
			UnlockAchievement(6);
		}
		else return;
		
		if (level >= 29)
		{
			UnlockAchievement(11);
			CheckGameCompleteAchievement();
		}
	}
	
	public void CheckCoinAchievements()
	{
		if (playerPrefsData.GetCoinsCollected() >= 200)
		{
			UnlockAchievement(3);
		}
	}
	
	public void CheckStarAchievements()
	{
		int starCount = 0;
		
		// Counts tasks saved as done, three per level, over all levels; 30, 60 and 90 stars unlock
		// 7, 8 and 9.
		for (int i = 0; i < GlobalVars.iMaxLevel; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				if (playerPrefsData.GetTaskStatus(i, j) == 1)
				{
					starCount++;
				}
			}
		}
		if (starCount >= 30)
		{
			UnlockAchievement(7);
		}
		if (starCount >= 60)
		{
			UnlockAchievement(8);
		}
		if (starCount >= 90)
		{
			UnlockAchievement(9);
			CheckGameCompleteAchievement();
		}
	}
	
	public void CheckStuntAchievements()
	{
		int stunts = playerPrefsData.GetStuntsPerformed();
		
		if (stunts >= 100)
		{
			UnlockAchievement(13);
		}
	}
	
	public void CheckGameCompleteAchievement()
	{
		if (bAchievements[11] && bAchievements[9])
		{
			UnlockAchievement(14);
		}
	}
	
}
