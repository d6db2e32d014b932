using UnityEngine;

public class CameraFollow2D : MonoBehaviour {

	public Transform target;

	private Transform cam;

	// Use this for initialization
	void Start () {
		cam = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the camera's own depth and follows only x and y.
		cam.position = new Vector3 (target.position.x, target.position.y, cam.position.z);
	}
}
