/*
 * Moves a boat back and forth between two local x limits at a random height and speed. Each time
 * it passes a limit, it turns to face the other way and picks a new speed, so boats do not move in
 * step.
 */
using UnityEngine;

public class Boat : MonoBehaviour {

	private int speed = 0;

	private const int speed_Min = 1;
	private const int speed_Max = 10;
	private const int x_start = -10000;
	private const int x_end = 15900;
	private const float y_Min = -5;
	private const float y_Max = -1.5f;
	private const float yMultiplier = 300;

	// Use this for initialization
	void Start () {
		// The random factor from -5 to -1.5 times 300 gives a local y between -1500 and -450.
		transform.localPosition = new Vector3 (transform.localPosition.x, Random.Range (y_Min, y_Max) * yMultiplier, transform.localPosition.z);
		if (Random.Range (0, 2) == 0)
		{
			transform.eulerAngles = new Vector3(0, 0, 0);
		}
		else
		{
			transform.eulerAngles = new Vector3(0, 180, 0);
		}

		SetRandomSpeed ();
	}
	
	// Update is called once per frame
	void Update () {
		// Translate works in the boat's own space, so at a yaw of 180 the same positive x step
		// moves it toward lower x.
		transform.Translate (speed * Time.deltaTime * 100, 0, 0);
		if (transform.localPosition.x <= x_start)
		{
			SetRandomSpeed();
			transform.localEulerAngles = new Vector3(0, 0, 0);
			// Placing it speed units inside the limit keeps the x <= x_start test from firing
			// again on the next frame.
			transform.localPosition = new Vector3(x_start + speed, transform.localPosition.y, transform.localPosition.z);
		}
		else if (transform.localPosition.x >= x_end)
		{
			SetRandomSpeed();
			transform.localEulerAngles = new Vector3(0, 180, 0);
			transform.localPosition = new Vector3(x_end - speed, transform.localPosition.y, transform.localPosition.z);
		}
	}

	void SetRandomSpeed ()
	{
		// The integer overload excludes the maximum, so speed is 1 to 9, which is 100 to 900 units
		// per second.
		speed = Random.Range (speed_Min, speed_Max);
	}
}
