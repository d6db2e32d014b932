/*
 * Breaks a bike into pieces by sending each listed part the same explosion point.
 */
using UnityEngine;

public class BreakBike : MonoBehaviour {

	public GameObject[] bikeParts;
	public static Vector3 explosionPosition;
	public static bool bBarrelExplode;

	// Use this for initialization
	void Start () {
		// The point is static, so the last BreakBike to start sets the point that every instance
		// uses.
		explosionPosition = transform.position;
		bBarrelExplode = false;
	}

	public void ExplodeBike ()
	{
		for (int i = 0; i < bikeParts.Length; i ++)
		{
			bikeParts[i].GetComponent<AddExplosionForce>().BreakApart(explosionPosition);
		}
	}
}
