// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on the same object (or
// else the first one below it) from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float f)
    {
        UIRect rect = GetComponent<UIRect>();
        if (rect == null) rect = GetComponentInChildren<UIRect>();
        if (rect != null) rect.alpha = Lerp(from, to, f);
    }
}
