using UnityEngine;

public class CoinMagnetism : MonoBehaviour {
	
	private bool	isMagnetised;
	private Transform	target;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isMagnetised) {
			if (target) {
				// Moves the parent toward what entered the trigger at 25 units per second,
				// measured from this child's position.
				transform.parent.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * 25);
			}
		}
	}
	
	void OnTriggerEnter(Collider obj){
		// Only the first object to enter becomes the target.
		if (!isMagnetised) {
			target = obj.transform;
			isMagnetised = true;
		}
	}
}
