// Stand-in for NGUI: sprites, the position tween and the highlight check.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseInOut
	}

	public Method method = Method.Linear;
	public float duration = 1f;
	float factor = 1;
	bool forward = true;

	// Runs from the start over the engine's frames
	public void Play(bool forward)
	{
		this.forward = forward;
		factor = 0;
	}

	void Update()
	{
		if (factor >= 1) return;
		factor = System.Math.Min(1, factor + Time.deltaTime / duration);
		float eased = method == Method.EaseInOut ? (1 - System.MathF.Cos(System.MathF.PI * factor)) / 2 : factor;
		Sample(forward ? eased : 1 - eased);
	}

	protected virtual void Sample(float amount)
	{
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float amount)
	{
		transform.localPosition = from + (to - from) * amount;
	}

	// Tweens the object from where it stands
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition;
		tween.to = pos;
		tween.duration = duration;
		tween.Play(true);
		return tween;
	}
}

public static class UICamera
{
	// The pointer is over the object
	public static bool IsHighlighted(GameObject go)
	{
		return Engine.Under<Component>(Input.mousePosition)?.gameObject == go;
	}
}
