using UnityEngine;

/// <summary>
/// AI boost pad: AITrigger boosts an AI rider for boostDuration seconds.
/// </summary>
public class AutoBoost : MonoBehaviour {
	public float boostDuration = 1.0f;
}
