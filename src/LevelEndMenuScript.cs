/*
 * Fills in the end-of-level screen. Start picks the race, crush or jump panel from the GlobalVars
 * flags and sets the placing label and prize. In the LevelCompleteMenu scene it also adds the
 * prize to the stored money. One second later ShowPlaque opens a win or fail ad through ADManager,
 * then checks again whether the reward ad is ready, which shows or hides the claim-double button.
 * OpenAd plays that ad; on success, DoubleClaimSuccessCallBack pays out again. The remaining
 * methods load scenes.
 */
using UnityEngine;
using System.Collections;

public class LevelEndMenuScript : MonoBehaviour {
	private string[] AdNames = { "double_mfzs" };
	private PlayerPrefsData playerPrefsData;
	public GameObject raceEnd, crushEnd, jumpEnd;
	public UILabel totalMoney, levelMoney, prizeMoney, position, crushTarget, crushCurrent;
	public UILabel jumpTarget,jumpCurrent;
	public GameObject ClaimDoubleBtn;
	public bool isWin;

	private int tempPrize;


	void Start () {
		IsAdready ();
		// Get PlayerPrefsData object
		playerPrefsData = GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData> ();

		raceEnd.SetActive (false);
		crushEnd.SetActive (false);
		jumpEnd.SetActive (false);

		// Crush mode takes precedence over long jump if both flags are set; with neither set, the
		// race panel shows.
		if(GlobalVars.bCrushCars){
			crushEnd.SetActive (true);
			crushCurrent.text = GlobalVars.crushCurrent.ToString ();
			crushTarget.text = GlobalVars.crushTarget.ToString ();
		}else if(GlobalVars.bLongJump){
			jumpEnd.SetActive (true);
			// The distance is shown with two decimals, so 12.3456 becomes 12.35.
			jumpCurrent.text = GlobalVars.jumpCurrent.ToString ("F2");
			jumpTarget.text = GlobalVars.jumpTarget.ToString ();
		}else{
			raceEnd.SetActive(true);
		}

		int prize = 0;
		
		switch( GlobalVars.raceEndPos ){
		case 1:
			position.text = "1st!";
			prize = 300;
			break;
		case 2:
			position.text = "2nd!";
			prize = 150;
			break;
		case 3:
			position.text = "3rd!";
			prize = 50;
			break;
		// Fourth place and worse give no prize; the label just appends "th", so 4 gives "4th...".
		default:
			position.text = GlobalVars.raceEndPos.ToString() + "th...";
			break;
		}

		tempPrize = prize;

		// Money is paid only in the LevelCompleteMenu scene, so the money labels are refreshed
		// only there.
		if (Application.loadedLevelName == "LevelCompleteMenu") {
			Debug.Log ("prize" + prize);
			playerPrefsData.IncrementTotalMoney (prize);
			Debug.Log ("GetTotalMoney" + playerPrefsData.GetTotalMoney());

			flushLabelUI ();
		}

		GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_Music_Menu();
		StartCoroutine(ShowPlaque());
	}

	void flushLabelUI()
	{
		prizeMoney.text = "$ " + tempPrize.ToString ();
		levelMoney.text = "$ " + GlobalVars.iLevelMoney.ToString();
		totalMoney.text = "$ " + playerPrefsData.GetTotalMoney().ToString();
	}
	
	void OnEnable(){

	}

	public IEnumerator ShowPlaque()
	{
		yield return new WaitForSeconds(1f);
		if (isWin)
		{
			ADManager.Instance.OpenAd("level_win", null);
		}
		else 
		{
			ADManager.Instance.OpenAd("level_fail", null);
		}
		IsAdready ();
	}
	private void IsAdready()
	{
		if (ADManager.Instance.IsAdReady(AdNames[0]))
		{
			check_success();
		}
		else
		{
			check_fail();
		}
	}
	public void OpenAd()
	{
		
		ADManager.Instance.OpenAd (AdNames [0], result => {
			if (result)
			{
				video_success();
			}
			else
			{
				video_fail();
			}
		});
	}

	private void check_success()
	{
		Debug.Log ("home_mfzs_check_success");
		if(ClaimDoubleBtn!=null)
		{
			ClaimDoubleBtn.gameObject.SetActive(true);
		}
	}

	private void check_fail()
	{
		Debug.Log ("home_mfzs_check_fail111111111111");
		if(ClaimDoubleBtn!=null)
		{
			ClaimDoubleBtn.gameObject.SetActive(false);
		}
	}
	
	private void video_success()
	{
		DoubleClaimSuccessCallBack ();
	}
	
	private void video_fail()
	{
	}

	public void DoubleClaimSuccessCallBack()
	{	
		Debug.Log ("DoubleClaimBtn" + GlobalVars.iLevelMoney);
		// Adds the level money and the prize a second time. With a prize of 300 and level money of
		// 120, the stored total rises by 420 and the prize label then shows 600.
		playerPrefsData.IncrementTotalMoney(GlobalVars.iLevelMoney);
		playerPrefsData.IncrementTotalMoney(tempPrize);
		
		tempPrize = tempPrize*2;

		flushLabelUI();
		ClaimDoubleBtn.gameObject.SetActive(false);
		
	}
	
	public void RestartLevel() {
		GlobalVars.bRespawn = false;
		// The scene index is the level plus iFirstLevelSceneNum, so level 0 loads scene 5.
		Application.LoadLevel(GlobalVars.iCurrentLevel+GlobalVars.iFirstLevelSceneNum);
		
	}

	public void NextLevel() {
		Application.LoadLevel("SelectionMenu");
		
	}

	public void Home() {
		Application.LoadLevel("MainMenu");
		
	}
	
	public void Garage() {
		Application.LoadLevel("SelectionMenu");
	}
	
	public void MoreGames() {
		Application.OpenURL("market://search?q=pub:Example Studio");

		
	}
}
