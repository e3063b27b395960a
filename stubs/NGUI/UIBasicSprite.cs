// Stand-in for NGUI's UIBasicSprite: the sprite/texture base; keeps fillAmount (clamped to 0..1).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { }
    public enum FillDirection { }
    public enum AdvancedType { }
    public enum Flip { }

    [SerializeField] private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
