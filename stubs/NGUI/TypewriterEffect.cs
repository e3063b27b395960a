// Stand-in for NGUI's TypewriterEffect: added to a label's object; on its first frame it takes the
// label's text as FullText (a local addition to NGUI's class), then shows it charsPerSecond
// characters per second of game time (markup tags are shown whole and do not count; the first
// character shows at once). When all is shown the label's text is FullText and onFinished runs,
// once.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mStarted;
    private bool mFinished;
    private string mFullText;
    private float mElapsed;

    /// <summary>The label's whole text (before the effect has started: the label's text now).</summary>
    public string FullText
    {
        get
        {
            if (mStarted) return mFullText;
            UILabel label = GetComponent<UILabel>();
            return label != null ? label.text : "";
        }
    }

    private void Update()
    {
        if (mFinished) return;
        UILabel label = GetComponent<UILabel>();
        if (!mStarted)
        {
            mStarted = true;
            mFullText = label != null ? label.text : "";
            mElapsed = 0f;
        }
        else
        {
            mElapsed += Time.deltaTime;
        }

        int visible = int.MaxValue;
        if (charsPerSecond > 0)
        {
            double steps = System.Math.Floor((double)mElapsed * charsPerSecond);
            if (steps < int.MaxValue - 1) visible = 1 + (int)steps;
        }
        int end = PrefixEnd(mFullText, visible);
        if (end < mFullText.Length)
        {
            if (label != null) label.text = mFullText.Substring(0, end);
            return;
        }

        if (label != null) label.text = mFullText;
        mFinished = true;
        EventDelegate.Execute(onFinished);
    }

    /// <summary>Where the text holding the first `count` shown characters ends.</summary>
    private static int PrefixEnd(string text, int count)
    {
        int i = 0;
        int shown = 0;
        while (i < text.Length)
        {
            int len = NGUIText.SymbolLength(text, i);
            if (len > 0)
            {
                i += len;
                continue;
            }
            if (shown == count) break;
            ++shown;
            ++i;
        }
        return i;
    }
}
