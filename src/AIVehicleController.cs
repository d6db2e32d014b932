using UnityEngine;

/// <summary>
/// AI rider: while controllable it drives along +x at speed times speed_AI, faster while an auto
/// boost lasts; AITrigger stops, boosts and finishes it.
/// </summary>
public class AIVehicleController : MonoBehaviour {

	public Rigidbody body;
	public float boostMultiplier = 1.5f;
	[HideInInspector]
	public float speed;
	[HideInInspector]
	public float speed_AI = 1;
	[HideInInspector]
	public bool isControllable;
	[HideInInspector]
	public bool bFinished;
	private float boostTimer;

	void FixedUpdate () {
		if (isControllable) {
			float boost = boostTimer > 0 ? boostMultiplier : 1;
			body.velocity = new Vector3 (speed * speed_AI * boost, body.velocity.y, 0);
			boostTimer -= Time.deltaTime;
		}
	}

	public void ActivateAutoBoost(float duration){
		boostTimer = duration;
	}
}
