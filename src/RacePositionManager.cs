/*
 * Shows one race-position marker at a time. Start collects and hides every child of
 * positionDisplayParent, and SetPosition activates the child at the given index.
 */
using UnityEngine;

public class RacePositionManager : MonoBehaviour {

	public Transform	positionDisplayParent;
	private	GameObject[]	positionsDisplay;
	private	bool			isReady;
	// Use this for initialization
	void Start () {
		positionsDisplay = new GameObject[positionDisplayParent.childCount];
		for(int a = 0; a < positionsDisplay.Length; a++){
			positionsDisplay[a] = positionDisplayParent.GetChild(a).gameObject;
			positionsDisplay[a].SetActive(false);
		}
		isReady = true;
	}
	
	/// <summary>
	/// Ignored before Start, and skipped when that marker is already shown so per-frame calls do
	/// not re-toggle; pos must be below the child count.
	/// </summary>
	public void SetPosition(int pos){
		if (isReady && !positionsDisplay [pos].activeSelf) {
			for(int a = 0; a < positionsDisplay.Length; a++){
				positionsDisplay[a].SetActive(false);
			}
			positionsDisplay[pos].SetActive(true);
		}
	}
	
	public float GetVehiclePos() {
				if (positionDisplayParent) {
						return positionDisplayParent.position.x;
				} else {
						return 1;
				}
	}
}
