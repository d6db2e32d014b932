/*
 * Decides on enable whether the garage icon should blink and whether the bike-ready marker shows.
 * While blinking, Update alternates the normal and blink objects. It also sets the static bGarage1
 * and bGarage2 flags for other scripts to read. The ready status saved in PlayerPrefsData lets
 * each bike's marker appear only once.
 */
using UnityEngine;

public class GarageBlink : MonoBehaviour {

	public GameObject normal,blink;
	public GameObject bikeReady;
	public bool levelFail = false;

	private bool blinkNow = false;
	private bool blinkOn = false;
	private int extra=0;
	private float timer=0;

	public static bool bGarage1 = false;
	public static bool bGarage2 = false;

	void OnEnable(){
		normal.SetActive(true);
		blink.SetActive(false);

		// After a win the thresholds drop by one, so with extra at -1 garage 2 blinks from level
		// 13 rather than 14.
		if( !levelFail )
			extra = -1;
		else
			extra = 0;

		// Garage 2 is checked first. Rider 2 never blinks, and garage 1 blinks only for rider 0.
		if( GlobalVars.iCurrentLevel >= 14+extra && GlobalVars.iSelectedRider != 2 ){
			blinkNow = true;
			bGarage2 = true;
		}
		else if( GlobalVars.iCurrentLevel >= 7+extra && GlobalVars.iSelectedRider == 0 ){
			bGarage1 = true;
			blinkNow = true;
		}else{
			blinkNow = false;
		}

		// Show the bike ready if requirement is met.
		if( !levelFail ){
			// Once the marker shows, bike 1's ready status is saved as true, so later enables skip
			// this branch even if money is still enough.
			if( !GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetBikeReadyStatus_1() &&
			    !GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetRiderOwnedStatus(1) &&
			    	GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetTotalMoney() >= PlayerSelection.iBikePrice[1] ){
				bGarage1 = true;
				bikeReady.SetActive(true);
				GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().SetBikeReadyStatus_1(true);
			}else if( !GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetBikeReadyStatus_2() &&
			         !GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetRiderOwnedStatus(2) &&
			         	GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().GetTotalMoney() >= PlayerSelection.iBikePrice[2] ){
				bGarage2 = true;
				bikeReady.SetActive(true);
				GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>().SetBikeReadyStatus_2(true);
			}else{
				bikeReady.SetActive(false);
			}
		}
	}

	void Update(){
		if (blinkNow) {
			timer -= Time.deltaTime;
			
			if( timer <= 0 ) {
				// Each phase lasts 0.6 seconds. OnEnable does not reset timer, so a later enable
				// resumes the countdown it had.
				timer = 0.6f;
				if( blinkOn ) {
					normal.SetActive(true);
					blink.SetActive(false);
					blinkOn = false;
				}else{
					normal.SetActive(false);
					blink.SetActive(true);
					blinkOn = true;
				}
			}
		}
	}
}
