using UnityEngine;

public class DestroyParticles : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// Removes the object once its particle system has stopped, so the system must not loop.
		if (! this.gameObject.GetComponent<ParticleSystem>().isPlaying)
		{
			Destroy(this.gameObject);
		}
	}
}
