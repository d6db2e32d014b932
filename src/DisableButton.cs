using UnityEngine;

public class DisableButton : MonoBehaviour {

	public GameObject button;
	public int level=0;

	/// <summary>
	/// Shows the button only once the current level reaches level.
	/// </summary>
	void OnEnable(){
		// Disable the button if not avaliable
		if( GlobalVars.iCurrentLevel >= level )
			button.SetActive(true);
		else
			button.SetActive(false);	
		
	}
}
