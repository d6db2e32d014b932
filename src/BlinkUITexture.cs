/*
 * Toggles this object's UITexture on and off every blinkTimer seconds, switching on the first
 * frame because fTimer starts at 0.
 */
using UnityEngine;

public class BlinkUITexture : MonoBehaviour {

	public float blinkTimer = 0.5f;
	private float fTimer = 0;

	void Update(){
		fTimer -= Time.deltaTime;

		if( fTimer <= 0 ) {
			gameObject.GetComponent<UITexture>().enabled = !gameObject.GetComponent<UITexture>().enabled;
			fTimer = blinkTimer;
		}
	}
}
