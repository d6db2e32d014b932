/*
 * Links the music and sound sliders to SoundEffects: Start loads the saved levels into the
 * sliders, and each change handler copies its slider value into the static level and has
 * SoundEffects apply it.
 */
using UnityEngine;

public class SettingsMenuScript : MonoBehaviour {
	
	private PlayerPrefsData playerPrefsData;
	private SoundEffects soundEffects;
	
	public UISlider musicSlider;
	public UISlider soundSlider;
	
	void Start()
    {
		playerPrefsData = GameObject.FindGameObjectWithTag("Cake").GetComponent<PlayerPrefsData>();
		soundEffects = GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>();
		musicSlider.value = playerPrefsData.GetMusicLevel();
		soundSlider.value = playerPrefsData.GetSoundLevel();
		soundEffects.SetSoundVolume();
	}
	
	public void MusicSliderChange()
    {
		SoundEffects.fMusicLevel = musicSlider.value;
		soundEffects.SetMusicVolume();
	}
	
	public void SoundSliderChange()
    {
		SoundEffects.fSoundLevel = soundSlider.value;
		soundEffects.SetSoundVolume();
		// A menu sound is played so the new effect volume can be heard right away.
		soundEffects.Play_MenuSound(0);
	}
}
