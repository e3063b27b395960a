// Stand-in for NGUI's UIGrid: lays its active children out in one row (Horizontal) or one column
// (Vertical), cellWidth/cellHeight apart, keeping each child's z. It does so at Start and, after
// repositionNow is set, on the grid's next Update or LateUpdate, which clears the flag.
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    private bool mReposition;

    /// <summary>Asks for a relayout on the grid's next frame.</summary>
    public bool repositionNow
    {
        set { mReposition = value; }
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (mReposition) Reposition();
    }

    private void LateUpdate()
    {
        if (mReposition) Reposition();
    }

    private void Reposition()
    {
        mReposition = false;
        Transform t = transform;
        int index = 0;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Vertical
                ? new Vector3(0f, -cellHeight * index, z)
                : new Vector3(cellWidth * index, 0f, z);
            ++index;
        }
    }
}
