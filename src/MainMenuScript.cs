/*
 * Runs the main menu scene, showing one panel at a time (main, instructions, settings,
 * achievements, exit) and recording the open one in menuState so Escape in Update can step back a
 * level. Start takes each menu object's scene position as its tween end point, hides the objects
 * and starts the entrance animation. MenuAnim then re-enables them with staggered delays so they
 * slide in one after another. Exit goes to the ADManager singleton's own flow when it supports
 * one, otherwise to the local exit panel. Music volume is applied at the end of the first frame
 * through SettingsMenuScript.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {
	
	private PlayerPrefsData playerPrefsData;
	private SoundEffects soundEffects;

	enum MenuState{MainMenu, Instructions, Settings, ExitMenu, AchievementsMenu, EnumLength}
	private MenuState menuState;
	
	public Transform mainMenu;
	public Transform instructionsMenu;
	public Transform settingsMenu;
	public Transform achievementsMenu;
	public Transform exitMenu;
	
	public GameObject[] menuObjects;

	void Start () {
		menuState = MenuState.MainMenu;
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
		exitMenu.gameObject.SetActive(false);

		for(int i= 0;i<menuObjects.Length;i++)
		{
			// The tween ends at the position the object was laid out at in the scene, so the
			// slide-in finishes where the layout puts it.
			menuObjects[i].GetComponent<TweenPosition>().to = menuObjects[i].transform.localPosition;
			menuObjects[i].GetComponent<TweenPosition>().duration = 0.2f;
			// The delay grows 0.12 s per index, so object 0 starts at once and object 3 after 0.36
			// s, giving a cascading entrance.
			menuObjects[i].GetComponent<TweenPosition>().delay = 0.12f*i;
			menuObjects[i].SetActive(false);
		}

		StartMenuAnimation();
		StartCoroutine(InitialMusicVolume());
	}
	void Update ()
	{
		// Escape steps back one level: from a sub-panel to the main menu, from the exit panel to
		// the main menu, and from the main menu to the exit request.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			switch(menuState)
			{
			case MenuState.MainMenu:
				ExitGame();
				break;
			case MenuState.Instructions:
				ClickHome();
				break;
			case MenuState.Settings:
				ClickHome();
				break;
			case MenuState.AchievementsMenu:
				ClickHome();
				break;
			case MenuState.ExitMenu:
				CloseExitMenu();
				break;
			}
		}
	}
	
	/// <summary>
	/// 退出游戏
	/// </summary>
	private void JudgeExit()
	{
		if(MonoSingleton<ADManager>.Instance.IsSupportExit())
		{
			MonoSingleton<ADManager>.Instance.OpenExitGame();
			MonoSingleton<ADManager>.Instance.OpenAd("exit_game");
		}
		else
		{
			Time.timeScale = 0.0f;
			GameObject prefab = Resources.Load<GameObject>("ExitPanel");
			Instantiate(prefab);
		}
	}
	/// <summary>
	/// 点击退出
	/// </summary>
	private void ExitGame()
	{
		Debug.Log("exitttttttttIsSupportExit");
		// When the ad manager handles exit itself, the local exit panel is not opened and
		// menuState stays MainMenu.
		if(MonoSingleton<ADManager>.Instance.IsSupportExit())
		{
			MonoSingleton<ADManager>.Instance.OpenExitGame();
		}
		else
		{
			OpenExitMenu();
		}
	}
	
	public void StartMenuAnimation()
	{
		for(int i= 0;i<menuObjects.Length;i++)
		{
			// Each tween is rewound to its start before the object is hidden, so the next MenuAnim
			// replays the full slide-in.
			menuObjects[i].GetComponent<TweenPosition>().ResetToBeginning();
			menuObjects[i].SetActive(false);
		}
		StartCoroutine(MenuAnim());
		// Resetting the state here is what makes Escape ask to exit again after ClickHome returns
		// from a sub-panel.
		menuState = MenuState.MainMenu;
	}
	
	public void ClickHome()
	{
		soundEffects.Play_MenuSound(0);
		mainMenu.gameObject.SetActive(true);
		instructionsMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(false);
		achievementsMenu.gameObject.SetActive(false);
		StartMenuAnimation();
	}
	
	public void ClickPlayFromMenu()
	{
		soundEffects.Play_MenuSound(0);
		Application.LoadLevel("SelectionMenu");
	}
	
	public void ClickInstructions()
	{
		soundEffects.Play_MenuSound(0);
		instructionsMenu.gameObject.SetActive(true);
		mainMenu.gameObject.SetActive(false);
		settingsMenu.gameObject.SetActive(false);
		menuState = MenuState.Instructions;
	}
	
	public void ClickMoreGames()
	{
		Application.OpenURL("market://search?q=pub:Example Studio");
	}
	
	public void ClickRate()
	{
		Application.OpenURL("market://details?id=com.examplestudio.SwiftMonsterTruck3D");
	}
	
	public void ClickSettings()
	{
		soundEffects.Play_MenuSound(0);
		settingsMenu.gameObject.SetActive(true);
		mainMenu.gameObject.SetActive(false);
		instructionsMenu.gameObject.SetActive(false);
		menuState = MenuState.Settings;
	}
	
	public void ClickAchievements()
	{
		soundEffects.Play_MenuSound(0);
		achievementsMenu.gameObject.SetActive(true);
		mainMenu.gameObject.SetActive(false);
		menuState = MenuState.AchievementsMenu;
	}
	
	/// <summary>
	/// Waits one frame after StartMenuAnimation hid the objects, then reactivates each one and
	/// enables its tween, which runs after its own staggered delay.
	/// </summary>
	IEnumerator MenuAnim()
	{
		yield return null;
		for(int i= 0;i<menuObjects.Length;i++)
		{
			menuObjects[i].SetActive(true);
			menuObjects[i].GetComponent<TweenPosition>().enabled = true;
		}
	}
	
	public void QuitGame()
	{
		Application.Quit();
	}
	
	public void OpenExitMenu()
	{
		Debug.Log("OpenExitMenuOpenExitMenu");
		// Besides showing the panel, this asks the ad manager for its exit ad; CloseExitMenu only
		// hides the panel.
		MonoSingleton<ADManager>.Instance.OpenAd("exit_game");
		exitMenu.gameObject.SetActive(true);
		menuState = MenuState.ExitMenu;
	}
	
	public void CloseExitMenu()
	{
		exitMenu.gameObject.SetActive(false);
		menuState = MenuState.MainMenu;
	}
	
	public void ResetRider()
	{
		// Clears the rider choice to -1 and turns off both GarageBlink flags.
		GlobalVars.iSelectedRider = -1;
		GarageBlink.bGarage1 = GarageBlink.bGarage2 = false;	
	}

	IEnumerator InitialMusicVolume()
	{
		// Waiting to the end of the frame lets Start on other active components run first, such as
		// SettingsMenuScript loading the saved level into its slider, before that slider value is
		// pushed to the music volume.
		yield return new WaitForEndOfFrame();
		GameObject.FindGameObjectWithTag("GameController").GetComponent<SettingsMenuScript>().MusicSliderChange();
		soundEffects.Play_Music_Menu();
	}
}
