/*
 * Scrolls a cloud toward lower x at speed*10 units per second. When it reaches endPos, it jumps
 * back to startPos. Until SetLimits is called, speed is 0.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

	private float speed;
	private float startPos;
	private float endPos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x <= endPos)
		{
			transform.position = new Vector3(startPos, transform.position.y, transform.position.z);
		}
		transform.Translate (-(speed * Time.deltaTime * 10), 0, 0);
	}

	public void SetLimits (float spd, float start, float end)
	{
		speed = spd;
		startPos = start;
		endPos = end;
	}
}
