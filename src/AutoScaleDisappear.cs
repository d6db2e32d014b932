/*
 * Plays a scale tween and a menu sound each time the object is enabled, then hides the object
 * about one second later. It rewinds the tween so the next enable starts from the beginning.
 */
using UnityEngine;

public class AutoScaleDisappear : MonoBehaviour {

	private float fTimer;

	void OnEnable ()
	{
		ResetScale ();
	}

	public void ResetScale ()
	{
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
		gameObject.GetComponent<TweenScale>().enabled = true;
		fTimer = 1f;
		GameObject.FindGameObjectWithTag ("Sound").GetComponent<SoundEffects> ().Play_MenuSound(3);
	}

	// Update is called once per frame
	void Update () {
		// fTimer counts down from 1, so at 60 fps the object hides after about 60 frames.
		if (fTimer <= 0f)
		{
			this.gameObject.SetActive(false);
			gameObject.GetComponent<TweenScale>().ResetToBeginning();
			fTimer = 1f;
		}
		else
		{
			fTimer -= Time.deltaTime;
		}
	}
}
