/*
 * Counts overlapping obstacle triggers, raising the stunt-crash flag on entry and clearing it only
 * when none remain.
 */
using UnityEngine;

public class StuntCheck : MonoBehaviour {

	private int		triggerCount;
	
	void OnTriggerEnter(Collider obj){
		if(obj.tag == "Obstacle"){
			triggerCount++;
			VehicleController.bStuntCrash = true;
		}
	}
	
	void OnTriggerExit(Collider obj){
		if(obj.tag == "Obstacle"){
			triggerCount--;
			if(triggerCount <= 0)
				VehicleController.bStuntCrash = false;
		}
	}
}
