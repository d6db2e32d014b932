// Stand-in for the NGUI widget kit: not NGUI, only the widgets and tweens that the game's scripts
// call, keeping their state (README).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UITexture : MonoBehaviour
{
}

/// <summary>
/// Once enabled, plays for its delay and duration (in real time, as NGUI's tweens do by default),
/// then disables itself and sends callWhenFinished to eventReceiver where the scene sets one.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	void Update()
	{
		elapsed += 0.02f;
		float t = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1;
		if (elapsed >= delay)
			Sample(t);
		if (t >= 1)
		{
			enabled = false;
			elapsed = 0;
			if (eventReceiver != null)
				eventReceiver.SendMessage(callWhenFinished);
		}
	}

	public void ResetToBeginning()
	{
		elapsed = 0;
		Sample(0);
	}

	protected abstract void Sample(float t);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

/// <summary>The colour itself is not kept: only the tween's timing.</summary>
public class TweenColor : UITweener
{
	protected override void Sample(float t) { }
}
