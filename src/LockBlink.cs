/*
 * Restarts the lock's colour and scale tweens from their start and enables both, so each call
 * replays the blink.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class LockBlink : MonoBehaviour 
{
	
	public TweenColor tweenColor;
	public TweenScale tweenScale;
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}
	
	public void TweenLock()
	{
		tweenColor.ResetToBeginning();
		tweenScale.ResetToBeginning();
		
		tweenColor.enabled = true;
		tweenScale.enabled = true;
	}
}
