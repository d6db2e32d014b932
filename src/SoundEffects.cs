/*
 * Audio controller that lives across scene loads. Start gets PlayerPrefsData from the object
 * tagged Cake, applies the music volume and starts menu music. Menu and game music never play
 * together, Play_BikeMove and Play_BikeLeave switch the bike engine loops, and each volume setter
 * also saves its level.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {
	
	public static bool	bSound;
	public static bool	bSettingsMenu = false;

	public static float fSoundLevel;
	public static float fMusicLevel;
	
	public AudioSource menuBGM;
	public AudioSource gameBGM;
	public AudioSource oneShot_Coin;
	public AudioSource oneShot_Others;
	
	public AudioSource[] menuSounds;
	public AudioSource[] otherSounds;
	public AudioSource[] bikeSounds;
	public AudioClip[] oneShots;
	
	public static bool bPaused;
	
	private bool	bikeAccel;

	PlayerPrefsData playerPrefsData;
	
	void Start () {
		playerPrefsData = GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData> ();
		SetMusicVolume ();
		
		Play_Music_Menu ();
		DontDestroyOnLoad(gameObject);
	}
	
	public void Play_Music_Menu(){
		if (!menuBGM.isPlaying) {
			menuBGM.Play ();
			gameBGM.Stop ();
		}
	}
	
	public void Play_Music_Game(){
		if (!gameBGM.isPlaying) {
			menuBGM.Stop ();
			gameBGM.Play ();
		}
	}
	
	public void Stop_Music_Game(){
		gameBGM.Stop ();
	}
	
	public void StopAllMusic(){
		menuBGM.Stop ();
		gameBGM.Stop ();
	}
	
	public void Play_MenuSound(int index){
		menuSounds [index].Play();
	}
	
	public void Play_OtherSounds(int index){
		otherSounds [index].Play();
	}
	
	public void Play_BikeSounds(int index){

		if (!bikeSounds[index].isPlaying && !VehicleController.crashed) {
				bikeSounds [index].Play ();
			}
	}
	
	/// <summary>
	/// Index 0 plays on the coin source, which SetSoundVolume keeps quieter; every other clip
	/// shares the second source.
	/// </summary>
	public void Play_OneShots(int index){
		if (index == 0) {
			oneShot_Coin.PlayOneShot(oneShots [index]);
		} else {
			oneShot_Others.PlayOneShot(oneShots [index]);
		}
	}
	
	/// <summary>
	/// Sets bikeAccel so the next Play_BikeLeave plays clip 3 instead of clip 0.
	/// </summary>
	public void Play_BikeMove(){
		
		if (!bikeSounds [1].isPlaying && !VehicleController.crashed) {
			bikeSounds [1].Play ();
		}
		bikeSounds [3].Stop ();
		bikeSounds [0].Stop ();
		bikeAccel = true;
		
	}
	
	/// <summary>
	/// After movement clip 3 plays; otherwise clip 0 plays unless paused.
	/// </summary>
	public void Play_BikeLeave(){
		
		
		if (!bikeSounds [3].isPlaying && !VehicleController.crashed) {
			if(bikeAccel){
				bikeSounds [3].Play ();
			}else{
				if(!bikeSounds [0].isPlaying && !bPaused){
					bikeSounds [0].Play ();
				}
			}
		}
		bikeSounds[1].Stop ();
		bikeAccel = false;
		
	}
	
	public void Stop_MenuSound(int index){
		menuSounds [index].Stop ();
	}
	
	public void Stop_OtherSounds(int index){
		otherSounds [index].Stop ();
	}
	
	public void Stop_BikeSounds(int index){
		bikeSounds [index].Stop ();
	}
	
	/// <summary>
	/// These fixed counts require at least 4 menu, 7 other and 5 bike sources.
	/// </summary>
	public void StopAllSounds(){
		for(int a = 0; a < 4; a++){
			Stop_MenuSound(a);
		}
		for(int a = 0; a < 7; a++){
			Stop_OtherSounds(a);
		}
		for(int a = 0; a < 5; a++){
			Stop_BikeSounds(a);
		}
	}
	
	public void SetMusicVolume(){

		menuBGM.volume = fMusicLevel;
		// Game music plays at a quarter of the level: 0.8 gives 0.2.
		gameBGM.volume = fMusicLevel / 4f;
		playerPrefsData.SetMusicLevel (fMusicLevel);
	}
	
	public void SetSoundVolume(){
		for(int a = 0; a < 4; a++){
			menuSounds[a].volume = fSoundLevel;
		}
		for(int a = 0; a < 7; a++){
			otherSounds[a].volume = fSoundLevel;
		}
		for(int a = 0; a < 5; a++){
			bikeSounds[a].volume = fSoundLevel;
		}
		oneShot_Coin.volume = fSoundLevel / 2.5f;
		oneShot_Others.volume = fSoundLevel;
		otherSounds [3].volume = fSoundLevel / 1.8f;
		menuSounds [0].volume = fSoundLevel / 1.25f;
		bikeSounds [2].volume = fSoundLevel / 1.6f;
		playerPrefsData.SetSoundLevel (fSoundLevel);
	}
	
	/// <summary>
	/// Quarters both again without saving: at level 0.8, menu music drops to 0.2 and game music to
	/// 0.05; SetMusicVolume restores them.
	/// </summary>
	public void TempLowerMusicVolume(){
		menuBGM.volume = fMusicLevel / 4f;
		gameBGM.volume = fMusicLevel / 16f;
	}
}
