// Stand-in for NGUI's TweenColor: tweens the colour of the widget on the same object (or else the
// first one below it) from `from` to `to`.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w == null) w = GetComponentInChildren<UIWidget>();
        if (w != null)
        {
            w.color = new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f),
                Lerp(from.b, to.b, f), Lerp(from.a, to.a, f));
        }
    }
}
