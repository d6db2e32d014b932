using UnityEngine;

/// <summary>
/// Holds a shared star count across instances.
/// </summary>
public class StarAnim : MonoBehaviour {

	public GameObject[] stars;
	public static int iStars;

	void OnEnable()
	{

	}

	// Update is called once per frame
	void Update () {
	}
}
