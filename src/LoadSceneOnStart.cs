using UnityEngine;

public class LoadSceneOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Short delay before loading scene 1 by build index.
		Invoke ("EnterHome", 0.1f);
	}

	void EnterHome ()
	{
		Application.LoadLevel(1);
	}
}
