// Stand-in for NGUI's UIEventListener: per-object drag delegates. Nothing sends input here, so
// OnDrag/OnDragEnd are public for the host to call; they invoke the delegates with this object.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VectorDelegate onDrag;
    public VoidDelegate onDragEnd;

    /// <summary>The listener on the object, added when there is none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    /// <summary>A drag step on the object (NGUI's OnDrag message, made public for the host).</summary>
    public void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }

    /// <summary>The end of a drag (NGUI's OnDragEnd message, made public for the host).</summary>
    public void OnDragEnd()
    {
        if (onDragEnd != null) onDragEnd(gameObject);
    }
}
