/*
 * Moves this camera-target object and adjusts the main camera's SmoothFollow distance, height and
 * yaw over short blends run as coroutines. The main camera must carry SmoothFollow before Start
 * runs. Once VehicleController reports a crash, the crash-camera flag is set and any running
 * CameraMove blend stops.
 */
using UnityEngine;
using System.Collections;

public class CameraTarget : MonoBehaviour {

	private Transform tBike;
	private bool bSecondChange;
	private bool bCrashCam;

	private SmoothFollow scriptSmoothFollow;

	public static Vector3 v3InitialPosition;

	void Start ()
	{
		scriptSmoothFollow = Camera.main.GetComponent<SmoothFollow>();
	}

	void Update ()
	{
		if (VehicleController.crashed && ! bCrashCam)
		{
			bCrashCam = true;
		}
	}

	/// <summary>
	/// Runs for 0.8 s. Distance and height use t*2, so they reach their targets at 0.4 s while yaw
	/// eases in over the full time.
	/// </summary>
	IEnumerator CameraMove (Vector3 newPos, float camDist, float camHeight, float camRot)
	{
		float t = 0f;
		float elapsed = 0f;
		
		Vector3 iniPos = transform.localPosition;
		
		float iniDist = scriptSmoothFollow.distance;
		float iniHeight = scriptSmoothFollow.height;

		float iniRot = Camera.main.transform.eulerAngles.y;
		
		while (t < 1f)
		{
			elapsed += Time.deltaTime;
			t = elapsed / 0.8f;
			transform.localPosition = Vector3.Lerp (iniPos, newPos, t);

			scriptSmoothFollow.distance = Mathf.Lerp (iniDist, camDist, t * 2);
			scriptSmoothFollow.height = Mathf.Lerp (iniHeight, camHeight, t * 2);

			Camera.main.transform.eulerAngles = new Vector3 (Camera.main.transform.eulerAngles.x, Mathf.SmoothStep (iniRot, camRot, t), Camera.main.transform.eulerAngles.z);

			// Stops the blend where it is once the crash flag is set, so this blend never
			// overrides the crash view.
			if (bCrashCam)
				yield break;

			yield return null;
		}
	}

	IEnumerator CameraStunt (Vector3 newPos, float camDist, float camHeight, float camRot, float duration)
	{
		float t = 0f;
		float elapsed = 0f;
		
		Vector3 iniPos = transform.localPosition;
		
		float iniDist = scriptSmoothFollow.distance;
		float iniHeight = scriptSmoothFollow.height;


		// Adds a turn so the yaw eases forward across 360 instead of back around the circle. For
		// example, a blend from 350 to 15 becomes 350 to 375.
		if (Camera.main.transform.eulerAngles.y > 300)
		{
			camRot += 360;
		}

		float iniRot = Camera.main.transform.eulerAngles.y;
		
		while (t < 1f)
		{
			elapsed += Time.deltaTime;
			t = elapsed / duration;
			transform.localPosition = Vector3.Lerp (iniPos, newPos, t);
			
			// Distance uses t*3, so it settles after one third of the duration.
			scriptSmoothFollow.distance = Mathf.Lerp (iniDist, camDist, t * 3);
			scriptSmoothFollow.height = Mathf.Lerp (iniHeight, camHeight, t * 2);
			
			Camera.main.transform.eulerAngles = new Vector3 (Camera.main.transform.eulerAngles.x, Mathf.SmoothStep (iniRot, camRot, t), Camera.main.transform.eulerAngles.z);
			
			yield return null;
		}
	}

	public void NormalCamera ()
	{
		// Resets the target to the parent origin with distance 8, height 4 and yaw 15.
		StartCoroutine(CameraMove(new Vector3 (0, 0, 0), 8f, 4f, 15f));
	}
}
