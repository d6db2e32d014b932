using UnityEngine;

public class CloudControl : MonoBehaviour {

	private Transform[] clouds;

	private float minSpeed = 1;
	private float maxSpeed = 2;
	private float xDeviation_Min = -10;
	private float xDeviation_Max = 10;
	private float yDeviation_Min = -15;
	private float yDeviation_Max = 15;
	private float zDeviation_Min = -10;
	private float zDeviation_Max = 10;

	// Use this for initialization
	void Start () {
		clouds = new Transform[transform.childCount];
		for (int i = 0; i < clouds.Length; i ++)
		{
			clouds[i] = transform.GetChild(i);
			// Offsets are applied before the limits are read, so the limits include the random
			// shift.
			clouds[i].position += new Vector3 (Random.Range(xDeviation_Min, xDeviation_Max), Random.Range(yDeviation_Min, yDeviation_Max), Random.Range(zDeviation_Min, zDeviation_Max));
		}

		foreach (Transform cloud in clouds)
		{
			// Every cloud wraps from the first child's x back to the last child's x, so children
			// are expected ordered from left to right.
			cloud.GetComponent<Cloud>().SetLimits(Random.Range(minSpeed, maxSpeed), clouds[clouds.Length - 1].position.x, clouds[0].position.x);
		}
	}
}
