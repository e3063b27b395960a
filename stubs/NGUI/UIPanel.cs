// Stand-in for NGUI's UIPanel: keeps depth (which orders the screens) and clipOffset; the alpha it
// is given is dropped (nothing is drawn).
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue { }

    [SerializeField] private int mDepth;
    [SerializeField] private Vector2 mClipOffset;

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    public override float alpha { set { } }
}
