/*
 * Each physics step, both display wheels are spun by the real wheel's rigidbody angular velocity,
 * passed straight to Rotate as Euler angles. Start records the starting local offsets, and wheels
 * needs at least two entries.
 */
using UnityEngine;

public class FakeWheels : MonoBehaviour {
	private	float		initialRealY;
	private	float		initialFakeY;
	private float		initialX;
	private	float		initialZ;
	public Transform	realWheel;
	public Transform[]	wheels;
	// Use this for initialization
	void Start () {
		initialRealY = realWheel.transform.localPosition.y;
		initialFakeY = transform.localPosition.y;
		initialX = transform.localPosition.x;
		initialZ = transform.localPosition.z;
	}
	
	void FixedUpdate(){
		wheels[0].Rotate(realWheel.GetComponent<Rigidbody>().angularVelocity);
		wheels[1].Rotate(realWheel.GetComponent<Rigidbody>().angularVelocity);
	}
}
