/*
 * A two-page instruction panel. Enabling it shows page one with only the right arrow, Right
 * switches to page two with only the left arrow, and Left goes back.
 */
using UnityEngine;

public class InstructionsScript : MonoBehaviour {

	public GameObject left, right;
	public GameObject instructions1,instructions2;

	void OnEnable(){
		instructions1.SetActive (true);
		instructions2.SetActive (false);
		left.SetActive (false);
		right.SetActive (true);	
	}
	
	public void Left(){
		left.SetActive (false);
		right.SetActive (true);	
		instructions2.SetActive (false);
		instructions1.SetActive (true);
	}

	public void Right(){
		left.SetActive (true);
		right.SetActive (false);	
		instructions1.SetActive (false);
		instructions2.SetActive (true);
	}
}
