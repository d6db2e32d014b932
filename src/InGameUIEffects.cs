/*
 * Plays the boost pickup effect. An icon starts at its saved position and moves toward the boost
 * bar each frame until its x passes the bar's. It then waits for a Player-tagged object and calls
 * its BoostPicked.
 */
using System;
using UnityEngine;
using System.Collections;

using Object = UnityEngine.Object;

public class InGameUIEffects : MonoBehaviour 
{
	public GameObject boostIcon;
	public Transform boostBar;
	
	private Vector3 boostEffectSpeed;
	
	private Vector3 boostInitialPos;
	
	private void Start()
	{
		boostInitialPos = boostIcon.transform.localPosition;
		
		// Direction from icon to bar in local coordinates, normalized and scaled to 20 units per
		// frame; the loop tests x alone, so it ends at once if the bar is not to the right.
		boostEffectSpeed = Vector3.Normalize(new Vector3(boostBar.localPosition.x - boostIcon.transform.localPosition.x, boostBar.localPosition.y - boostIcon.transform.localPosition.y, boostBar.localPosition.z - boostIcon.transform.localPosition.z)) * 20;
		
		boostIcon.SetActive(false);
	}
	
	private void Update()
	{
		
	}
	
	public void BoostCollected()
	{
		StartCoroutine(BoostEffect());
	}
	
	private IEnumerator BoostEffect()
	{
		boostIcon.transform.localPosition = boostInitialPos;
		boostIcon.SetActive(true);
		boostIcon.transform.localScale = Vector3.one;
		
		while (boostIcon.transform.localPosition.x < boostBar.localPosition.x)
		{
			boostIcon.transform.localPosition += boostEffectSpeed;
			yield return null;
		}
		
		while (!GameObject.FindGameObjectWithTag("Player"))
		{
			yield return null;
		}
		GameObject.FindGameObjectWithTag("Player").GetComponent<VehicleController>().BoostPicked();
		
		boostIcon.transform.localScale = Vector3.one / 2;
		
		boostIcon.SetActive(false);
	}
}
