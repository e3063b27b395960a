// Stand-in for the client network library's message types: GameAction (one request and its reply,
// subclassed by the game's Action<id> classes), ActionParam (the named values a parser hands to
// Send) and ActionResult (what DecodePackage hands back to the parser's callback). Compiled into
// the game assembly with the rest of stubs/Net.
using System;
using System.Collections.Generic;
using System.Globalization;

public abstract class GameAction
{
    protected GameAction(int actionId)
    {
        ActionId = actionId;
    }

    public int ActionId { get; private set; }

    /// <summary>
    /// The request's own number, given by Net.Send; the parsers key their callbacks on it.
    /// </summary>
    public int GameInstID { get; internal set; }

    protected abstract void SendParameter(NetWriter writer, ActionParam actionParam);

    protected abstract void DecodePackage(NetReader reader);

    public abstract ActionResult GetResponseData();

    internal void WriteParameters(NetWriter writer, ActionParam actionParam)
    {
        SendParameter(writer, actionParam);
    }

    internal void Decode(NetReader reader)
    {
        DecodePackage(reader);
    }
}

/// <summary>
/// Named values in the order they were first set.
/// </summary>
public class ActionParam
{
    readonly List<KeyValuePair<string, object>> m_pairs = new List<KeyValuePair<string, object>>();

    public object this[string key]
    {
        set
        {
            int index = m_pairs.FindIndex(p => p.Key == key);
            if (index >= 0)
            {
                m_pairs[index] = new KeyValuePair<string, object>(key, value);
            }
            else
            {
                m_pairs.Add(new KeyValuePair<string, object>(key, value));
            }
        }
    }

    /// <summary>
    /// The value under key as a T; a missing key gives default(T), and a value of another type
    /// is converted (an enum stored under the key reads as its number).
    /// </summary>
    public T Get<T>(string key)
    {
        int index = m_pairs.FindIndex(p => p.Key == key);
        object value = index >= 0 ? m_pairs[index].Value : null;
        if (value == null)
        {
            return default(T);
        }
        if (value is T)
        {
            return (T)value;
        }
        return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
    }

    public KeyValuePair<string, object>[] ToArray()
    {
        return m_pairs.ToArray();
    }
}

public class ActionResult
{
    readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
    object m_value;

    public ActionResult()
    {
    }

    public ActionResult(object value)
    {
        m_value = value;
    }

    public int GameInstID { get; set; }

    /// <summary>
    /// A key never set reads as null.
    /// </summary>
    public object this[string key]
    {
        get
        {
            object value;
            m_values.TryGetValue(key, out value);
            return value;
        }
        set
        {
            m_values[key] = value;
        }
    }

    public void SetValue(object v)
    {
        m_value = v;
    }

    public T GetValue<T>()
    {
        return m_value == null ? default(T) : (T)m_value;
    }
}
