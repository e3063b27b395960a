// Stand-in for NGUI's UITweener: the base of the tweens. An enabled tween moves its factor from 0
// to 1 (forward) or 1 to 0 (reverse) over `duration` seconds of game time, one step per frame,
// and gives the value to the subclass. A Once play that passes its end snaps to it, disables the
// tween and runs onFinished with UITweener.current set to the tween (callbacks added meanwhile
// wait for the next finish; one-shot ones are dropped after firing). Loop wraps round, PingPong
// turns back; neither finishes.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { }
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished callbacks are running, null otherwise.</summary>
    public static UITweener current;

    public Style style = Style.Once;

    /// <summary>Maps the time factor to the value factor; starts as the straight line 0..1 (a null
    /// or keyless curve counts as that line too).</summary>
    public AnimationCurve animationCurve = LinearCurve();

    public float duration = 1f;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // A play ends this close to its end, so float sums of the frame steps do not cost a frame.
    private const float EndTolerance = 1e-5f;

    private float mFactor;
    private float mDirection = 1f; // +1 forward, -1 reverse
    private bool mStarted;         // false until the first step after a reset or a new play
    private int mLastFrame = -1;   // the frame whose time step was last applied

    protected void Start()
    {
        DoUpdate();
    }

    protected void Update()
    {
        DoUpdate();
    }

    private void DoUpdate()
    {
        // The first step after a reset or a play only samples the current point, and a frame's
        // time step is applied once (Start and Update both step in an object's first frame).
        float delta = 0f;
        if (mStarted && mLastFrame != Time.frameCount)
        {
            delta = Time.deltaTime;
            mLastFrame = Time.frameCount;
        }
        mStarted = true;

        if (duration > 0f) mFactor += mDirection * delta / duration;
        else if (delta > 0f) mFactor = mDirection > 0f ? 2f : -1f; // past the end at once

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= (float)System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)System.Math.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        bool finished = style == Style.Once && delta > 0f
            && (mDirection > 0f ? mFactor >= 1f - EndTolerance : mFactor <= EndTolerance);
        if (!finished)
        {
            Sample(mFactor);
            return;
        }

        mFactor = mDirection > 0f ? 1f : 0f;
        Sample(mFactor);
        enabled = false;
        if (current == this) return;

        UITweener before = current;
        current = this;
        List<EventDelegate> fired = onFinished;
        onFinished = new List<EventDelegate>();
        try
        {
            EventDelegate.Execute(fired); // drops the one-shot entries that fired
        }
        finally
        {
            // Keep the remaining entries, then those added while the callbacks ran.
            EventDelegate.Merge(fired, onFinished);
            onFinished = fired;
            current = before;
        }
    }

    private void Sample(float factor)
    {
        float f = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
        if (animationCurve != null && animationCurve.length > 0) f = animationCurve.Evaluate(f);
        OnUpdate(f);
    }

    /// <summary>Applies the value at factor f (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float f);

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    private void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        DoUpdate();
    }

    /// <summary>Snaps the target to the start of the current direction (from, when forward).</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    /// <summary>Gets or adds the tween on the object and plays it forward from the start, once.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.animationCurve = LinearCurve();
        comp.onFinished.Clear();
        comp.enabled = true;
        return comp;
    }

    private static AnimationCurve LinearCurve()
    {
        return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    }

    internal static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * t;
    }

    internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
    }
}
