/*
 * Emits dust particles while this trigger overlaps any collider whose name contains "Ground". The
 * enter and exit callbacks set a flag, and Update turns that flag into an emission rate of 4 or 0
 * for the first child's particle system.
 */
using UnityEngine;

public class DustEmitter : MonoBehaviour {

	public static bool emitDust;

	private bool entered;
	private ParticleSystem particles;

	// Use this for initialization
	void Start () {
		emitDust = false;
		entered = false;
		particles = transform.GetChild(0).GetComponent<ParticleSystem>();
		// Emission starts off, so no dust shows before the first ground contact.
		particles.emissionRate = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (entered)
		{
			particles.emissionRate = 4;
		}
		else
		{
			particles.emissionRate = 0;
		}
	}

	void OnTriggerEnter (Collider obj)
	{
		if (obj.name.Contains ("Ground"))
		{
			entered = true;
		}
	}

	void OnTriggerExit (Collider obj)
	{
		if (obj.name.Contains ("Ground"))
		{
			entered = false;
		}
	}
}
