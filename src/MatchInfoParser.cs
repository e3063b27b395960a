/*
 * Wraps seven match requests to the game server, each as a public Submit method, a private handler
 * and a static dictionary of pending callbacks. A Submit method packs its arguments into an
 * ActionParam under fixed keys, points NetWriter at the game URL, sends through Net.Instance with
 * its handler, and files the caller's callback under the GameInstID of the returned GameAction.
 * When a reply arrives, the handler finds that ID, parses the typed payload only if the boolean
 * "ret" is true, calls back with the payload or null, and removes the entry. Entries stay until a
 * matching reply is handled.
 */
using PriroNex.Model;
using System;
using System.Collections.Generic;

public class MatchInfoParser
{
    /// <summary>
    /// Pending callbacks for SubmitGetMatchListByLeague, keyed by GameInstID. The field is static,
    /// so every caller shares it, and an entry lives from the send until its reply is handled.
    /// </summary>
    private static Dictionary<int, System.Action<MatchInstData>> m_callbackGetMatchListByLeague = new Dictionary<int, System.Action<MatchInstData>>();

    /// <summary>
    /// Sends tribe, league and round, then registers the callback. The key strings are what the
    /// request carries, so renaming them changes the request. The indexer assignment replaces any
    /// callback already filed under the same GameInstID, and that older callback is never called.
    /// </summary>
    public static void SubmitGetMatchListByLeague(int tribeinstid, int leagueinstid, int round, System.Action<MatchInstData> callback)
    {
        ActionParam param = new ActionParam();
        param["tribeinstid"] = tribeinstid;
        param["leagueinstid"] = leagueinstid;
        param["round"] = round;
        // The URL is set right before every Send in these classes, so each request goes to
        // CommonLocal.Instance.GameURL.
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(14001, OnCallbackGetMatchListByLeague, param, true);
        // The callback is keyed by the ID of the GameAction that Send returns, which is the value
        // OnCallbackGetMatchListByLeague later reads from result.GameInstID.
        m_callbackGetMatchListByLeague[action.GameInstID] = callback;
    }

    /// <summary>
    /// Replies whose GameInstID has no pending entry are ignored. The entry is removed after use,
    /// so each send triggers its callback at most once.
    /// </summary>
    private static void OnCallbackGetMatchListByLeague(ActionResult result)
    {
        if (null != m_callbackGetMatchListByLeague && m_callbackGetMatchListByLeague.ContainsKey(result.GameInstID))
        {
            // For example, a reply with ret false leaves minst null and the callback receives
            // null, so callers must read null as failure, not as an empty list.
            bool bret = (bool)result["ret"];
            MatchInstData minst = null;
            if (bret)
            {
                minst = result.GetValue<MatchInstData>();
            }
            // The callback runs before Remove, so the entry is still in the dictionary while the
            // callback executes.
            m_callbackGetMatchListByLeague[result.GameInstID](minst);
            m_callbackGetMatchListByLeague.Remove(result.GameInstID);
        }
    }
    /// <summary>
    /// Each request type has its own dictionary, so a handler only looks among the IDs that its own
    /// Submit method registered.
    /// </summary>
    private static Dictionary<int, System.Action<MatchInst>> m_callbackStartMatch = new Dictionary<int, System.Action<MatchInst>>();

    /// <summary>
    /// Same flow as the league query. skip_prog is forwarded as a bool, and the reply is a single
    /// MatchInst.
    /// </summary>
    public static void SubmitStartMatch(int leagueinstid, int matchinstid, int teaminstid, bool skip_prog, System.Action<MatchInst> callback)
    {
        ActionParam param = new ActionParam();
        param["leagueinstid"] = leagueinstid;
        param["matchinstid"] = matchinstid;
        param["teaminstid"] = teaminstid;
        param["skip_prog"] = skip_prog;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(14002, OnCallbackStartMatch, param, true);
        m_callbackStartMatch[action.GameInstID] = callback;
    }

    private static void OnCallbackStartMatch(ActionResult result)
    {
        if (null != m_callbackStartMatch && m_callbackStartMatch.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            MatchInst minst = null;
            if (bret)
            {
                minst = result.GetValue<MatchInst>();
            }
            m_callbackStartMatch[result.GameInstID](minst);
            m_callbackStartMatch.Remove(result.GameInstID);
        }
    }
    private static Dictionary<int, System.Action<MatchInst>> m_callbackEndMatch = new Dictionary<int, System.Action<MatchInst>>();

    /// <summary>
    /// Sends only the league and match ids, with no team, and answers with a MatchInst or null.
    /// </summary>
    public static void SubmitEndMatch(int leagueinstid, int matchinstid, System.Action<MatchInst> callback)
    {
        ActionParam param = new ActionParam();
        param["leagueinstid"] = leagueinstid;
        param["matchinstid"] = matchinstid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(14003, OnCallbackEndMatch, param, true);
        m_callbackEndMatch[action.GameInstID] = callback;
    }

    private static void OnCallbackEndMatch(ActionResult result)
    {
        if (null != m_callbackEndMatch && m_callbackEndMatch.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            MatchInst minst = null;
            if (bret)
            {
                minst = result.GetValue<MatchInst>();
            }
            m_callbackEndMatch[result.GameInstID](minst);
            m_callbackEndMatch.Remove(result.GameInstID);
        }
    }
    private static Dictionary<int, System.Action<MatchProgInstData>> m_callbackGetMatchProgList = new Dictionary<int, System.Action<MatchProgInstData>>();

    /// <summary>
    /// Takes the same two ids as SubmitEndMatch, but the reply is parsed as MatchProgInstData.
    /// </summary>
    public static void SubmitGetMatchProgList(int leagueinstid, int matchinstid, System.Action<MatchProgInstData> callback)
    {
        ActionParam param = new ActionParam();
        param["leagueinstid"] = leagueinstid;
        param["matchinstid"] = matchinstid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(14005, OnCallbackGetMatchProgList, param, true);
        m_callbackGetMatchProgList[action.GameInstID] = callback;
    }

    private static void OnCallbackGetMatchProgList(ActionResult result)
    {
        if (null != m_callbackGetMatchProgList && m_callbackGetMatchProgList.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            MatchProgInstData pdata = null;
            if (bret)
            {
                pdata = result.GetValue<MatchProgInstData>();
            }
            m_callbackGetMatchProgList[result.GameInstID](pdata);
            m_callbackGetMatchProgList.Remove(result.GameInstID);
        }
    }
    private static Dictionary<int, System.Action<MatchInst>> m_callbackDoMatchGame = new Dictionary<int, System.Action<MatchInst>>();

    /// <summary>
    /// Adds a groupid to the league, match and team ids. Reply handling matches SubmitStartMatch.
    /// </summary>
    public static void SubmitDoMatchGame(int leagueinstid, int matchinstid, int teaminstid, int groupid, System.Action<MatchInst> callback)
    {
        ActionParam param = new ActionParam();
        param["leagueinstid"] = leagueinstid;
        param["matchinstid"] = matchinstid;
        param["teaminstid"] = teaminstid;
        param["groupid"] = groupid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(14006, OnCallbackDoMatchGame, param, true);
        m_callbackDoMatchGame[action.GameInstID] = callback;
    }

    private static void OnCallbackDoMatchGame(ActionResult result)
    {
        if (null != m_callbackDoMatchGame && m_callbackDoMatchGame.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            MatchInst minst = null;
            if (bret)
            {
                minst = result.GetValue<MatchInst>();
            }
            m_callbackDoMatchGame[result.GameInstID](minst);
            m_callbackDoMatchGame.Remove(result.GameInstID);
        }
    }
    private static Dictionary<int, System.Action<MatchProgInstData>> m_callbackEndMatchGame = new Dictionary<int, System.Action<MatchProgInstData>>();

    /// <summary>
    /// Unlike SubmitEndMatch, which answers with a MatchInst, this reply is parsed as
    /// MatchProgInstData.
    /// </summary>
    public static void SubmitEndMatchGame(int leagueinstid, int matchinstid, int teaminstid, System.Action<MatchProgInstData> callback)
    {
        ActionParam param = new ActionParam();
        param["leagueinstid"] = leagueinstid;
        param["matchinstid"] = matchinstid;
        param["teaminstid"] = teaminstid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(14008, OnCallbackEndMatchGame, param, true);
        m_callbackEndMatchGame[action.GameInstID] = callback;
    }

    private static void OnCallbackEndMatchGame(ActionResult result)
    {
        if (null != m_callbackEndMatchGame && m_callbackEndMatchGame.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            MatchProgInstData pdata = null;
            if (bret)
            {
                pdata = result.GetValue<MatchProgInstData>();
            }
            m_callbackEndMatchGame[result.GameInstID](pdata);
            m_callbackEndMatchGame.Remove(result.GameInstID);
        }
    }
    private static Dictionary<int, System.Action<MatchProgInstData>> m_callbackEndMatchTalk = new Dictionary<int, System.Action<MatchProgInstData>>();

    /// <summary>
    /// Adds talkid to the ids. Like SubmitEndMatchGame, the callback gets MatchProgInstData or
    /// null.
    /// </summary>
    public static void SubmitEndMatchTalk(int leagueinstid, int matchinstid, int teaminstid, int talkid, System.Action<MatchProgInstData> callback)
    {
        ActionParam param = new ActionParam();
        param["leagueinstid"] = leagueinstid;
        param["matchinstid"] = matchinstid;
        param["teaminstid"] = teaminstid;
        param["talkid"] = talkid;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(14009, OnCallbackEndMatchTalk, param, true);
        m_callbackEndMatchTalk[action.GameInstID] = callback;
    }

    private static void OnCallbackEndMatchTalk(ActionResult result)
    {
        if (null != m_callbackEndMatchTalk && m_callbackEndMatchTalk.ContainsKey(result.GameInstID))
        {
            bool bret = (bool)result["ret"];
            MatchProgInstData pdata = null;
            if (bret)
            {
                pdata = result.GetValue<MatchProgInstData>();
            }
            m_callbackEndMatchTalk[result.GameInstID](pdata);
            m_callbackEndMatchTalk.Remove(result.GameInstID);
        }
    }
}
