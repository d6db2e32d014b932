/*
 * Switches the Camera component off while Time.timeScale is 0 and back on when time runs again.
 */
using UnityEngine;

public class HideCamera : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0 && gameObject.GetComponent<Camera>().enabled == true)
			gameObject.GetComponent<Camera>().enabled = false;
		else if (Time.timeScale != 0 && gameObject.GetComponent<Camera>().enabled == false)
			gameObject.GetComponent<Camera>().enabled = true;
	}

	public void Hide ()
	{
		// Deactivating the object also stops Update, so the camera stays off until the object is
		// reactivated.
		gameObject.SetActive (false);
	}
}
