using UnityEngine;



/// <summary>
/// Level button that pops in with a scale tween and loads its scene if unlocked.
/// </summary>
public class LevelLockStatus : MonoBehaviour {
	
	private int levelNumber;

	public float scaleTime;
	public float scaleDelay;	
	
	private Vector3 defaultScale;
	private Vector3 hoverScale;
	private Vector3 clickScale;
		
	
	void Start () {
		
	}
	
	/// <summary>
	/// Names are a six-character prefix then a one-based number, so "Level_7" gives index 6; a child
	/// named with the prefix plus "Lock" reads its parent's name instead.
	/// </summary>
	void OnEnable(){
		
		// Get the level number from the item name
		if( gameObject.name.Remove(0,6)!="Lock"  )
			levelNumber = int.Parse(gameObject.name.Remove(0,6))-1;
		else
			levelNumber = int.Parse(gameObject.transform.parent.gameObject.name.Remove(0,6))-1;
		

		// Setup the size reaction
		
		defaultScale = Vector3.one;
		hoverScale = defaultScale * 0.9f;
		clickScale = defaultScale *0.9f;
		
		
		// Stops any running tween before zeroing the scale so a re-enable restarts the pop-in
		// cleanly.
		iTween.Stop(gameObject);
		transform.localScale = new Vector3(0, 0,1);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y",1, "time", scaleTime, "easeType", "easeOutBack", "delay", scaleDelay+0.01f ));
		
	}

	public void HoverOut(){
		iTween.ScaleTo( gameObject, defaultScale,0.2f);
	}
	
	public void HoverIn(){
		iTween.ScaleTo( gameObject, hoverScale,0.2f);
	}
	
	public void Click(){
		iTween.ScaleTo( gameObject, clickScale,0.2f);
	}

	public void LoadLevel(){
		// Unlocked count is compared to the zero-based index, so a count of 2 opens levels 0 to 2.
		if( GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData>().GetUnlockedLevelCount() >= levelNumber ){
			GameObject.FindGameObjectWithTag("Sound").GetComponent<SoundEffects>().Play_MenuSound(0);
			GlobalVars.iCurrentLevel = levelNumber;
			Application.LoadLevel(levelNumber+GlobalVars.iFirstLevelSceneNum);
		}
	}
}
