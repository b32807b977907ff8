// Stand-in for NGUI, the UI plug-in: only the members that the game and the player use. Nothing is
// drawn; labels keep their text, sliders their value, and tweens move a factor between 0 and 1.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color;
}

public class UISlider : MonoBehaviour
{
	public float value = 1f;
}

// On its button's press or release, sends functionName to target with the pressed state.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnPress(bool isPressed)
	{
		if (target)
			target.SendMessage(functionName, isPressed);
	}
}

// After the delay, the factor moves to 1 (forward) or 0 in scaled time over duration; at the end the
// tween disables itself, and a forward finish sends callWhenFinished to eventReceiver. An enabled
// tween plays forward from its start.
public class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1f;
	public float tweenFactor;
	public GameObject eventReceiver;
	public string callWhenFinished;
	bool forward = true;
	float waited;

	public void Play(bool forward)
	{
		this.forward = forward;
		waited = 0f;
		enabled = true;
	}

	void Update()
	{
		waited += Time.deltaTime;
		if (waited < delay)
			return;
		tweenFactor = Mathf.Clamp(tweenFactor + (forward ? Time.deltaTime : -Time.deltaTime) / duration, 0f, 1f);
		if (tweenFactor == (forward ? 1f : 0f))
		{
			enabled = false;
			if (forward && eventReceiver)
				eventReceiver.SendMessage(callWhenFinished);
		}
	}
}

public class TweenPosition : UITweener
{
}

public class TweenScale : UITweener
{
}

public class TweenRotation : UITweener
{
}
