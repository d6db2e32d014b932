using UnityEngine;

public class DisableHeadLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Headlight is only kept on levels 1 to 6 (indexes 0 to 5).
		if (GlobalVars.iCurrentLevel > 5)
		{
			this.gameObject.SetActive(false);
		}
	}
}
