/*
 * Scene for choosing a player and then a level, with level buttons grouped into sets that are
 * shown one at a time and paged with left and right arrows. currentSet is static, so it survives
 * reloads of this scene. Start picks it from the current level and the unlocked count. Escape goes
 * from level selection back to player selection, and from player selection to the main menu.
 */
using UnityEngine;
using System.Collections;

public class SelectionMenuScript : MonoBehaviour {
	
	private PlayerPrefsData playerPrefsData;
	private SoundEffects soundEffects;
	
	enum MenuState{PlayerSelection, LevelSelection, EnumLength}
	private MenuState menuState;
	
	public GameObject playerSelectionMenu;
	public GameObject levelSelectMenu;

	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject[] levelSet;

	static int currentSet = 0;

	void Start ()
	{
		menuState = MenuState.PlayerSelection;
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
					
		for(int i = 0; i < levelSet.Length;i ++)
		{
			levelSet[i].SetActive(false);
		}
		
		int unlockedLevel = playerPrefsData.GetUnlockedLevelCount();

        // Thresholds step by six per set; with current level 12 and 13 unlocked, the first two
        // tests fail and the third passes, giving set 2, while with only 10 unlocked it falls to
        // set 1.
        if (GlobalVars.iCurrentLevel >= 23 && unlockedLevel >= 24)
            currentSet = 4;
        else if (GlobalVars.iCurrentLevel >= 17 && unlockedLevel >= 18)
            currentSet = 3;
        else if (GlobalVars.iCurrentLevel >=11 && unlockedLevel >=12)
			currentSet = 2;
		else if (GlobalVars.iCurrentLevel >= 5 && unlockedLevel >= 6)
			currentSet = 1;
		else
			currentSet = 0;

		levelSet[currentSet].SetActive(true);
		rightArrow.SetActive(true);
		leftArrow.SetActive(true);
		
		// Arrows are hidden at either end, which keeps the paging handlers from moving currentSet
		// outside the levelSet array.
		if(currentSet == 0)
			leftArrow.SetActive(false);
		if(currentSet == levelSet.Length-1)
			rightArrow.SetActive(false);

		soundEffects.Play_Music_Menu();
	}

	
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			switch(menuState)
			{
			case MenuState.PlayerSelection:
				ClickHome();
				break;
			case MenuState.LevelSelection:
				PlayerSelection();
				break;
			}
		}
	}
	
	public void ClickHome()
	{
		soundEffects.Play_MenuSound(0);
		Application.LoadLevel("MainMenu");
	}
	
	public void PlayerSelection()
	{
		soundEffects.Play_MenuSound(0);
		playerSelectionMenu.SetActive(true);
		levelSelectMenu.SetActive(false);
		menuState = MenuState.PlayerSelection;
	}
	
	public void LevelSelection()
	{
		soundEffects.Play_MenuSound(0);
		playerSelectionMenu.SetActive(false);
		levelSelectMenu.SetActive(true);
		menuState = MenuState.LevelSelection;
		StartCoroutine(LevelMenuSwitch());
	}
	
	/// <summary>
	/// Runs at the end of the frame after the level menu is shown. It steps one set away and then
	/// calls the opposite arrow handler, which steps back, so the same set is redrawn with its
	/// arrows set. For example, 2 goes to 1, and RightPressed returns it to 2.
	/// </summary>
	IEnumerator LevelMenuSwitch()
	{
		yield return new WaitForEndOfFrame();
		if(currentSet > 0)
		{
			currentSet--;
			RightPressed();

		}
		else
		{
			currentSet++;
			LeftPressed();
		}
	}

	/// <summary>
	/// Hides every set and shows the new one; only the right arrow is re-shown here, and the left
	/// one is hidden on reaching set 0.
	/// </summary>
	public void LeftPressed()
	{	
		soundEffects.Play_MenuSound(0);
		currentSet--;
		for(int i=0;i<levelSet.Length;i++)
		{
			levelSet[i].SetActive(false);
		}
		
		levelSet[currentSet].SetActive(true);
		rightArrow.SetActive(true);
		
		if(currentSet == 0)
			leftArrow.SetActive(false);

	}
	
	public void RightPressed()
	{	
		soundEffects.Play_MenuSound(0);
		currentSet++;
		for(int i=0;i<levelSet.Length;i++)
		{
			levelSet[i].SetActive(false);
		}
		
		levelSet[currentSet].SetActive(true);
		leftArrow.SetActive(true);
			
		if(currentSet == levelSet.Length-1)
			rightArrow.SetActive(false);

	}

	public void ResetRider()
	{
		GlobalVars.iSelectedRider = -1;
		GarageBlink.bGarage1 = GarageBlink.bGarage2 = false;	
	}
}
