/*
 * Instantiates the globalVars and sound prefabs at the origin on enable, unless an object tagged
 * Cake or Sound already exists.
 */
using UnityEngine;

public class CheckOneInstancePrefabs : MonoBehaviour {
	public GameObject globalVars;
	public GameObject sound;
	
	void OnEnable () {
		if(!GameObject.FindGameObjectWithTag("Cake"))
			Instantiate(globalVars, Vector3.zero, Quaternion.identity);
		if(!GameObject.FindGameObjectWithTag("Sound"))
			Instantiate(sound, Vector3.zero, Quaternion.identity);
    }
}
