// Stand-in for NGUI's UIRect: the abstract base of widgets and panels; gives cachedTransform and
// an alpha that TweenAlpha drives.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate { }

    public Transform cachedTransform { get { return transform; } }

    public abstract float alpha { set; }
}
