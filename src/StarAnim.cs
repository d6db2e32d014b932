using UnityEngine;

/// <summary>
/// Holds a shared star count across instances.
/// </summary>
public class StarAnim : MonoBehaviour {

	public GameObject[] stars;
	public static int iStars;

	void OnEnable()
	{
		for (int i = 0; i < stars.Length; i++)
			stars[i].SetActive(i < iStars);
	}

	// Update is called once per frame
	void Update () {
	}
}
