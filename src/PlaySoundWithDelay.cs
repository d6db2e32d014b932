/*
 * Once delay seconds have passed after each enable, plays the sound a single time at the global
 * sound level divided by 1.5 and turns on the particles.
 */
using UnityEngine;

public class PlaySoundWithDelay : MonoBehaviour {
		
	public AudioSource audioSource;
	public GameObject particles;
	
	public float delay;
	private float fTimer;
	
	private bool starShown;
	
	void OnEnable(){
		fTimer = delay;
		starShown = false;
	}
	
	void Update(){
		
		if( !starShown && fTimer <= 0 ){
			audioSource.volume = SoundEffects.fSoundLevel/1.5f;
			audioSource.Play ();
			starShown = true;
			particles.SetActive(true);
		}else{
			fTimer -= Time.deltaTime;
		}
		
	}
}
