/*
 * Shows or hides a level button's icon, its second child, according to the unlock count. When
 * isLock is set the object is the lock overlay: it reads its parent's name and hides itself once
 * the level is unlocked.
 */
using UnityEngine;

public class LevelLockSwitch : MonoBehaviour {

	public bool isLock;

	private GameObject icon;

	
	private int levelNumber;

	void OnEnable(){
		if( isLock ){
			icon = transform.parent.GetChild(1).gameObject;
			// The name after the first six characters is a one-based number, so "Level_3" gives
			// level 2.
			levelNumber = int.Parse(transform.parent.gameObject.name.Remove(0,6))-1;
		}else{
			icon = transform.GetChild(1).gameObject;
			levelNumber = int.Parse(gameObject.name.Remove(0,6))-1;
		}



		if( GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData>().GetUnlockedLevelCount() >= levelNumber ){
			if( isLock ){
				icon.SetActive(true);
				gameObject.SetActive(false);
			}else{
				icon.SetActive(true);
			}
			
		}else{
			if( isLock ){
				icon.SetActive(false);
				gameObject.SetActive(true);
			}else{
				icon.SetActive(false);
				
			}
		}



	}
}
