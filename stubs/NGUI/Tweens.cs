// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha).
// As in NGUI, an enabled tween plays; scene set-ups switch off (enabled = false) those that wait for PlayForward.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float mFactor;       // 0 = from, 1 = to
	float mDir = 1f;     // +1 forward, -1 reverse

	public float tweenFactor { get { return mFactor; } }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	// Runs on from where it is, towards to (forward) or from (reverse).
	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mFactor = mDir < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected void Update()
	{
		mFactor += duration > 0f ? mDir * Time.unscaledDeltaTime / duration : mDir;
		if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			enabled = false;
		}
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	// Fades the widget or panel on the same object.
	protected override void OnUpdate(float factor) { GetComponent<UIRect>().alpha = Mathf.Lerp(from, to, factor); }
}
