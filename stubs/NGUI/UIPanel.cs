// Stand-in for NGUI's UIPanel: keeps depth (which orders the screens), clipOffset and alpha.
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue { Automatic, StartAt, Explicit }

    [SerializeField] private int mDepth;
    [SerializeField] private Vector2 mClipOffset;
    [SerializeField] private float mAlpha = 1f;

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
}
