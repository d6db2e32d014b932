/*
 * Runs the in-level HUD and the level flow. Start finds saved data and sound, shows the 1-based
 * level number, and runs a countdown that starts the vehicle. The public bool fields hold the held
 * state of each on-screen button, set by the Press and Release handlers. Pause, settings, restart
 * and home change Time.timeScale, muting and scenes. When a level ends, the code waits two
 * seconds, adds the money earned this run to the saved total and loads a result scene.
 */
using System;
using UnityEngine;
using System.Collections;

using Object = UnityEngine.Object;

public class InGameScript : MonoBehaviour 
{
	private PlayerPrefsData playerPrefsData;
	private SoundEffects soundEffects;
	
	
	//controls
	public bool bFlipBack, bFlipFront, bAccelerate, bBrake, bStunt1, bStunt2, bStunt3, bBoost;
	public bool bPause, bReset;
	
	//game state
	private enum MenuState {InGame, Pause, Settings, Instructions, EnumLength}
	private MenuState menuState;
	
	//menus
	public Transform inGame, instructionsMenu, pauseMenu, settingsMenu;
	public bool bLevelComplete, bLevelFail;
	
	
	//level complete
	public GameObject crashed;
	public GameObject StarParticle;
	/// <summary>
	/// Money earned in this run; it is added to the saved total only when a level-end coroutine
	/// fires.
	/// </summary>
	private int iCurrentMoney, iStarCount;
	public UILabel currentMoneyDisplay, currentLevelDisplay;
	
	public GameObject[] popups;
	
	//boost bar
	public UISlider boostBar;
	
	//countdown menu
	public GameObject countdownMenu;
	/// <summary>
	/// Four countdown children in display order; the last one is shown when the race starts.
	/// </summary>
	private GameObject[] countdownObjects = new GameObject[4];
	public GameObject PlayBtn, FreeBoostBtn, FreeMagnetBtn;
	private void Start()
	{
		menuState = MenuState.InGame;
		
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
		
		// Levels are stored 0-based, so index 0 displays as 1.
		currentLevelDisplay.text = (GlobalVars.iCurrentLevel + 1).ToString();
		
		soundEffects.Play_Music_Game();
		
		for (int i = 0; i < countdownObjects.Length; i++)
		{
			countdownObjects[i] = countdownMenu.transform.GetChild(i).gameObject;
		}
		
		StartCoroutine(StartCountdown());
        
        MoneyTxt();
	}

    //修改money文本
    void MoneyTxt() {
        if (GameObject.Find("MoneyText (1)") != null) {
            GameObject.Find("MoneyText (1)").GetComponent<UILabel>().text = "金币";
        }
    }
	
	private void Update()
	{

		// R reloads the current scene after clearing the complete flag.
		if (Input.GetKeyUp(KeyCode.R))
		{
			bLevelComplete = false;
			RestartLevel();
		}
	}
	
	
	private void DisableAllMenu()
	{
		soundEffects.StopAllSounds();

		inGame.gameObject.SetActive(false);
		pauseMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(false);
		crashed.SetActive(false);
	}
	
	/// <summary>
	/// Returns inputs, flags, star count and run money to their start state; the money label then
	/// shows "$ 0".
	/// </summary>
	public void ResetAll()
	{
		//controls initalize
		bFlipBack = bFlipFront = bAccelerate = bBrake = bStunt1 = bStunt2 = bStunt3 = bBoost = false;
		bPause = bReset = false;
		
		
		//sound pause initialize
		SoundEffects.bPaused = false;
		
		
		bLevelComplete = bLevelFail = false;
		
		//level complete initialization
		iStarCount = 0;
		iCurrentMoney = 0;
		currentMoneyDisplay.text = "$ " + iCurrentMoney.ToString();
		crashed.SetActive(false);
	}
	
	#region Controls
	
	public void PressAccelerate()
	{
		bAccelerate = true;
	}
	
	public void ReleaseAccelerate()
	{
		bAccelerate = false;
	}
	
	public void PressBrake()
	{
		bBrake = true;
	}
	
	public void ReleaseBrake()
	{
		bBrake = false;
	}
	
	public void PressFlipBack()
	{
		bFlipBack = true;
	}
	
	public void ReleaseFlipBack()
	{
		bFlipBack = false;
	}
	
	
	
	public void PressFlipFront()
	{
		bFlipFront = true;
	}
	
	public void ReleaseFlipFront()
	{
		bFlipFront = false;
	}
	
	public void PressStunt1()
	{
		bStunt1 = true;
	}
	
	public void ReleaseStunt1()
	{
		bStunt1 = false;
	}
	
	
	public void PressStunt2()
	{
		bStunt2 = true;
	}
	
	public void ReleaseStunt2()
	{
		bStunt2 = false;
	}
	
	
	
	public void PressStunt3()
	{
		bStunt3 = true;
	}
	
	public void ReleaseStunt3()
	{
		bStunt3 = false;
	}
	
	
	public void PressBoost()
	{
		bBoost = true;
	}
	
	public void ReleaseBoost()
	{
		bBoost = false;
	}
	
	#endregion

	
	#region Menus
	
	public void ClickHome()
	{
		// Time.timeScale is global, so it is reset to 1 before leaving; otherwise the next scene
		// would start frozen after a pause.
		SoundMuteOrOpen(false);
		Time.timeScale = 1;
		soundEffects.StopAllSounds();
		SoundEffects.bPaused = false;
		
		
		soundEffects.Play_MenuSound(0);
		GlobalVars.bRespawn = false;
		
		Camera.main.transform.Find("Camera").GetComponent<HideCamera>().Hide();
		Application.LoadLevel("MainMenu");
	}
	
	public void Pause()
	{
        // The ad is requested with a null callback, so nothing waits on its result; time stops
        // right after.
        MonoSingleton<ADManager>.Instance.OpenAd( "pause",null);

		// timeScale 0 halts physics and scaled waits, including the countdown and level-end
		// coroutines.
		Time.timeScale = 0;
		pauseMenu.gameObject.SetActive(true);
		menuState = MenuState.Pause;
		
		SoundEffects.bPaused = true;
        SoundMuteOrOpen(true);
	}
    //播放广告时静音
    public void SoundMuteOrOpen(bool active)
    {
        // Finds every active AudioSource in the loaded scenes; true mutes them all and false
        // unmutes them.
        var sounds = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource sound in sounds)
        {
            sound.mute = active;
        }
        Debug.Log("ADManager:sound->mute" + sounds.Length);
    }
	
	public void Resume()
	{
		Time.timeScale = 1;
		
		SoundEffects.bPaused = false;
        

		pauseMenu.gameObject.SetActive(false);
		inGame.gameObject.SetActive(true);
		menuState = MenuState.InGame;

		soundEffects.Play_BikeSounds(0);
		// Music volume is the stored level over 5, e.g. 3 gives 0.6.
		soundEffects.gameBGM.volume = SoundEffects.fMusicLevel / 5.0f;
        SoundMuteOrOpen(false);
	}
	
	public void RestartLevel()
	{

        SoundMuteOrOpen(false);
		soundEffects.StopAllMusic();
		soundEffects.StopAllSounds();
		
		soundEffects.Play_MenuSound(0);
		GlobalVars.bRespawn = false;
		
		Camera.main.transform.Find("Camera").GetComponent<HideCamera>().Hide();
		// Reloading the current scene index restarts the level with all scene objects rebuilt.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void Respawn()
	{
		crashed.SetActive(false);
		GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelManager>().RespawnLevel();
	}
	
	public void ClickMoreGames()
	{
		Application.OpenURL("market://search?q=pub:Example Studio");
	}
	
	public void ClickRate()
	{
		Application.OpenURL("market://details?id=com.examplestudio.SwiftMonsterTruck3D");
	}

	public void ClickSettingsFromPause()
	{
		Time.timeScale = 0;
		pauseMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(true);
		menuState = MenuState.Settings;
		soundEffects.Play_Music_Menu();
		SoundEffects.bSettingsMenu = true;
		
	}
	
	public void ExitSettings()
	{
		settingsMenu.gameObject.SetActive(false);
		pauseMenu.gameObject.SetActive(true);
		menuState = MenuState.Pause;
		
		// Music started for the settings menu stops on return; timeScale stays 0 because the pause
		// menu is back.
		soundEffects.StopAllMusic();
		
	}
	
	
	public void DisplayLevelFailed()
	{
		// The coroutine waits 2 seconds of scaled time before saving money and switching scenes;
		// bLevelFail also blocks a later DisplayLevelComplete.
		StartCoroutine(LoadLevelFail());
		
		bLevelFail = true;
		GlobalVars.bRespawn = false;
		
		soundEffects.Stop_BikeSounds(1);
		soundEffects.Stop_BikeSounds(3);
		soundEffects.Stop_BikeSounds(0);
	}
	
	
	private IEnumerator LoadLevelFail()
	{
		yield return new WaitForSeconds(2f);
		
		// Collected money is kept even when the level fails.
		playerPrefsData.IncrementTotalMoney(iCurrentMoney);
		
		Camera.main.transform.Find("Camera").GetComponent<HideCamera>().Hide();
		Application.LoadLevel("LevelFailMenu");
	}
	
	public void DisplayLevelComplete()
	{
		// A run that has already failed cannot also complete.
		if (!bLevelFail)
		{
			StartCoroutine(LoadLevelComplete());
			
			bLevelComplete = true;
			GlobalVars.bRespawn = false;
			
			soundEffects.Stop_BikeSounds(1);
			soundEffects.Stop_BikeSounds(3);
			soundEffects.Stop_BikeSounds(0);
		}
	}
	
	private IEnumerator LoadLevelComplete()
	{
		yield return new WaitForSeconds(2f);
		
		playerPrefsData.IncrementTotalMoney(iCurrentMoney);
		
		
		Camera.main.transform.Find("Camera").GetComponent<HideCamera>().Hide();
		Application.LoadLevel("LevelCompleteMenu");
	}
	#endregion
	
	
	public void ActivatePopup(int popup)
	{
		popups[popup].SetActive(true);
	}
	
	#region Misc Functions
	
	public void InstantiateStarBlast(Vector3 starPos)
	{
		StartCoroutine(StarCollectEffect(starPos));
	}

	private IEnumerator StarCollectEffect(Vector3 pos)
	{
		// Ten particles 0.04 s apart, each turned a further 25 degrees about z; e.g. the last is
		// at -225.
		for (int i = 0; i < 10; i++)
		{
			Instantiate(StarParticle, pos, Quaternion.Euler(new Vector3(0, 0, - i * 25)));
			yield return new WaitForSeconds(0.04f);
		}
	}
	
	public void CheckStarConditions()
	{
		// The star count is the number of tasks saved as done for this level, so it includes only
		// tasks already stored by TaskManager.SaveTasks.
		iStarCount = GameObject.FindGameObjectWithTag("GameController").GetComponent<TaskManager>().GetTaskCount();
		
		StarAnim.iStars = iStarCount;
		
		// Passes the 1-based level number, e.g. 1 after index 0.
		playerPrefsData.SetUnlockedLevelCount(GlobalVars.iCurrentLevel + 1);
		
		GameObject.FindGameObjectWithTag("Cake").GetComponent<AchievementsManager>().CheckLevelCompleteAchievements();
		
		//only available one time per level
		playerPrefsData.SetFreeSuperTruck1Status(false);
		playerPrefsData.SetFreeSuperTruck2Status(false);
		
		// Copied to a static field so the value survives the scene load.
		GlobalVars.iLevelMoney = iCurrentMoney;
	}
	
    
	public int GetCurrentMoney()
	{
		return iCurrentMoney;
	}
	
	public void IncrementCurrentMoney(int value)
	{
		iCurrentMoney += value;
		currentMoneyDisplay.text = "$ " + iCurrentMoney.ToString();
	}
	
	public int GetStarCount()
	{
		return iStarCount;
	}
	
	public bool GetFinishStatus()
	{
		return bLevelComplete;
	}
	
	public void SetFinishStatus(bool value)
	{
		bLevelComplete = value;
	}
	
	public void SetBoostBarValue(float value)
	{
		boostBar.value = value;
	}
	#endregion
	
	private IEnumerator StartCountdown()
	{
		int currentCount = 0;
		countdownMenu.SetActive(true);
		
		// With four children, children 0, 1 and 2 each show for one second, then child 3 shows.
		// The vehicle starts 0.15 s later and the menu hides after one more second.
		while (currentCount < countdownObjects.Length - 1)
		{
			for (int i = 0; i < countdownObjects.Length; i++)
			{
				countdownObjects[i].SetActive(false);
			}
			
			countdownObjects[currentCount].SetActive(true);
			yield return new WaitForSeconds(1f);
			currentCount++;
		}
		
		for (int i = 0; i < countdownObjects.Length; i++)
		{
			countdownObjects[i].SetActive(false);
		}
		countdownObjects[currentCount].SetActive(true);
		
		yield return new WaitForSeconds(0.15f);
		
		// Needs an object tagged Player with a VehicleController in the scene by this point.
		GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().StartRace();
		
		yield return new WaitForSeconds(1f);
		
		countdownMenu.SetActive(false);
	}
}
