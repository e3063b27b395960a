// Stand-in for NGUI's UIWidget: keeps colour (alpha is its a) and size as set; depth and pivot
// are taken and dropped, nothing is drawn. isVisible is true while the widget is enabled and its
// object active.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { Center }
    public enum AspectRatioSource { }

    [SerializeField] private Color mColor = Color.white;
    [SerializeField] private int mWidth = 100;
    [SerializeField] private int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha
    {
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public Pivot pivot { set { } }

    public int depth { set { } }

    public int width { get { return mWidth; } set { mWidth = value; } }

    public int height { get { return mHeight; } set { mHeight = value; } }

    public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

    /// <summary>There is no art to measure, so the size is kept (UITexture overrides).</summary>
    public virtual void MakePixelPerfect() { }
}
