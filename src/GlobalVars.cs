/*
 * Static state shared across scenes: the chosen level and rider, the race result, money earned
 * this level, and the active special mode with its targets. Start keeps this object alive across
 * scene loads.
 */
using UnityEngine;


public class GlobalVars : MonoBehaviour {
	public const int iMaxLevel = 30;
	public static int iCurrentLevel = -1;
	public static int iSelectedRider = -1;
	public const int iFirstLevelSceneNum = 5;
	public static bool bRespawn = false;
	public static int raceEndPos = 0;
	public static int iLevelMoney = 0;


	// Special unlockables
	public static bool bSuperTruck = false;
	public static bool bCrushCars = false;
	public static bool bLongJump = false;

	public static int crushTarget = 0;
	public static int crushCurrent = 0;

	public static float jumpTarget = 0;
	public static float jumpCurrent = 0;

	void Start(){
		DontDestroyOnLoad (gameObject);
	}

}
