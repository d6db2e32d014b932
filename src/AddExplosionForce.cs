/*
 * Turns a vehicle part into a loose physics body, pushes it away from an explosion point, and
 * re-parents it under the object found by that name.
 */
using UnityEngine;

public class AddExplosionForce : MonoBehaviour
{
		public void BreakApart (Vector3 explosionPos)
		{
				if (!GetComponent<Rigidbody> ()) {
						gameObject.AddComponent<Rigidbody> ();
				}

				gameObject.AddComponent<BoxCollider> ();
				// Force 450 with radius 200, so parts near the point are pushed hardest.
				GetComponent<Rigidbody> ().AddExplosionForce (450.0f, explosionPos, 200.0f);

				transform.parent = GameObject.Find ("Stigma(Clone)").transform;
		}
}
