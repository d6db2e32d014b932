/*
 * Sets up and runs one level. Start reads the level index from GlobalVars or the scene name and
 * picks one of three modes: timed car crushing, long jump, or a race against AI vehicles. It sets
 * up the matching labels, then calls SetupRamps to spawn the chosen rider, place the camera and
 * spawn AI. Each frame, Update updates the progress slider, the crush countdown or jump distance,
 * and race order through SortRacePositions. Other scripts call RespawnLevel, SetRespawn and
 * StartAIVehicles during play and read the win checks, sharing state through static fields on
 * GlobalVars and VehicleController.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {
	
	private InGameScript inGameScript;
	private TaskManager taskManager;
	/// <summary>
	/// Rider prefabs indexed by GlobalVars.iSelectedRider; Start spawns entry 0 first and
	/// SetupRamps replaces it with the selected one.
	/// </summary>
	public GameObject[]	Player = new GameObject[4];
	private Transform	tPlayerPos;
	/// <summary>
	/// AI prefabs; SpawnAIVehicles reorders this array in place, and it must hold exactly four
	/// entries to match the four spawn points and speeds.
	/// </summary>
	public GameObject[]	AIVehicles;
	/// <summary>
	/// Per-slot speed ranges filled by SetAISpeedLimits; slot 0 gets the fastest range.
	/// </summary>
	private float[]		aiSpeedMin = new float[4];
	private float[]		aiSpeedMax = new float[4];
	private GameObject[]	goAIVehicles;
	private RacePositionManager		racePositionManager;
	private FireworksStarter fireworksStarter;
	private bool		checkRacePosition;
	private Transform	tFinishPoint;
	private GameObject	goPlayer;
	/// <summary>
	/// Root transform of the current player vehicle, replaced on each setup and respawn.
	/// </summary>
	private Transform	tStigma;
	private Transform	tMainCamera;
	public UISlider		levelProg;
	public UISlider		levelCheckpoint;
	public GameObject	levelProgAIParent;
	private UISlider[]	levelProgAI;
	/// <summary>
	/// Checkpoint position; Vector3.zero means none is saved, so RespawnLevel keeps the start
	/// position.
	/// </summary>
	private Vector3		respawnPos;
	/// <summary>
	/// Money held when the checkpoint was saved; respawning sets the current money back to it.
	/// </summary>
	private int			respawnMoney;
	private bool		bSpawnAI = true;
	public UILabel		timerText;
	public UILabel		crushText;
	public UILabel		distanceText;
	private float		timer;
	private float		distance;
	private Vector3		jumpStartPos;
	private int			crushTarget;
	private int			crushCurrent;
	private int			distanceTarget;
	[HideInInspector]
	public int			tempVehicleNum;

	void Start(){
		inGameScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<InGameScript> ();
		taskManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<TaskManager> ();
		tPlayerPos = GameObject.FindGameObjectWithTag ("PlayerStartPos").transform;
		// This first vehicle only exists until SetupRamps destroys it and spawns the selected
		// rider.
		goPlayer = (GameObject)Instantiate (Player[0], tPlayerPos.position, Player[0].transform.rotation);
		tStigma = goPlayer.transform;
		tMainCamera = GameObject.FindGameObjectWithTag ("MainCamera").transform;
		tFinishPoint = GameObject.Find ("FinishPoint").transform;
		fireworksStarter = tFinishPoint.Find("FireworksParent").GetComponent<FireworksStarter>();
		respawnPos = Vector3.zero;
		respawnMoney = 0;
		// One slider per child of levelProgAIParent; SortRacePositions pairs child a with AI
		// vehicle a, so there must be no more children than AI vehicles.
		levelProgAI = new UISlider[levelProgAIParent.transform.childCount];
		for(int a = 0; a < levelProgAI.Length; a++){
			levelProgAI[a] = levelProgAIParent.transform.GetChild(a).GetComponent<UISlider>();
		}
		string currentScene = Application.loadedLevelName;
		// Drops the first six characters of the scene name and parses the rest as a 1-based level
		// number, e.g. a remainder of 12 gives levelNum 12; int.Parse throws if the remainder is
		// not an integer.
		int levelNum = int.Parse(currentScene.Remove(0,6));
		// A negative index means none was chosen beforehand, so the scene decides: levelNum 12
		// becomes index 11.
		if(GlobalVars.iCurrentLevel < 0){
			GlobalVars.iCurrentLevel = levelNum - 1;
		}
		// Indices 4, 10, 16, 22 and 28, every sixth from 4, are crush levels: no AI, a countdown
		// and a crush target.
		if(GlobalVars.iCurrentLevel == 4 || GlobalVars.iCurrentLevel == 10 || GlobalVars.iCurrentLevel == 16 ||
		   GlobalVars.iCurrentLevel == 22 || GlobalVars.iCurrentLevel == 28){
			bSpawnAI = false;
			GlobalVars.bCrushCars = true;
			GlobalVars.bLongJump = false;
			if(GlobalVars.iCurrentLevel == 4){
				timer = 60.0f;
				crushTarget = 50;
				GlobalVars.crushTarget = 50;
			}else if(GlobalVars.iCurrentLevel == 10){
				timer = 70.0f;
				crushTarget = 55;
				GlobalVars.crushTarget = 55;
			}else if(GlobalVars.iCurrentLevel == 16){
				timer = 75.0f;
				crushTarget = 65;
				GlobalVars.crushTarget = 65;
			}else if(GlobalVars.iCurrentLevel == 22){
				timer = 85.0f;
				crushTarget = 80;
				GlobalVars.crushTarget = 80;
			}else if(GlobalVars.iCurrentLevel == 28){
				timer = 120.0f;
				crushTarget = 100;
				GlobalVars.crushTarget = 100;
			}
			timerText.text = "时间剩余: " + Mathf.CeilToInt(timer).ToString();
			crushText.text = "破碎: " + crushCurrent + "/" + crushTarget;
			timerText.gameObject.SetActive(true);
			crushText.gameObject.SetActive(true);
			distanceText.gameObject.SetActive(false);
			levelProgAIParent.SetActive(false);
		}else if(GlobalVars.iCurrentLevel == 5 || GlobalVars.iCurrentLevel == 11 || GlobalVars.iCurrentLevel == 17 ||
		         GlobalVars.iCurrentLevel == 23 || GlobalVars.iCurrentLevel == 29){
			bSpawnAI = false;
			GlobalVars.bCrushCars = false;
			GlobalVars.bLongJump = true;
			timerText.gameObject.SetActive(false);
			crushText.gameObject.SetActive(false);
			jumpStartPos = GameObject.Find("Levels/JumpStartPos").transform.position;
			distance = 0.0f;
			if(GlobalVars.iCurrentLevel == 5){
				distanceTarget = 135;
			}else if(GlobalVars.iCurrentLevel == 11){
				distanceTarget = 200;
			}else if(GlobalVars.iCurrentLevel == 17){
				distanceTarget = 350;
			}else if(GlobalVars.iCurrentLevel == 23){
				distanceTarget = 500;
			}else if(GlobalVars.iCurrentLevel == 29){
				distanceTarget = 700;
			}
			GlobalVars.jumpTarget = distanceTarget;
			distanceText.text = distance.ToString("F2") + "/" + distanceTarget + "ft";
			distanceText.gameObject.SetActive(true);
			levelProgAIParent.SetActive(false);
		}else{
			bSpawnAI = true;
			GlobalVars.bCrushCars = false;
			GlobalVars.bLongJump = false;
			timerText.gameObject.SetActive(false);
			crushText.gameObject.SetActive(false);
			distanceText.gameObject.SetActive(false);
			levelProgAIParent.SetActive(true);
		}
		if(bSpawnAI){
			// Allocated here because SpawnAIVehicles, reached through SetupRamps below, destroys
			// these entries and writes new ones into the same slots.
			goAIVehicles = new GameObject[AIVehicles.Length];
			for(int a = 0; a < goAIVehicles.Length; a++){
				goAIVehicles[a] = (GameObject)Instantiate(AIVehicles[a], Vector3.zero, Quaternion.identity);
			}
		}
		// Must run after the mode is chosen, since SpawnAIVehicles reads bSpawnAI.
		SetupRamps (GlobalVars.iCurrentLevel);
		if (GlobalVars.iSelectedRider < 0) {
			GlobalVars.iSelectedRider = 0;
		}
		// Clears the previous finishing position and level money for this run.
		GlobalVars.raceEndPos = 0;
		GlobalVars.iLevelMoney = 0;
	}
	
	void Update(){
		
		if (inGameScript.bReset) {
			fireworksStarter.StopFireworks();
		}
		if (tStigma) {		
			// Progress is body x over finish x, which assumes the start sits near x = 0: a body at
			// x 50 with the finish at 200 gives 0.25.
			levelProg.value = tStigma.Find ("Body").position.x / tFinishPoint.position.x;
		}
		
		// Race order is recomputed every frame while GlobalVars.iLevelMoney is zero or less.
		if (checkRacePosition && GlobalVars.iLevelMoney <= 0) {
			SortRacePositions ();
		}
		if(GlobalVars.bCrushCars && VehicleController.isControllable){
			// The countdown only advances while the vehicle is controllable; at zero the level is
			// finished once, and the crush count is copied to GlobalVars.
			if(timer > 0.0f){
				timer -= Time.deltaTime;
				timerText.text = "时间剩余: " + Mathf.CeilToInt(timer).ToString();
			}else if(!inGameScript.GetFinishStatus()){
				timer = 0.0f;
				timerText.text = "时间剩余: 0";
				inGameScript.SetFinishStatus(true);
				GlobalVars.crushCurrent = crushCurrent;
			}
			taskManager.SetTaskCounter(TaskList.CrushCars, crushCurrent);
		}else if(GlobalVars.bLongJump && VehicleController.isControllable && goPlayer != null){
			// Signed distance: negative while the body is still behind the jump start.
			distance = goPlayer.GetComponent<VehicleController>().body.transform.position.x - jumpStartPos.x;
			
			// Behind the start, obstacle contact flagged by StuntCheck is cleared, so only a crash
			// after passing the start ends the run.
			if(distance <= 0.0f){
				VehicleController.bStuntCrash = false;
			}else if(distance > 0.0f){
				distanceText.text = distance.ToString("F2") + "/" + distanceTarget + "ft";
				// Past the start, a stunt crash finishes the level at the current distance.
				if(VehicleController.bStuntCrash)
					inGameScript.SetFinishStatus(true);
				
				GlobalVars.jumpCurrent = distance;
				taskManager.SetTaskCounter(TaskList.Distance, Mathf.CeilToInt(distance));
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the level start: destroys the old player and spawns the selected rider at the start
	/// with control off. It resets the game controller, puts the checkpoint back at the start,
	/// respawns AI around the player and places the camera. isReady stays false until all of that
	/// is done.
	/// </summary>
	private void SetupRamps(int levelNum){
		//restart spawn
		VehicleController.isReady = false;
		Destroy (goPlayer);
		
		// A negative selection falls back to tempVehicleNum; Start only forces 0 after this call.
		if (GlobalVars.iSelectedRider < 0) {
			GlobalVars.iSelectedRider = tempVehicleNum;
		}
		goPlayer = (GameObject)Instantiate (Player[GlobalVars.iSelectedRider], tPlayerPos.transform.position, Player[GlobalVars.iSelectedRider].transform.rotation);
		goPlayer.SetActive (true);
		
		tStigma = goPlayer.transform;
		tStigma.position = tPlayerPos.position;
		VehicleController.isControllable = false;
		inGameScript.ResetAll ();
		respawnPos = tStigma.position;
		respawnMoney = 0;
		SpawnAIVehicles (tStigma.position);
		// Fixed camera start position, also handed to CameraTarget.
		Vector3 v3CameraPos = new Vector3(-10.0f, 5.0f, -7.0f);
		tMainCamera.position = v3CameraPos;
		CameraTarget.v3InitialPosition = v3CameraPos;
		Camera.main.GetComponent<SmoothFollow> ().target = tStigma.Find ("Body/CameraTarget").transform;
		VehicleController.isReady = true;
		StartCoroutine (SetInitialCam ());
		// SortRacePositions writes to this manager, so it is fetched from each new player.
		racePositionManager = tStigma.GetComponent<RacePositionManager> ();
	}
	
	/// <summary>
	/// Waits until the end of the second frame before setting the follow target, distance, height
	/// and a zero rotation, so these values apply after the new vehicle has been through its first
	/// frames.
	/// </summary>
	private IEnumerator SetInitialCam() {
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		tMainCamera.GetComponent<SmoothFollow>().target = tStigma.Find("Body/CameraTarget").transform;
		tMainCamera.GetComponent<SmoothFollow>().distance = 10f;
		tMainCamera.GetComponent<SmoothFollow>().height = 1.5f;
		tMainCamera.eulerAngles = new Vector3 (0, 0, 0);
	}
	
	/// <summary>
	/// Replaces only the player vehicle, leaving AI and timers alone. It places the vehicle at the
	/// saved checkpoint, restores the saved money, clears crash flags and fireworks, and resets the
	/// camera the same way SetupRamps does.
	/// </summary>
	public void RespawnLevel() {
		//restart respawn
		GlobalVars.bRespawn = true;
		Destroy (goPlayer);
		goPlayer = (GameObject)Instantiate (Player[GlobalVars.iSelectedRider], tPlayerPos.transform.position, Player[GlobalVars.iSelectedRider].transform.rotation); tStigma = goPlayer.transform;
		if(respawnPos != Vector3.zero)
			tStigma.position = respawnPos;
		// Sets money to the checkpoint amount through a delta: with 120 now and 80 saved, it adds
		// -40.
		inGameScript.IncrementCurrentMoney (-inGameScript.GetCurrentMoney () + respawnMoney);
		VehicleController.crash = false;
		VehicleController.crashed = false;
		fireworksStarter.StopFireworks();
		Vector3 v3CameraPos = new Vector3(-10.0f, 5.0f, -7.0f);
		tMainCamera.position = v3CameraPos;
		CameraTarget.v3InitialPosition = v3CameraPos;
		tMainCamera.GetComponent<SmoothFollow> ().distance = 10f;
		tMainCamera.GetComponent<SmoothFollow>().height = 1.5f;
		tMainCamera.eulerAngles = new Vector3 (0, 0, 0);
		goPlayer.GetComponent<VehicleController>().BlinkVehicle();
		StartCoroutine (SetInitialCam ());
		racePositionManager = tStigma.GetComponent<RacePositionManager> ();
	}
	
	/// <summary>
	/// Saves a given checkpoint together with the money held at that moment.
	/// </summary>
	public void SetRespawn(Vector3 pos) {		
		respawnPos = pos;
		respawnMoney = inGameScript.GetCurrentMoney ();
	}
	
	public void SetRespawn() {
		// Saves the player's current body position raised by 2 units, so the respawned vehicle
		// starts above where it was.
		respawnPos = tStigma.GetComponent<VehicleController>().body.position + new Vector3 (0, 2, 0);
		respawnMoney = inGameScript.GetCurrentMoney ();
	}
	
	/// <summary>
	/// Gives control to each AI vehicle that has not finished and removes drag from all of them;
	/// does nothing in crush and jump levels.
	/// </summary>
	public void StartAIVehicles() {
		if (bSpawnAI) {
			for (int a = 0; a < goAIVehicles.Length; a++) {
				if(!goAIVehicles[a].GetComponent<AIVehicleController>().bFinished){
					goAIVehicles[a].GetComponent<AIVehicleController>().isControllable = true;
				}
				goAIVehicles[a].GetComponent<AIVehicleController>().body.drag = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Needs goAIVehicles allocated, which Start does before any call.
	/// </summary>
	private void DestroyAIVehicles() {
		for (int a = 0; a < goAIVehicles.Length; a++) {
			Destroy(goAIVehicles[a]);
		}
	}
	
	/// <summary>
	/// Replaces the AI vehicles with fresh ones around playerPos at randomised speeds; in non-race
	/// levels it only turns on race-position checks.
	/// </summary>
	private void SpawnAIVehicles(Vector3 playerPos) {
		//restart AI spawn
		if (bSpawnAI) {
			DestroyAIVehicles ();

			Vector3[] spawnPoints = new Vector3[4];
			float spawnOffset = 3.0f;
			
			// Slot 0 starts 3 units ahead in x and the others 3, 6 and 9 behind, each set a little
			// further along z, from 0.4 to 0.7.
			spawnPoints[0] = playerPos + new Vector3(spawnOffset, 0, 0.4f);
			spawnPoints[1] = playerPos - new Vector3(spawnOffset, 0, -0.5f);
			spawnPoints[2] = playerPos - new Vector3(spawnOffset * 2, 0, -0.6f);
			spawnPoints[3] = playerPos - new Vector3(spawnOffset * 3, 0, -0.7f);
			
			float[] aiSpeed = new float[4];

			SetAISpeedLimits ();
			// Each slot draws a speed from its own range, e.g. level 0 slot 2 gets between 27 and
			// 29.
			for (int a = 0; a < aiSpeed.Length; a++) {
				aiSpeed [a] = Random.Range (aiSpeedMin [a], aiSpeedMax [a]);
			}
			
			// For a from 1 to 3, Random.Range(0, a) picks an earlier index because the integer max
			// is exclusive, so j never equals a. The speed, then separately the prefab, at a is
			// swapped with index j; at a = 0 nothing moves. The new prefab order stays in
			// AIVehicles for the next spawn.
			for (int a = 0; a < aiSpeed.Length; a++) {
				int j = Random.Range (0, a);
				if (j != a) {
					float tmp = aiSpeed [a];
					aiSpeed [a] = aiSpeed [j];
					aiSpeed [j] = tmp;
				}
				j = Random.Range (0, a);
				if (j != a) {
					GameObject tmp = AIVehicles [a];
					AIVehicles [a] = AIVehicles [j];
					AIVehicles [j] = tmp;
				}
			}
			
			for (int a = 0; a < AIVehicles.Length; a++) {
				goAIVehicles [a] = (GameObject)Instantiate (AIVehicles [a], spawnPoints [a], AIVehicles [a].transform.rotation);
				goAIVehicles [a].SetActive (true);
				goAIVehicles [a].GetComponent<AIVehicleController> ().speed = aiSpeed [a];
			}
		}
		checkRacePosition = true;
	}
	
	/// <summary>
	/// Without AI the player is always first. Otherwise it updates the AI progress sliders and
	/// counts AI vehicles whose first child is further along x than the player's; ties do not
	/// count. With two ahead, racePosition is 2, marker index 2 is shown and raceEndPos is 3.
	/// </summary>
	private void SortRacePositions() {
		if (!bSpawnAI) {
			GlobalVars.raceEndPos = 1;
			racePositionManager.SetPosition (0);
		} else {
			for (int a = 0; a < levelProgAI.Length; a++) {
				levelProgAI [a].value = goAIVehicles[a].transform.GetChild (0).transform.position.x / tFinishPoint.position.x;
			}
			
			checkRacePosition = false;
			int racePosition = 0;
			for (int b = 0; b < goAIVehicles.Length; b++) {
				if (tStigma.GetChild (0).transform.position.x < goAIVehicles [b].transform.GetChild (0).transform.position.x) {
					racePosition++;
				}
			}
			GlobalVars.raceEndPos = racePosition + 1;
			racePositionManager.SetPosition (racePosition);
			checkRacePosition = true;
		}
	}
	
	/// <summary>
	/// Only race indices have entries: 0–3, 6–9, 12–15, 18–21 and 24–27. Any other index leaves the
	/// arrays as they were, which on first use is all zeros and gives speed 0.
	/// </summary>
	private void SetAISpeedLimits(){
		switch (GlobalVars.iCurrentLevel) {
		case 0:
			aiSpeedMin [0] = 31;
			aiSpeedMax [0] = 32;
			aiSpeedMin [1] = 30;
			aiSpeedMax [1] = 31;
			aiSpeedMin [2] = 27;
			aiSpeedMax [2] = 29;
			aiSpeedMin [3] = 25;
			aiSpeedMax [3] = 27;
			break;
		case 1:
			aiSpeedMin [0] = 34;
			aiSpeedMax [0] = 35;
			aiSpeedMin [1] = 33;
			aiSpeedMax [1] = 34;
			aiSpeedMin [2] = 30;
			aiSpeedMax [2] = 32;
			aiSpeedMin [3] = 28;
			aiSpeedMax [3] = 30;
			break;
		case 2:
			aiSpeedMin [0] = 36;
			aiSpeedMax [0] = 37;
			aiSpeedMin [1] = 35;
			aiSpeedMax [1] = 36;
			aiSpeedMin [2] = 33;
			aiSpeedMax [2] = 35;
			aiSpeedMin [3] = 31;
			aiSpeedMax [3] = 33;
			break;
		case 3:
			aiSpeedMin [0] = 38;
			aiSpeedMax [0] = 39;
			aiSpeedMin [1] = 37;
			aiSpeedMax [1] = 38;
			aiSpeedMin [2] = 35;
			aiSpeedMax [2] = 36;
			aiSpeedMin [3] = 33;
			aiSpeedMax [3] = 35;
			break;

		case 6:
			aiSpeedMin [0] = 42;
			aiSpeedMax [0] = 43;
			aiSpeedMin [1] = 41;
			aiSpeedMax [1] = 42;
			aiSpeedMin [2] = 39;
			aiSpeedMax [2] = 40;
			aiSpeedMin [3] = 37;
			aiSpeedMax [3] = 39;
			break;
		case 7:
			aiSpeedMin [0] = 44;
			aiSpeedMax [0] = 45;
			aiSpeedMin [1] = 42;
			aiSpeedMax [1] = 44;
			aiSpeedMin [2] = 40;
			aiSpeedMax [2] = 42;
			aiSpeedMin [3] = 38;
			aiSpeedMax [3] = 40;
			break;
		case 8:
			aiSpeedMin [0] = 45;
			aiSpeedMax [0] = 46;
			aiSpeedMin [1] = 43;
			aiSpeedMax [1] = 45;
			aiSpeedMin [2] = 41;
			aiSpeedMax [2] = 43;
			aiSpeedMin [3] = 39;
			aiSpeedMax [3] = 41;
			break;
		case 9:
			aiSpeedMin [0] = 46;
			aiSpeedMax [0] = 47;
			aiSpeedMin [1] = 45;
			aiSpeedMax [1] = 46;
			aiSpeedMin [2] = 43;
			aiSpeedMax [2] = 45;
			aiSpeedMin [3] = 41;
			aiSpeedMax [3] = 43;
			break;

		case 12:
			aiSpeedMin [0] = 49;
			aiSpeedMax [0] = 50;
			aiSpeedMin [1] = 48;
			aiSpeedMax [1] = 49;
			aiSpeedMin [2] = 46;
			aiSpeedMax [2] = 47;
			aiSpeedMin [3] = 45;
			aiSpeedMax [3] = 46;
			break;
		case 13:
			aiSpeedMin [0] = 50;
			aiSpeedMax [0] = 51;
			aiSpeedMin [1] = 49;
			aiSpeedMax [1] = 50;
			aiSpeedMin [2] = 47;
			aiSpeedMax [2] = 48;
			aiSpeedMin [3] = 46;
			aiSpeedMax [3] = 47;
			break;
		case 14:
			aiSpeedMin [0] = 52;
			aiSpeedMax [0] = 53;
			aiSpeedMin [1] = 51;
			aiSpeedMax [1] = 52;
			aiSpeedMin [2] = 49;
			aiSpeedMax [2] = 50;
			aiSpeedMin [3] = 48;
			aiSpeedMax [3] = 49;
			break;
		case 15:
			aiSpeedMin [0] = 53;
			aiSpeedMax [0] = 54;
			aiSpeedMin [1] = 52;
			aiSpeedMax [1] = 53;
			aiSpeedMin [2] = 51;
			aiSpeedMax [2] = 52;
			aiSpeedMin [3] = 50;
			aiSpeedMax [3] = 51;
			break;

		case 18:
			aiSpeedMin [0] = 56;
			aiSpeedMax [0] = 57;
			aiSpeedMin [1] = 55;
			aiSpeedMax [1] = 56;
			aiSpeedMin [2] = 54;
			aiSpeedMax [2] = 55;
			aiSpeedMin [3] = 53;
			aiSpeedMax [3] = 54;
			break;
		case 19:
			aiSpeedMin [0] = 57;
			aiSpeedMax [0] = 58;
			aiSpeedMin [1] = 56;
			aiSpeedMax [1] = 57;
			aiSpeedMin [2] = 55;
			aiSpeedMax [2] = 56;
			aiSpeedMin [3] = 54;
			aiSpeedMax [3] = 55;
			break;
		case 20:
			aiSpeedMin [0] = 58;
			aiSpeedMax [0] = 59;
			aiSpeedMin [1] = 57;
			aiSpeedMax [1] = 58;
			aiSpeedMin [2] = 56;
			aiSpeedMax [2] = 57;
			aiSpeedMin [3] = 55;
			aiSpeedMax [3] = 56;
			break;
		case 21:
			aiSpeedMin [0] = 59;
			aiSpeedMax [0] = 60;
			aiSpeedMin [1] = 58;
			aiSpeedMax [1] = 59;
			aiSpeedMin [2] = 57;
			aiSpeedMax [2] = 58;
			aiSpeedMin [3] = 56;
			aiSpeedMax [3] = 57;
			break;

		case 24:
			aiSpeedMin [0] = 65;
			aiSpeedMax [0] = 66;
			aiSpeedMin [1] = 64;
			aiSpeedMax [1] = 65;
			aiSpeedMin [2] = 63;
			aiSpeedMax [2] = 64;
			aiSpeedMin [3] = 62;
			aiSpeedMax [3] = 63;
			break;
		case 25:
			aiSpeedMin [0] = 66;
			aiSpeedMax [0] = 67;
			aiSpeedMin [1] = 65;
			aiSpeedMax [1] = 66;
			aiSpeedMin [2] = 64;
			aiSpeedMax [2] = 65;
			aiSpeedMin [3] = 63;
			aiSpeedMax [3] = 64;
			break;
		case 26:
			aiSpeedMin [0] = 67;
			aiSpeedMax [0] = 68;
			aiSpeedMin [1] = 66;
			aiSpeedMax [1] = 67;
			aiSpeedMin [2] = 65;
			aiSpeedMax [2] = 66;
			aiSpeedMin [3] = 64;
			aiSpeedMax [3] = 65;
			break;
		case 27:
			aiSpeedMin [0] = 69;
			aiSpeedMax [0] = 70;
			aiSpeedMin [1] = 68;
			aiSpeedMax [1] = 69;
			aiSpeedMin [2] = 67;
			aiSpeedMax [2] = 68;
			aiSpeedMin [3] = 66;
			aiSpeedMax [3] = 67;
			break;
		}
	}
	
	/// <summary>
	/// Called once per crushed car; refreshes the label with the new count.
	/// </summary>
	public void IncrementCarCrushCount(){
		crushCurrent += 1;
		crushText.text = "破碎: " + crushCurrent.ToString() + "/" + crushTarget;
	}
	
	/// <summary>
	/// True once the count reaches the target, inclusive.
	/// </summary>
	public bool GetCrushWinStatus(){
		if(crushCurrent >= crushTarget)
			return true;
		return false;
	}
	
	/// <summary>
	/// Uses the last distance set by Update, which only changes in jump levels while the vehicle is
	/// controllable.
	/// </summary>
	public bool GetJumpWinStatus(){
		if(distance >= distanceTarget)
			return true;
		return false;
	}
	
}
