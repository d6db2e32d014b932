using UnityEngine;

public class TempTimer : MonoBehaviour {

	private float timer;
	UILabel timerText;

	// Use this for initialization
	void Start () {
		timerText = GetComponent<UILabel> ();
		// Counts down from 60 with no lower limit; the label shows the raw float.
		timer = 60f;
	}
	
	// Update is called once per frame
	void Update () {

		timer -= Time.deltaTime;
		timerText.text = timer.ToString();
	}
}
