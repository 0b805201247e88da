// Stand-in for NGUI: the widgets the screens use keep what is set on them, a button calls its
// onClick when clicked, and the tweens really move scale, position or alpha from `from` to `to`
// over `duration` (after `delay`) on the frame loop, forward or in reverse, on unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIWidget : UIRect
{
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    /// <summary>
    /// Kept exactly as set, where NGUI clamps fillAmount to the range 0 to 1.
    /// </summary>
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int fontSize = 20;
}

public class UIPanel : UIRect
{
}

public class UIButton : MonoBehaviour
{
    public string normalSprite = string.Empty;
    /// <summary>What a click does, as NGUI's onClick list does.</summary>
    public Action onClick;

    public void OnClick()
    {
        if (enabled && onClick != null) onClick();
    }
}

public class UISlider : MonoBehaviour
{
    /// <summary>
    /// A plain field in this stub: any value is kept as set, unlike NGUI's slider, whose value
    /// setter clamps to 0 to 1 and fires its change callbacks.
    /// </summary>
    public float value;
}

public class UITextList : MonoBehaviour
{
    public readonly List<string> lines = new List<string>();

    public void Clear() { lines.Clear(); }
    public void Add(string text) { lines.Add(text); }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;
    float mFactor;
    float mAmountPerDelta = 1f;
    bool mStarted;
    float mWaited;

    float AmountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * Math.Sign(mAmountPerDelta); } }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        mAmountPerDelta = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    void Update()
    {
        if (!mStarted)
        {
            mStarted = true;
            mWaited = 0f;
            return;
        }
        if (mWaited < delay)
        {
            mWaited += Time.unscaledDeltaTime;
            return;
        }
        mFactor = Mathf.Clamp01(mFactor + AmountPerDelta * Time.unscaledDeltaTime);
        Sample(mFactor);
        if ((mAmountPerDelta > 0f && mFactor >= 1f) || (mAmountPerDelta < 0f && mFactor <= 0f))
        {
            mStarted = false;
            enabled = false;
        }
    }

    protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor) { transform.localScale = Vector3.LerpUnclamped(from, to, factor); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) { transform.localPosition = Vector3.LerpUnclamped(from, to, factor); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect) rect.alpha = from + (to - from) * factor;
    }
}
