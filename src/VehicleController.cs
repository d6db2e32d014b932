using UnityEngine;
using System.Collections;

/// <summary>
/// The player's rider: drives by InGameScript's control flags, counts stunts released in the air,
/// crashes on landing with a stunt held, takes pickups and ends the level once its finish status
/// is set. Pickup tags: Coin, Boost, Checkpoint, Breakable, Car and Finish.
/// </summary>
public class VehicleController : MonoBehaviour {

	public static bool isControllable;
	public static bool isReady;
	public static bool crash;
	public static bool crashed;
	/// <summary>
	/// Set by StuntCheck while the rider touches the ground, so false means airborne.
	/// </summary>
	public static bool bStuntCrash;

	public Rigidbody body;
	public Rigidbody wheel;
	public GameObject model;
	public GameObject magnet;
	public BreakBike breakBike;
	public CameraTarget cameraTarget;
	public float maxSpeed = 36.0f;
	public float acceleration = 40.0f;
	public float brakeDeceleration = 25.0f;
	public float rollDeceleration = 10.0f;
	public float boostSpeed = 15.0f;
	/// <summary>
	/// A full boost bar lasts two seconds; one pickup fills a quarter of it.
	/// </summary>
	public float boostUsePerSecond = 0.5f;
	public float boostPerPickup = 0.25f;
	public int coinValue = 10;

	private InGameScript inGameScript;
	private TaskManager taskManager;
	private LevelManager levelManager;
	private PowerupShop powerupShop;
	private PlayerPrefsData playerPrefsData;
	private AchievementsManager achievementsManager;
	private SoundEffects soundEffects;
	private float boost;
	private int boostMultiplier = 1;
	private bool[] stuntHeld = new bool[3];
	private bool wasAirborne;
	private bool bFinished;

	void Start () {
		GameObject gameController = GameObject.FindGameObjectWithTag ("GameController");
		inGameScript = gameController.GetComponent<InGameScript> ();
		taskManager = gameController.GetComponent<TaskManager> ();
		levelManager = gameController.GetComponent<LevelManager> ();
		powerupShop = gameController.GetComponent<PowerupShop> ();
		playerPrefsData = GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData> ();
		achievementsManager = GameObject.FindGameObjectWithTag ("Cake").GetComponent<AchievementsManager> ();
		soundEffects = GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ();
		crash = false;
		crashed = false;
		inGameScript.SetBoostBarValue (boost);
	}

	public void StartRace(){
		isControllable = true;
		levelManager.StartAIVehicles ();
		cameraTarget.NormalCamera ();
	}

	void FixedUpdate () {
		if (!isReady || !isControllable || crashed || bFinished)
			return;
		float speed = body.velocity.x;
		// The brake outweighs the accelerator.
		if (inGameScript.bAccelerate && !inGameScript.bBrake) {
			speed = Mathf.Min (speed + acceleration * Time.deltaTime, maxSpeed);
			soundEffects.Play_BikeMove ();
		} else {
			speed = Mathf.Max (speed - rollDeceleration * Time.deltaTime, 0);
			soundEffects.Play_BikeLeave ();
		}
		if (inGameScript.bBrake)
			speed = Mathf.Max (speed - brakeDeceleration * Time.deltaTime, 0);
		if (inGameScript.bBoost && boost > 0) {
			speed = maxSpeed + boostSpeed;
			boost = Mathf.Max (boost - boostUsePerSecond * Time.deltaTime, 0);
			inGameScript.SetBoostBarValue (boost);
		}
		// Flips turn the model while in the air.
		if (!bStuntCrash && inGameScript.bFlipBack)
			model.transform.Rotate (0, 0, 360 * Time.deltaTime);
		if (!bStuntCrash && inGameScript.bFlipFront)
			model.transform.Rotate (0, 0, -360 * Time.deltaTime);
		body.velocity = new Vector3 (speed, body.velocity.y, 0);
		wheel.angularVelocity = new Vector3 (0, 0, -speed);
	}

	void Update () {
		if (!isReady)
			return;
		magnet.SetActive (powerupShop.GetMagnetStatus ());
		bool airborne = !bStuntCrash;
		if (isControllable && !crashed && !bFinished) {
			bool[] stunts = {inGameScript.bStunt1, inGameScript.bStunt2, inGameScript.bStunt3};
			for (int i = 0; i < 3; i++) {
				// A stunt counts when it is let go in the air.
				if (airborne && stunts[i]) {
					stuntHeld[i] = true;
				} else if (airborne && stuntHeld[i]) {
					stuntHeld[i] = false;
					StuntPerformed (i);
				}
			}
			if (!airborne && wasAirborne && (stuntHeld[0] || stuntHeld[1] || stuntHeld[2]) && !GlobalVars.bLongJump)
				Crash ();
			if (!airborne)
				stuntHeld[0] = stuntHeld[1] = stuntHeld[2] = false;
		}
		wasAirborne = airborne;
		if (!bFinished && inGameScript.GetFinishStatus ()) {
			bFinished = true;
			FinishLevel ();
		}
	}

	void StuntPerformed(int stunt){
		taskManager.IncrementTaskCounter (TaskList.Stunt1 + stunt);
		playerPrefsData.IncrementStuntsPerformed ();
		achievementsManager.CheckStuntAchievements ();
		inGameScript.ActivatePopup (stunt);
	}

	void Crash(){
		crash = true;
		crashed = true;
		body.velocity = Vector3.zero;
		breakBike.ExplodeBike ();
		inGameScript.crashed.SetActive (true);
		soundEffects.Play_OneShots (1);
		soundEffects.Stop_BikeSounds (0);
		soundEffects.Stop_BikeSounds (1);
		soundEffects.Stop_BikeSounds (3);
	}

	/// <summary>
	/// A win is the crush or jump target met, or a race finished in the first three.
	/// </summary>
	void FinishLevel(){
		isControllable = false;
		body.velocity = Vector3.zero;
		bool win;
		if (GlobalVars.bCrushCars)
			win = levelManager.GetCrushWinStatus ();
		else if (GlobalVars.bLongJump)
			win = levelManager.GetJumpWinStatus ();
		else
			win = GlobalVars.raceEndPos >= 1 && GlobalVars.raceEndPos <= 3;
		if (win) {
			GameObject.Find ("FinishPoint").transform.Find ("FireworksParent").GetComponent<FireworksStarter> ().StartFireworks ();
			taskManager.SaveTasks ();
			inGameScript.CheckStarConditions ();
			achievementsManager.CheckStarAchievements ();
			inGameScript.DisplayLevelComplete ();
		} else {
			inGameScript.DisplayLevelFailed ();
		}
	}

	void OnTriggerEnter(Collider obj){
		if (obj.tag == "Coin") {
			Destroy (obj.gameObject);
			inGameScript.IncrementCurrentMoney (coinValue);
			soundEffects.Play_OneShots (0);
			playerPrefsData.IncrementCoinsCollected ();
			achievementsManager.CheckCoinAchievements ();
		} else if (obj.tag == "Boost" && !obj.name.Contains ("AutoBoost")) {
			Destroy (obj.gameObject);
			inGameScript.GetComponent<InGameUIEffects> ().BoostCollected ();
		} else if (obj.tag == "Checkpoint") {
			levelManager.SetRespawn ();
		} else if (obj.tag == "Breakable") {
			Destroy (obj.gameObject);
			taskManager.IncrementTaskCounter (TaskList.BreakObjects);
		} else if (obj.tag == "Car" && GlobalVars.bCrushCars) {
			// A crushed car is flattened and counts once.
			obj.enabled = false;
			obj.transform.localScale = new Vector3 (obj.transform.localScale.x, obj.transform.localScale.y * 0.2f, obj.transform.localScale.z);
			levelManager.IncrementCarCrushCount ();
		} else if (obj.tag == "Finish") {
			inGameScript.SetFinishStatus (true);
		}
	}

	public void BoostPicked(){
		boost = Mathf.Min (boost + boostPerPickup * boostMultiplier, 1.0f);
		inGameScript.SetBoostBarValue (boost);
	}

	/// <summary>
	/// The 2x power-up: each boost pickup fills the bar that many times over.
	/// </summary>
	public void BoostMultiplier(int multiplier){
		boostMultiplier = multiplier;
	}

	public void BlinkVehicle(){
		StartCoroutine (Blink ());
	}

	IEnumerator Blink(){
		for (int i = 0; i < 10; i++) {
			model.SetActive (!model.activeSelf);
			yield return new WaitForSeconds (0.15f);
		}
		model.SetActive (true);
	}
}
