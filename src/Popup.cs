/*
 * Plays scale and position tweens whenever the popup is enabled.
 */
using UnityEngine;

public class Popup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable ()
	{
		gameObject.GetComponent<TweenScale>().enabled = true;
		gameObject.GetComponent<TweenPosition>().enabled = true;
	}

	/// <summary>
	/// Rewinds both tweens after hiding, so the next enable replays the popup from the start.
	/// </summary>
	public void DisableGameObject ()
	{
		gameObject.SetActive(false);
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
		gameObject.GetComponent<TweenPosition>().ResetToBeginning();
	}
}
