/*
 * Reacts to triggers entered by an AI vehicle's collider and drives the AIVehicleController on the
 * root object. A status-change trigger stops the vehicle for half a second, an auto-boost trigger
 * passes its duration on, and the finish trigger ends control and adds heavy drag so the vehicle
 * slows to a halt.
 */
using UnityEngine;
using System.Collections;

public class AITrigger : MonoBehaviour
{
		AIVehicleController aiVehicleController;

		// Use this for initialization
		void Start ()
		{
				// The controller sits on the root, so this trigger can sit on any child of the
				// vehicle.
				aiVehicleController = transform.root.GetComponent<AIVehicleController> ();
		}

		void OnTriggerEnter (Collider obj)
		{
				if (obj.tag == "AIStatusChange") {
						StartCoroutine (StopAndMove ());
				} else if (obj.tag == "Boost" && obj.name.Contains ("AutoBoost")) {
						aiVehicleController.ActivateAutoBoost (obj.GetComponent<AutoBoost> ().boostDuration);
				} else if (obj.tag == "Finish") {
						aiVehicleController.isControllable = false;
						aiVehicleController.bFinished = true;
						aiVehicleController.body.drag = 5;
				}
		}

		IEnumerator StopAndMove ()
		{
				aiVehicleController.speed_AI = 0;
				yield return new WaitForSeconds (0.5f);
				aiVehicleController.speed_AI = 1;
		}
}
