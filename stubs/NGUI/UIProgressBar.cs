// Stand-in for NGUI's UIProgressBar: keeps the value, clamped to 0..1 (starts at 1).
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public enum FillDirection { }

    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
