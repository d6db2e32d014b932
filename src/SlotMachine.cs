/*
 * Runs a three-reel bonus spin offered at set unlocked-level counts, then returns to the
 * level-complete menu. Start decides whether to offer the spin. A downward drag or the Space key
 * starts it, Update drives the reels through SpinSlots until all three stop, and a match grants
 * the prize saved through PlayerPrefsData. Both the prize and no-prize paths show a result for 4
 * s, restore the menus and music, and deactivate this object.
 */
using UnityEngine;
using System.Collections;

public class SlotMachine : MonoBehaviour {

	public GameObject spinMenu;
	public GameObject spinPrizeUI;
	public GameObject levelCompleteMenu;

	private PlayerPrefsData playerPrefsData;
	
	public Transform[] rolls = new Transform[3];
	private float spinTimer;
	private bool startSpin;
	private bool spinDone;
	private bool prizeGiven;
	public Animation handle;
	private float startPos;
	private bool mouseClicked;

	public GameObject noPrize;

	// Slot Positions
	// 0 = Coin
	// 1 = PowerMagnet
	// 2 = PowerBoost
	// 3 = FreeUpgrade
	// 4 = SuperTruck1
	// 5 = SuperTruck2
	private enum RollImages { Coin, PowerMagnet, PowerBoost, FreeUpgrade, SuperTruck1, SuperTruck2, EnumLength };
	private int currentSlot;
	private RollImages[] rollImages = new RollImages[3];
	/// <summary>
	/// Indexed by the RollImages value, so each entry is the reel angle that shows that image.
	/// </summary>
	private Vector3[] imageRotationValues = new Vector3[6];
	public GameObject[] prizeDisplay = new GameObject[6];

	private float[] spinSpeed = new float[3];

	// Use this for initialization
	void Start () {
		playerPrefsData = GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData> ();

		imageRotationValues [0] = new Vector3 (60, 0, 0);
		imageRotationValues [1] = new Vector3 (180, 0, 0);
		imageRotationValues [2] = new Vector3 (0, 0, 0);
		imageRotationValues [3] = new Vector3 (240, 0, 0);
		imageRotationValues [4] = new Vector3 (300, 0, 0);
		imageRotationValues [5] = new Vector3 (120, 0, 0);

		// Offers the spin only at counts 3, 6, 9, ..., 27 and 29. It must also be a count not
		// already recorded by SetLastSlotLevel, so each count spins at most once.
		if ((playerPrefsData.GetUnlockedLevelCount() == 3 || playerPrefsData.GetUnlockedLevelCount() == 6
		    || playerPrefsData.GetUnlockedLevelCount() == 9 || playerPrefsData.GetUnlockedLevelCount() == 12
		    || playerPrefsData.GetUnlockedLevelCount() == 15 || playerPrefsData.GetUnlockedLevelCount() == 18
		    || playerPrefsData.GetUnlockedLevelCount() == 21 || playerPrefsData.GetUnlockedLevelCount() == 24
		    || playerPrefsData.GetUnlockedLevelCount() == 27 || playerPrefsData.GetUnlockedLevelCount() == 29)
		    && playerPrefsData.GetUnlockedLevelCount() > playerPrefsData.GetLastSlotLevel())
		{
			spinMenu.SetActive(true);
			spinPrizeUI.SetActive(true);
			levelCompleteMenu.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(false);
			
			// Without a spin, the free-truck offers expire once the count passes 3 and 6.
			if (playerPrefsData.GetUnlockedLevelCount() > 3)
			{
				playerPrefsData.SetFreeSuperTruck1Status(false);
			}
			if (playerPrefsData.GetUnlockedLevelCount() > 6)
			{
				playerPrefsData.SetFreeSuperTruck2Status(false);
			}
			
			spinMenu.SetActive(false);
			spinPrizeUI.SetActive(false);
			levelCompleteMenu.SetActive(true);
		}

		for (int i = 0; i < prizeDisplay.Length; i++)
			prizeDisplay [i].SetActive (false);
		noPrize.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (startSpin && !spinDone)
			SpinSlots ();

		if (!startSpin)
		{
			// Screen y grows upward, so this fires when the pointer has moved more than 40 pixels
			// below the point recorded by StartClick. Once startSpin is set, input is ignored.
			if ((mouseClicked && Input.mousePosition.y < (startPos - 40)) || Input.GetKeyUp (KeyCode.Space))
			{
				StartSpin ();
			}
		}
	}

	void SpinSlots ()
	{
		if (handle.isPlaying) {
				
		}

		// The first reel stops after the 2.5 s set in StartSpin, and each later reel stops 0.3 s
		// after the one before. Reels from currentSlot onward keep turning at 1000 to 1200 degrees
		// per second.
		if (currentSlot < 3)
		{
			if (spinTimer > 0)
			{
				for (int i = currentSlot; i < 3; i ++)
				{
					rolls [i].Rotate (spinSpeed[i] * Time.deltaTime * 20, 0, 0);
				}
				spinTimer -= Time.deltaTime;
			}
			else
			{
				spinTimer = 0.3f;

				// SuperTruck 1 only level 3-5
				if (playerPrefsData.GetUnlockedLevelCount() == 3)
				{
					rollImages[currentSlot] = RollImages.SuperTruck1;
				}
				// SuperTruck 2 only level 6-9
				else if (playerPrefsData.GetUnlockedLevelCount() == 6)
				{
					rollImages[currentSlot] = RollImages.SuperTruck2;
				}
				else if (playerPrefsData.GetUnlockedLevelCount() == 12)
				{
					rollImages[currentSlot] = RollImages.Coin;
				}
				else
				{
					// Random.Range excludes EnumLength, giving values 0 to 5. The third reel is
					// redrawn whenever it would complete a three-of-a-kind super truck, so a super
					// truck prize comes only from the forced counts.
					do
					{
						rollImages[currentSlot] = (RollImages) Random.Range( (int) RollImages.Coin, (int) RollImages.EnumLength);
					}
					while(currentSlot == 2 && rollImages[0] == rollImages[1] && rollImages[0] == rollImages[2] && (rollImages[2] == RollImages.SuperTruck1 || rollImages[2] == RollImages.SuperTruck2));
				}
				// Snaps the reel to its final image angle.
				rolls[currentSlot].localEulerAngles = imageRotationValues[(int) rollImages[currentSlot]];


							
				currentSlot ++;
			}
		}
		else
		{
			if (rollImages[0] == rollImages[1] && rollImages[0] == rollImages[2] && ! prizeGiven)
				SlotPrize ();
			else
				StartCoroutine (NoPrize ());

			// Records the count so the spin is not offered again at this count.
			playerPrefsData.SetLastSlotLevel(playerPrefsData.GetUnlockedLevelCount());
			spinDone = true;
		}
	}
	
	void SlotPrize ()
	{
		StartCoroutine (DisplayPrize ());
		
		switch (rollImages[0])
		{
		case RollImages.Coin:
			// For example, at count 12 this adds 3000.
			playerPrefsData.IncrementTotalMoney (250 * playerPrefsData.GetUnlockedLevelCount());
			break;
		case RollImages.PowerMagnet:
			playerPrefsData.SetFreePowerMagnetStatus(true);
			break;
		case RollImages.PowerBoost:
			playerPrefsData.SetFreePowerBoostStatus(true);
			break;
		case RollImages.FreeUpgrade:
			playerPrefsData.SetFreeUpgradeStatus(true);
			break;
		case RollImages.SuperTruck1:
			playerPrefsData.SetFreeSuperTruck1Status(true);
			break;
		case RollImages.SuperTruck2:
			playerPrefsData.SetFreeSuperTruck2Status(true);
			break;
		}
		prizeGiven = true;
	}

	IEnumerator DisplayPrize ()
	{
		// Entry 0 is the coin display, so its label is set to the amount just credited.
		prizeDisplay [0].GetComponent<UILabel> ().text = "Coins+" + (250 * playerPrefsData.GetUnlockedLevelCount ()).ToString();
		for (int i = 0; i < prizeDisplay.Length; i++)
			prizeDisplay [i].SetActive (false);
		prizeDisplay [(int) rollImages [0]].SetActive (true);
		yield return new WaitForSeconds (4f);
		prizeDisplay [(int) rollImages [0]].SetActive (false);
		levelCompleteMenu.SetActive(true);
		spinMenu.SetActive(false);
		spinPrizeUI.SetActive(false);
		// Restores the music lowered by TempLowerMusicVolume in StartSpin.
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().SetMusicVolume ();
		prizeGiven = false;
		this.gameObject.SetActive (false);
	}
	
	IEnumerator NoPrize ()
	{
		noPrize.SetActive (true);
		yield return new WaitForSeconds (4f);
		levelCompleteMenu.SetActive(true);
		spinMenu.SetActive(false);
		spinPrizeUI.SetActive(false);
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().SetMusicVolume ();
		prizeGiven = false;
		this.gameObject.SetActive (false);
	}

	void StartSpin ()
	{
		// Resetting currentSlot and the timer restarts the reel sequence. spinDone is not cleared
		// here, so only one spin runs for each activation path set up in Start.
		startSpin = true;
		handle.Play ();
		currentSlot = 0;
		spinSpeed [0] = Random.Range (50f, 60f);
		spinSpeed [1] = Random.Range (50f, 60f);
		spinSpeed [2] = Random.Range (50f, 60f);
		spinTimer = 2.5f;
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().Play_OtherSounds (4);
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().TempLowerMusicVolume();
	}

	public void StartClick ()
	{
		// Records the press height that Update compares against to detect a downward drag.
		startPos = Input.mousePosition.y;
		mouseClicked = true;
	}

	public void EndClick ()
	{
		mouseClicked = false;
	}
}
