/*
 * Shows a star on a level button once that level's saved star count reaches starNumber, reading
 * the level from the grandparent's name. In lock mode it swaps itself with otherStar rather than
 * toggling its texture.
 */
using UnityEngine;

public class LevelStarStatus : MonoBehaviour {
	
	PlayerPrefsData playerPrefsData;
	public bool isLock;
	


	public int levelNumber,starNumber;
	public GameObject otherStar;
	
	void OnEnable(){
		// Get the level number from the item name
		levelNumber = int.Parse(gameObject.transform.parent.parent.gameObject.name.Remove(0,6))-1;

		if( GameObject.FindGameObjectWithTag ("Cake").GetComponent<PlayerPrefsData>().GetStarCount(levelNumber) >= starNumber ){
			if( !isLock ){
				gameObject.GetComponent<UITexture>().enabled = true;
			}else{
				gameObject.SetActive(false);
				otherStar.SetActive(true);
			}
		}else{
			if( !isLock ){
				gameObject.GetComponent<UITexture>().enabled = false;
			}else{
				gameObject.SetActive(true);
				otherStar.SetActive(false);
			}
		}
	}
}
