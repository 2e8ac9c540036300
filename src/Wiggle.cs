/*
 * Tweens a target from its starting local position to an offset when WiggleMe is called. The rest
 * position is captured once, on first use.
 */
using UnityEngine;

public class Wiggle : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;
	public Vector3 pressed = new Vector3(2f, -2f);
	public float duration = 0.2f;
	
	Vector3 mPos;
	bool mStarted = false;
	bool isPressed = true;
	
	void  Start ()
	{
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mPos = tweenTarget.localPosition;
		}
	}
			// Update is called once per frame
	void  Update () {
	}
	
	public void WiggleMe(){
		Debug.Log("Wiggle");
		// Captures the rest position even if WiggleMe runs before Unity calls Start.
		if (!mStarted) Start();
		
		// While isPressed is true, as it starts, the target is the rest position plus pressed,
		// e.g. an offset of (2, -2, 0).
		TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? (mPos + pressed) : ((UICamera.IsHighlighted(gameObject)) ? mPos + hover : mPos)).method = UITweener.Method.EaseInOut;
	}
}
