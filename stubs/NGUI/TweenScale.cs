// Stand-in for NGUI's TweenScale: tweens transform.localScale from `from` to `to` (both start at
// one). Has a public parameterless constructor, as the code news one up in a field initializer.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public TweenScale()
    {
    }

    protected override void OnUpdate(float f)
    {
        transform.localScale = Lerp(from, to, f);
    }
}
