// Stand-in for NGUI's EventDelegate: a list entry wrapping a parameterless callback, with the
// Add helper that skips a callback already in the list, one-shot entries that remove themselves
// after they fire, and Execute, which tolerates callbacks that change the list while it runs.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;

    /// <summary>Removed from its list after it has fired once.</summary>
    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    internal bool Matches(Callback callback)
    {
        return mCallback != null && mCallback == callback;
    }

    /// <summary>Appends the entries of `extra` whose callback `list` does not hold yet.</summary>
    internal static void Merge(List<EventDelegate> list, List<EventDelegate> extra)
    {
        for (int i = 0; i < extra.Count; ++i)
        {
            EventDelegate ed = extra[i];
            if (ed == null) continue;
            bool found = false;
            for (int j = 0; j < list.Count && !found; ++j)
            {
                found = list[j] == ed || (list[j] != null && list[j].Matches(ed.mCallback));
            }
            if (!found) list.Add(ed);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>
    /// Appends the callback unless the list already holds it (then the existing entry is
    /// returned unchanged).
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null || callback == null) return null;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate existing = list[i];
            if (existing != null && existing.Matches(callback)) return existing;
        }
        EventDelegate ed = new EventDelegate(callback);
        ed.oneShot = oneShot;
        list.Add(ed);
        return ed;
    }

    /// <summary>
    /// Runs every entry in order. An entry that throws is logged and the rest still run. One-shot
    /// entries are removed after they fire. Callbacks may add to or remove from the list.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try
                {
                    del.Execute();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
                if (i >= list.Count) break;
                if (list[i] != del) continue; // the list changed under us: look at this slot again
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }
}
