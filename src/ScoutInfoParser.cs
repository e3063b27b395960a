/*
 * Wraps five scouting requests: one by tribe and scout id, one by tribe id alone, one with a
 * protoid, one that also names a player and returns a PlayerInst, and one that returns a bool.
 * Each send stores its callback in its own static dictionary under the GameInstID of the returned
 * GameAction. The paired handler delivers the reply once and then removes the entry. Four handlers
 * parse a typed object only when the boolean "ret" is true and pass null otherwise. The finish
 * handler passes the "ret" flag itself.
 */
using PriroNex.Model;
using System.Collections.Generic;

public class ScoutInfoParser
{
    /// <summary>
    /// This field is separate from the same-named fields in PlayerInfoParser and TeamInfoParser, so
    /// the pending IDs never mix across classes.
    /// </summary>
    private static Dictionary<int, System.Action<ScoutInst>> m_callbackGetInst = new Dictionary<int, System.Action<ScoutInst>>();

    public static void SubmitGetInst(int tribeinstid, int instid, System.Action<ScoutInst> callback)
    {
        ActionParam param = new ActionParam();
        param["tribeinstid"] = tribeinstid;
        param["instid"] = instid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(17000, OnCallbackGetInst, param, true);
        m_callbackGetInst[action.GameInstID] = callback;
    }

    private static void OnCallbackGetInst(ActionResult result)
    {
        if (null != m_callbackGetInst && m_callbackGetInst.ContainsKey(result.GameInstID))
        {
            // A false ret skips parsing, and the callback receives null.
            bool bret = (bool)result["ret"];
            ScoutInst sinst = null;
            if (bret)
            {
                sinst = result.GetValue<ScoutInst>();
            }
            m_callbackGetInst[result.GameInstID](sinst);
            m_callbackGetInst.Remove(result.GameInstID);
        }
    }

    private static Dictionary<int, System.Action<ScoutInst>> m_callbackGetCurScout = new Dictionary<int, System.Action<ScoutInst>>();

    /// <summary>
    /// Only tribeinstid is sent. The reply is parsed as a ScoutInst, the same as for SubmitGetInst.
    /// </summary>
    public static void SubmitGetCurScout(int tribeinstid, System.Action<ScoutInst> callback)
    {
        ActionParam param = new ActionParam();
        param["tribeinstid"] = tribeinstid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(17002, OnCallbackGetCurScout, param, true);
        m_callbackGetCurScout[action.GameInstID] = callback;
    }

    private static void OnCallbackGetCurScout(ActionResult result)
    {
        if (null != m_callbackGetCurScout && m_callbackGetCurScout.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            ScoutInst sinst = null;
            if (bret)
            {
                sinst = result.GetValue<ScoutInst>();
            }
            m_callbackGetCurScout[result.GameInstID](sinst);
            m_callbackGetCurScout.Remove(result.GameInstID);
        }
    }

    private static Dictionary<int, System.Action<ScoutInst>> m_callbackCreateScoutInst = new Dictionary<int, System.Action<ScoutInst>>();

    /// <summary>
    /// protoid is sent alongside the tribe id. The callback gets the resulting ScoutInst, or null
    /// when ret is false.
    /// </summary>
    public static void SubmitCreateScoutInst(int tribeinstid, int protoid, System.Action<ScoutInst> callback)
    {
        ActionParam param = new ActionParam();
        param["tribeinstid"] = tribeinstid;
        param["protoid"] = protoid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(17001, OnCallbackCreateScoutInst, param, true);
        m_callbackCreateScoutInst[action.GameInstID] = callback;
    }

    private static void OnCallbackCreateScoutInst(ActionResult result)
    {
        if (null != m_callbackCreateScoutInst && m_callbackCreateScoutInst.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            ScoutInst sinst = null;
            if (bret)
            {
                sinst = result.GetValue<ScoutInst>();
            }
            m_callbackCreateScoutInst[result.GameInstID](sinst);
            m_callbackCreateScoutInst.Remove(result.GameInstID);
        }
    }

    private static Dictionary<int, System.Action<PlayerInst>> m_callbackSignPlayer = new Dictionary<int, System.Action<PlayerInst>>();

    /// <summary>
    /// Names both the scout and the player. The reply is a PlayerInst rather than a ScoutInst, or
    /// null on a false ret.
    /// </summary>
    public static void SubmitSignPlayer(int tribeinstid, int scoutinstid, int playerinstid, System.Action<PlayerInst> callback)
    {
        ActionParam param = new ActionParam();
        param["tribeinstid"] = tribeinstid;
        param["scoutinstid"] = scoutinstid;
        param["playerinstid"] = playerinstid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(17004, OnCallbackSignPlayer, param, true);
        m_callbackSignPlayer[action.GameInstID] = callback;
    }

    private static void OnCallbackSignPlayer(ActionResult result)
    {
        if (null != m_callbackSignPlayer && m_callbackSignPlayer.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            PlayerInst pinst = null;
            if (bret)
            {
                pinst = result.GetValue<PlayerInst>();
            }
            m_callbackSignPlayer[result.GameInstID](pinst);
            m_callbackSignPlayer.Remove(result.GameInstID);
        }
    }

    /// <summary>
    /// Callbacks here take a bool, so nothing beyond ret is read from the reply.
    /// </summary>
    private static Dictionary<int, System.Action<bool>> m_callbackFinishScount = new Dictionary<int, System.Action<bool>>();

    public static void SubmitFinishScount(int tribeinstid, int scoutinstid, System.Action<bool> callback)
    {
        ActionParam param = new ActionParam();
        param["tribeinstid"] = tribeinstid;
        param["scoutinstid"] = scoutinstid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(17005, OnCallbackFinishScount, param, true);
        m_callbackFinishScount[action.GameInstID] = callback;
    }

    private static void OnCallbackFinishScount(ActionResult result)
    {
        if (null != m_callbackFinishScount && m_callbackFinishScount.ContainsKey(result.GameInstID))
        {
            // The ret flag is the result itself, so true or false goes straight to the callback.
            m_callbackFinishScount[result.GameInstID]((bool)result["ret"]);
            m_callbackFinishScount.Remove(result.GameInstID);
        }
    }
}
