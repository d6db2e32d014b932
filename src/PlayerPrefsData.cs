using System;
using UnityEngine;

/// <summary>
/// Saved progress on the persistent Cake object; every getter and setter goes straight to
/// PlayerPrefs, so the values hold across scenes and runs.
/// </summary>
public class PlayerPrefsData : MonoBehaviour {

	/// <summary>
	/// Number of daily bonus panels; the streak stays on the last one.
	/// </summary>
	public const int iMaxBonusDays = 5;

	/// <summary>
	/// Loads the saved volume levels into SoundEffects before its Start applies them; full volume
	/// when none is saved.
	/// </summary>
	void Awake () {
		SoundEffects.fMusicLevel = GetMusicLevel ();
		SoundEffects.fSoundLevel = GetSoundLevel ();
	}

	public int GetTotalMoney(){
		return PlayerPrefs.GetInt ("TotalMoney", 0);
	}

	public void IncrementTotalMoney(int value){
		PlayerPrefs.SetInt ("TotalMoney", GetTotalMoney () + value);
	}

	public int GetUnlockedLevelCount(){
		return PlayerPrefs.GetInt ("UnlockedLevelCount", 0);
	}

	/// <summary>
	/// Only ever rises, so replaying an earlier level never locks later ones.
	/// </summary>
	public void SetUnlockedLevelCount(int value){
		if (value > GetUnlockedLevelCount ())
			PlayerPrefs.SetInt ("UnlockedLevelCount", value);
	}

	/// <summary>
	/// 1 when the star task in this slot of this level is done, else 0.
	/// </summary>
	public int GetTaskStatus(int level, int slot){
		return PlayerPrefs.GetInt ("Task_" + level + "_" + slot, 0);
	}

	public void SetTaskStatus(int level, int slot, int value){
		PlayerPrefs.SetInt ("Task_" + level + "_" + slot, value);
	}

	public int GetStarCount(int level){
		int stars = 0;
		for (int i = 0; i < 3; i++) {
			if (GetTaskStatus (level, i) == 1)
				stars++;
		}
		return stars;
	}

	public bool GetAchievementStatus(int index){
		return PlayerPrefs.GetInt ("Achievement_" + index, 0) == 1;
	}

	public void SetAchievementStatus(int index, bool value){
		PlayerPrefs.SetInt ("Achievement_" + index, value ? 1 : 0);
	}

	public int GetCoinsCollected(){
		return PlayerPrefs.GetInt ("CoinsCollected", 0);
	}

	public void IncrementCoinsCollected(){
		PlayerPrefs.SetInt ("CoinsCollected", GetCoinsCollected () + 1);
	}

	public int GetStuntsPerformed(){
		return PlayerPrefs.GetInt ("StuntsPerformed", 0);
	}

	public void IncrementStuntsPerformed(){
		PlayerPrefs.SetInt ("StuntsPerformed", GetStuntsPerformed () + 1);
	}

	public int GetLastSlotLevel(){
		return PlayerPrefs.GetInt ("LastSlotLevel", 0);
	}

	public void SetLastSlotLevel(int value){
		PlayerPrefs.SetInt ("LastSlotLevel", value);
	}

	public bool GetFreePowerBoostStatus(){
		return PlayerPrefs.GetInt ("FreePowerBoost", 0) == 1;
	}

	public void SetFreePowerBoostStatus(bool value){
		PlayerPrefs.SetInt ("FreePowerBoost", value ? 1 : 0);
	}

	public bool GetFreePowerMagnetStatus(){
		return PlayerPrefs.GetInt ("FreePowerMagnet", 0) == 1;
	}

	public void SetFreePowerMagnetStatus(bool value){
		PlayerPrefs.SetInt ("FreePowerMagnet", value ? 1 : 0);
	}

	public void SetFreeUpgradeStatus(bool value){
		PlayerPrefs.SetInt ("FreeUpgrade", value ? 1 : 0);
	}

	public void SetFreeSuperTruck1Status(bool value){
		PlayerPrefs.SetInt ("FreeSuperTruck1", value ? 1 : 0);
	}

	public void SetFreeSuperTruck2Status(bool value){
		PlayerPrefs.SetInt ("FreeSuperTruck2", value ? 1 : 0);
	}

	public bool GetBikeReadyStatus_1(){
		return PlayerPrefs.GetInt ("BikeReady1", 0) == 1;
	}

	public void SetBikeReadyStatus_1(bool value){
		PlayerPrefs.SetInt ("BikeReady1", value ? 1 : 0);
	}

	public bool GetBikeReadyStatus_2(){
		return PlayerPrefs.GetInt ("BikeReady2", 0) == 1;
	}

	public void SetBikeReadyStatus_2(bool value){
		PlayerPrefs.SetInt ("BikeReady2", value ? 1 : 0);
	}

	/// <summary>
	/// Rider 0 is always owned.
	/// </summary>
	public bool GetRiderOwnedStatus(int rider){
		return rider == 0 || PlayerPrefs.GetInt ("RiderOwned_" + rider, 0) == 1;
	}

	public float GetMusicLevel(){
		return PlayerPrefs.GetFloat ("MusicLevel", 1.0f);
	}

	public void SetMusicLevel(float value){
		PlayerPrefs.SetFloat ("MusicLevel", value);
	}

	public float GetSoundLevel(){
		return PlayerPrefs.GetFloat ("SoundLevel", 1.0f);
	}

	public void SetSoundLevel(float value){
		PlayerPrefs.SetFloat ("SoundLevel", value);
	}

	public int GetBonusDays(){
		return PlayerPrefs.GetInt ("BonusDays", 0);
	}

	/// <summary>
	/// Saves the streak day with the date it was claimed on.
	/// </summary>
	public void SetBonusDays(int days, int year, int month, int day){
		PlayerPrefs.SetInt ("BonusDays", days);
		PlayerPrefs.SetString ("BonusDate", new DateTime (year, month, day).ToString ("yyyy-MM-dd"));
	}

	/// <summary>
	/// -1 when today is claimed already; the next streak day when the last claim was yesterday,
	/// day 1 again after the last panel; else 1, a new streak.
	/// </summary>
	public int CalculateBonusDays(int year, int month, int day){
		DateTime today = new DateTime (year, month, day);
		string claimed = PlayerPrefs.GetString ("BonusDate", "");
		if (claimed == today.ToString ("yyyy-MM-dd"))
			return -1;
		if (claimed == today.AddDays (-1).ToString ("yyyy-MM-dd"))
			return GetBonusDays () < iMaxBonusDays ? GetBonusDays () + 1 : 1;
		return 1;
	}
}
