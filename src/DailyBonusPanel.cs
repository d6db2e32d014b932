/*
 * Marks one day panel as claimed or locked by comparing the number after the first five name
 * characters with the streak day that DailyBonus computed; e.g. with iBonusDays 2, panels 0 to 2
 * show claimed.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class DailyBonusPanel : MonoBehaviour 
{
	private PlayerPrefsData playerPrefsData;
	
	private GameObject claimed;
	private GameObject locked;
	
	private int panelNum;
	
	
	
	private void Start()
	{
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		
		panelNum = int.Parse(name.Remove(0, 5));
		
		locked = transform.GetChild(0).gameObject;
		claimed = transform.GetChild(1).gameObject;
		
		locked.SetActive(false);
		claimed.SetActive(false);
		
		if (panelNum <= DailyBonus.iBonusDays)
		{
			claimed.SetActive(true);
		}
		else if (panelNum > DailyBonus.iBonusDays)
		{
			locked.SetActive(true);
		}
	}
	
}
