// Stand-in for NGUI's UIScrollView: there are no scroll bars to update, so UpdateScrollbars does
// nothing; the enums are kept for the serializer code.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { }
    public enum DragEffect { }
    public enum ShowCondition { }

    public void UpdateScrollbars(bool recalculateBounds)
    {
    }
}
