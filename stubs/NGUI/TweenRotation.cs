// Stand-in for NGUI's TweenRotation: tweens transform.localEulerAngles from `from` to `to`,
// angle by angle.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localEulerAngles = Lerp(from, to, f);
    }
}
