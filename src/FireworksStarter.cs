/*
 * Controls paired left and right firework emitters that share an index. Each pair starts in turn,
 * 0.5 s apart. rightFireworks needs at least as many entries as leftFireworks.
 */
using UnityEngine;
using System.Collections;

public class FireworksStarter : MonoBehaviour {

	public ParticleEmitter[] leftFireworks;
	public ParticleEmitter[] rightFireworks;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < leftFireworks.Length; i ++)
		{
			leftFireworks[i].emit = false;
			rightFireworks[i].emit = false;
		}
	}

	public void StartFireworks ()
	{
		StartCoroutine (FireworksDisplay ());
	}

	public void StopFireworks ()
	{
		for (int i = 0; i < leftFireworks.Length; i ++)
		{
			leftFireworks[i].emit = false;
			rightFireworks[i].emit = false;
		}
	}

	/// <summary>
	/// With four pairs, the last pair starts 1.5 s after the first.
	/// </summary>
	IEnumerator FireworksDisplay ()
	{
		for (int i = 0; i < leftFireworks.Length; i ++)
		{
			leftFireworks[i].emit = true;
			rightFireworks[i].emit = true;
			yield return new WaitForSeconds (0.5f);
		}
	}
}
