/*
 * Client-side wrappers for tribe requests. Each public Submit method puts its arguments into an
 * ActionParam under fixed key names and points NetWriter at the game URL. It then sends the
 * request through Net.Instance.Send with its own numeric action id and matching static handler,
 * and stores the caller's callback in a static dictionary keyed by the returned GameAction's
 * GameInstID. When a response arrives, the handler finds the callback by the result's GameInstID,
 * converts the "ret" entry, invokes the callback and removes the entry. The "ret" entry is either
 * a success flag followed by a deserialized model, or a plain int, bool, dictionary or list. Each
 * request kind has its own dictionary, so pending requests of different kinds never share entries.
 */
using System.Collections.Generic;
using PriroNex.Model;

/// <summary>
/// Wrapper the HTTP Request
/// 
/// </summary>
public class TribeInfoParser
{
    /// <param name="instid">Tribe Inst ID, use to querying.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitGetInst(int instid, System.Action<PriroNex.Model.TribeInst> callback)
    {
        // The tribe id travels under the key "instid" here, while most other requests in this
        // class use "tribeinstid", so each key must be kept exactly as written.
        ActionParam parameter = new ActionParam();
        parameter["instid"] = instid;

        // The URL is set again before every send, so each request goes to whatever
        // CommonLocal.Instance.GameURL holds at the moment of the call.
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        // Send is given the handler to run on the response and returns a GameAction whose
        // GameInstID identifies this request; that id is the only link between request and
        // callback.
        GameAction httpGet = Net.Instance.Send(11001, OnCallbackGetInst, parameter, true);
        // The handler can reach the callback only through this entry. The indexer overwrites any
        // callback already stored under the same GameInstID, so only the last one stored for an id
        // would be invoked.
        m_callbackGetInst[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackGetInst(ActionResult result)
    {
        // A response whose GameInstID has no pending entry, for example one already answered, is
        // ignored, and no callback runs.
        if (m_callbackGetInst != null && m_callbackGetInst.ContainsKey(result.GameInstID))
        {
            // Unboxing requires "ret" to hold a bool; any other type throws InvalidCastException
            // before the callback is reached.
            bool ret = (bool)result["ret"];

            // Stays null unless the request succeeded, so every callback of this shape must treat
            // null as failure.
            PriroNex.Model.TribeInst temp = null;

            if (ret)
            {
                // The TribeInst is read from the result by type, separately from the "ret" flag
                // that gates it.
                temp = result.GetValue<PriroNex.Model.TribeInst>();
            }

            // The callback runs before Remove; if it throws, the removal below is skipped and the
            // entry stays in the table.
            m_callbackGetInst[result.GameInstID](temp);
            m_callbackGetInst.Remove(result.GameInstID);        //callback once and remove it        
        }
    }


    /// <param name="teaminstid">Team Inst ID, use to querying.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitGetTotalBP(int teaminstid, System.Action<int> callback)
    {
        // This is the only tribe request keyed by a team instance id, sent as "teaminstid".
        ActionParam parameter = new ActionParam();
        parameter["teaminstid"] = teaminstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11003, OnCallbackGetTotalBP, parameter, true);
        m_callbackGetTotalBP[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackGetTotalBP(ActionResult result)
    {
        if (m_callbackGetTotalBP != null && m_callbackGetTotalBP.ContainsKey(result.GameInstID))
        {
            // Here "ret" is the answer itself: it is unboxed straight to int with no success flag,
            // so there is no null case, and a non-int value throws on the unbox.
            m_callbackGetTotalBP[result.GameInstID]((int)result["ret"]);
            m_callbackGetTotalBP.Remove(result.GameInstID);        //callback once and remove it        
        }
    }




    /// <param name="tribeinstid">Tribe Inst ID, use to querying.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitDeleteInst(int tribeinstid, System.Action<bool> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11004, OnCallbackDeleteInst, parameter, true);
        m_callbackDeleteInst[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackDeleteInst(ActionResult result)
    {
        if (m_callbackDeleteInst != null && m_callbackDeleteInst.ContainsKey(result.GameInstID))
        {
            // The outcome of the deletion is the bool in "ret" itself; nothing is deserialized,
            // and false is handed to the callback like any other value.
            m_callbackDeleteInst[result.GameInstID]((bool)result["ret"]);
            m_callbackDeleteInst.Remove(result.GameInstID);        //callback once and remove it        
        }
    }




    /// <param name="tribeinstid">Tribe Inst ID, use to querying.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitGetCurLeagueInst(int tribeinstid, System.Action<PriroNex.Model.LeagueInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11005, OnCallbackGetCurLeagueInst, parameter, true);
        // The league request has its own table, so its callback can never be confused with a tribe
        // callback even when both are pending.
        m_callbackGetCurLeagueInst[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackGetCurLeagueInst(ActionResult result)
    {
        if (m_callbackGetCurLeagueInst != null && m_callbackGetCurLeagueInst.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.LeagueInst temp = null;

            if (ret)
            {
                // On success the whole LeagueInst is deserialized, including its Members and
                // Matches lists; when "ret" is false, the callback receives null instead.
                temp = result.GetValue<PriroNex.Model.LeagueInst>();
            }

            m_callbackGetCurLeagueInst[result.GameInstID](temp);
            m_callbackGetCurLeagueInst.Remove(result.GameInstID);        //callback once and remove it        
        }
    }

    /// <param name="playerinstid">playerinstid, use transform.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitChangePlayerPosition(int tribeinstid, int playerinstid, int pos, System.Action<PriroNex.Model.PlayerInstData> callback)
    {
        // Three values go out: the tribe, the player instance and the target position. The
        // position is sent as given, with no range check in this method.
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        parameter["playerinstid"] = playerinstid;
        parameter["pos"] = pos;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11006, OnCallbackChangePlayerPosition, parameter, true);
        m_callbackChangePlayerPosition[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackChangePlayerPosition(ActionResult result)
    {
        if (m_callbackChangePlayerPosition != null && m_callbackChangePlayerPosition.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.PlayerInstData temp = null;

            if (ret)
            {
                // A successful move answers with the PlayerInstData of the moved player rather
                // than with the tribe.
                temp = result.GetValue<PriroNex.Model.PlayerInstData>();
            }

            m_callbackChangePlayerPosition[result.GameInstID](temp);
            m_callbackChangePlayerPosition.Remove(result.GameInstID);        //callback once and remove it        
        }
    }





    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitUpgradeTribe(int tribeinstid, int targrade, System.Action<PriroNex.Model.TribeInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        // The target grade is sent as given. The reply is a TribeInst, or null when "ret" is
        // false.
        parameter["targrade"] = targrade;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11007, OnCallbackUpgradeTribe, parameter, true);
        m_callbackUpgradeTribe[httpGet.GameInstID] = callback;
    }


    static void OnCallbackUpgradeTribe(ActionResult result)
    {
        if (m_callbackUpgradeTribe != null && m_callbackUpgradeTribe.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.TribeInst temp = null;

            if (ret)
            {
                // The TribeInst returned after the grade change replaces nothing here; storing or
                // applying it is left to the callback.
                temp = result.GetValue<PriroNex.Model.TribeInst>();
            }

            m_callbackUpgradeTribe[result.GameInstID](temp);
            m_callbackUpgradeTribe.Remove(result.GameInstID);        //callback once and remove it        
        }
    }







    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitGoNextDay(int tribeinstid, System.Action<PriroNex.Model.TribeInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        // Advancing the day needs only the tribe id. The answer follows the same
        // flag-then-TribeInst shape as the tribe lookup.
        GameAction httpGet = Net.Instance.Send(11009, OnCallbackGoNextDay, parameter, true);
        m_callbackGoNextDay[httpGet.GameInstID] = callback;
    }


    static void OnCallbackGoNextDay(ActionResult result)
    {
        if (m_callbackGoNextDay != null && m_callbackGoNextDay.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.TribeInst temp = null;

            if (ret)
            {
                temp = result.GetValue<PriroNex.Model.TribeInst>();
            }

            m_callbackGoNextDay[result.GameInstID](temp);
            m_callbackGoNextDay.Remove(result.GameInstID);        //callback once and remove it        
        }
    }



    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitTriggerStory(int tribeinstid, System.Action<int> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        // The story trigger answers with a bare int in "ret", which reaches the callback
        // unchanged.
        GameAction httpGet = Net.Instance.Send(11010, OnCallbackTriggerStory, parameter, true);
        m_callbackTriggerStory[httpGet.GameInstID] = callback;
    }


    static void OnCallbackTriggerStory(ActionResult result)
    {
        if (m_callbackTriggerStory != null && m_callbackTriggerStory.ContainsKey(result.GameInstID))
        {
            // Unboxed directly to int with no success flag, so callers cannot tell a failure apart
            // from whatever int the server chose to return.
            m_callbackTriggerStory[result.GameInstID]((int)result["ret"]);
            m_callbackTriggerStory.Remove(result.GameInstID);        //callback once and remove it        
        }
    }



    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitTryFinishStory(int tribeinstid, int storyid,System.Action<System.Collections.Generic.Dictionary<int, int>> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        // The story id is sent alongside the tribe id; the answer is an int-to-int dictionary, not
        // a TribeInst.
        parameter["storyid"] = storyid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11011, OnCallbackTryFinishStory, parameter, true);
        m_callbackTryFinishStory[httpGet.GameInstID] = callback;
    }


    static void OnCallbackTryFinishStory(ActionResult result)
    {
        if (m_callbackTryFinishStory != null && m_callbackTryFinishStory.ContainsKey(result.GameInstID))
        {


            // A null "ret" passes through this reference cast as null, while a value of any other
            // type throws InvalidCastException, so the callback must accept a null dictionary.
            m_callbackTryFinishStory[result.GameInstID]((System.Collections.Generic.Dictionary<int, int>)result["ret"]);
            m_callbackTryFinishStory.Remove(result.GameInstID);        //callback once and remove it        
        }
    }



    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitGetCurStory(int tribeinstid,  System.Action<int> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11012, OnCallbackGetCurStory,   parameter, true);
        // The current-story query returns a bare int, handled exactly like the trigger request but
        // kept in a separate table.
        m_callbackGetCurStory[httpGet.GameInstID] = callback;
    }


    static void OnCallbackGetCurStory(ActionResult result)
    {
        if (m_callbackGetCurStory != null && m_callbackGetCurStory.ContainsKey(result.GameInstID))
        {
            m_callbackGetCurStory[result.GameInstID]((int)result["ret"]);
            m_callbackGetCurStory.Remove(result.GameInstID);        //callback once and remove it        
        }
    }


    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitBuyGoods(int tribeinstid, int goodsid, System.Action<System.Collections.Generic.Dictionary<int, int>> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        // The goods id is sent as given. The reply has the same int-to-int dictionary shape as
        // finishing a story.
        parameter["goodsid"] = goodsid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11013, OnCallbackBuyGoods, parameter, true);
        m_callbackBuyGoods[httpGet.GameInstID] = callback;
    }


    static void OnCallbackBuyGoods(ActionResult result)
    {
        if (m_callbackBuyGoods != null && m_callbackBuyGoods.ContainsKey(result.GameInstID))
        {
            // As with the story dictionary, a null "ret" reaches the callback as null.
            m_callbackBuyGoods[result.GameInstID]((System.Collections.Generic.Dictionary<int, int>)result["ret"]);
            m_callbackBuyGoods.Remove(result.GameInstID);        //callback once and remove it        
        }
    }


    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitRunTable(int tribeinstid, bool isfree, int count, System.Action<System.Collections.Generic.List<int>> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        // isfree is sent as a bool and count as an int, both unchecked here. The reply is a
        // List<int> rather than a dictionary.
        parameter["isfree"] = isfree;
        parameter["count"] = count;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11014, OnCallbackRunTable, parameter, true);
        m_callbackRunTable[httpGet.GameInstID] = callback;
    }


    static void OnCallbackRunTable(ActionResult result)
    {
        if (m_callbackRunTable != null && m_callbackRunTable.ContainsKey(result.GameInstID))
        {


            // The list is cast straight from "ret": null stays null, and any other type throws
            // before the callback runs.
            m_callbackRunTable[result.GameInstID]((System.Collections.Generic.List<int>)result["ret"]);
            m_callbackRunTable.Remove(result.GameInstID);        //callback once and remove it        
        }
    }



    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitDownGradeToPayDebt(int tribeinstid, System.Action<PriroNex.Model.TribeInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        // Both debt requests take only the tribe id and answer with the flag-then-TribeInst shape,
        // but they use separate action ids and separate tables.
        GameAction httpGet = Net.Instance.Send(11015, OnCallbackDownGradeToPayDebt, parameter, true);
        m_callbackDownGradeToPayDebt[httpGet.GameInstID] = callback;
    }


    static void OnCallbackDownGradeToPayDebt(ActionResult result)
    {
        if (m_callbackDownGradeToPayDebt != null && m_callbackDownGradeToPayDebt.ContainsKey(result.GameInstID))
        {

            bool ret = (bool)result["ret"];

            PriroNex.Model.TribeInst temp = null;

            if (ret)
            {
                temp = result.GetValue<PriroNex.Model.TribeInst>();
            }


            // A false "ret" gives the callback null, so failure and success are told apart only by
            // null.
            m_callbackDownGradeToPayDebt[result.GameInstID](temp);
            m_callbackDownGradeToPayDebt.Remove(result.GameInstID);        //callback once and remove it        
        }
    }


    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitShareToPayDebt(int tribeinstid, System.Action<PriroNex.Model.TribeInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        // This debt request has its own action id and table, separate from the downgrade one,
        // although its parameters and reply shape are the same.
        GameAction httpGet = Net.Instance.Send(11016, OnCallbackShareToPayDebt, parameter, true);
        m_callbackShareToPayDebt[httpGet.GameInstID] = callback;
    }


    static void OnCallbackShareToPayDebt(ActionResult result)
    {
        if (m_callbackShareToPayDebt != null && m_callbackShareToPayDebt.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.TribeInst temp = null;

            if (ret)
            {
                temp = result.GetValue<PriroNex.Model.TribeInst>();
            }

            m_callbackShareToPayDebt[result.GameInstID](temp);
            m_callbackShareToPayDebt.Remove(result.GameInstID);        //callback once and remove it        
        }
    }


    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitTryAddPowerByTime(int tribeinstid, System.Action<PriroNex.Model.TribeInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        // Only the tribe id is sent; any time-based amount is decided on the other side, and the
        // reply is the resulting TribeInst or null.
        GameAction httpGet = Net.Instance.Send(11017, OnCallbackTryAddPowerByTime, parameter, true);
        m_callbackTryAddPowerByTime[httpGet.GameInstID] = callback;
    }


    static void OnCallbackTryAddPowerByTime(ActionResult result)
    {
        if (m_callbackTryAddPowerByTime != null && m_callbackTryAddPowerByTime.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.TribeInst temp = null;

            if (ret)
            {
                temp = result.GetValue<PriroNex.Model.TribeInst>();
            }


            m_callbackTryAddPowerByTime[result.GameInstID](temp);
            m_callbackTryAddPowerByTime.Remove(result.GameInstID);        //callback once and remove it        
        }
    }


    /// <param name="tribeinstid">tribeinstid, .</param>
    public static void SubmitChangeTribeName(int tribeinstid, string tname, System.Action<PriroNex.Model.TribeInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        // The new name is sent as the string passed in, including null or empty, with no check in
        // this method.
        parameter["tname"] = tname;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(11018, OnCallbackChangeTribeName, parameter, true);
        m_callbackChangeTribeName[httpGet.GameInstID] = callback;
    }


    static void OnCallbackChangeTribeName(ActionResult result)
    {
        if (m_callbackChangeTribeName != null && m_callbackChangeTribeName.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.TribeInst temp = null;

            if (ret)
            {
                temp = result.GetValue<PriroNex.Model.TribeInst>();
            }


            // On success the callback receives a TribeInst read from the result, which may carry
            // the new name; on failure it receives null.
            m_callbackChangeTribeName[result.GameInstID](temp);
            m_callbackChangeTribeName.Remove(result.GameInstID);        //callback once and remove it        
        }
    }








    #region Callback List
    /// <summary>
    /// Callback List
    /// </summary>
    static Dictionary<int, System.Action<PriroNex.Model.TribeInst>> m_callbackGetInst = new Dictionary<int, System.Action<PriroNex.Model.TribeInst>>();

    /// <summary>
    /// Each table below belongs to one request kind and maps a GameInstID to its pending callback.
    /// An entry is added by the Submit method and removed by the handler after it has run the
    /// callback once.
    /// </summary>
    static Dictionary<int, System.Action<int>> m_callbackGetTotalBP = new Dictionary<int, System.Action<int>>();

    static Dictionary<int, System.Action<bool>> m_callbackDeleteInst = new Dictionary<int, System.Action<bool>>();

    static Dictionary<int, System.Action<PriroNex.Model.LeagueInst>> m_callbackGetCurLeagueInst = new Dictionary<int, System.Action<PriroNex.Model.LeagueInst>>();

    static Dictionary<int, System.Action<PriroNex.Model.PlayerInstData>> m_callbackChangePlayerPosition = new Dictionary<int, System.Action<PriroNex.Model.PlayerInstData>>();
    
    static Dictionary<int, System.Action<PriroNex.Model.TribeInst>> m_callbackUpgradeTribe = new Dictionary<int, System.Action<PriroNex.Model.TribeInst>>();

    static Dictionary<int, System.Action<PriroNex.Model.TribeInst>> m_callbackGoNextDay = new Dictionary<int, System.Action<PriroNex.Model.TribeInst>>();

    static Dictionary<int, System.Action<int>> m_callbackTriggerStory = new Dictionary<int, System.Action<int>>();

    /// <summary>
    /// Holds callbacks that receive the int-to-int dictionary cast from "ret"; the dictionary in
    /// "ret" can be null.
    /// </summary>
    static Dictionary<int, System.Action<System.Collections.Generic.Dictionary<int, int>>> m_callbackTryFinishStory = new Dictionary<int, System.Action<System.Collections.Generic.Dictionary<int, int>>>();

    static Dictionary<int, System.Action<int>> m_callbackGetCurStory = new Dictionary<int, System.Action<int>>();

    static Dictionary<int, System.Action<System.Collections.Generic.Dictionary<int, int>>> m_callbackBuyGoods = new Dictionary<int, System.Action<System.Collections.Generic.Dictionary<int, int>>>();

    /// <summary>
    /// Holds callbacks that receive the List&lt;int&gt; cast from "ret".
    /// </summary>
    static Dictionary<int, System.Action<System.Collections.Generic.List<int>>> m_callbackRunTable = new Dictionary<int, System.Action<System.Collections.Generic.List<int>>>();

    static Dictionary<int, System.Action<PriroNex.Model.TribeInst>> m_callbackDownGradeToPayDebt = new Dictionary<int, System.Action<PriroNex.Model.TribeInst>>();

    static Dictionary<int, System.Action<PriroNex.Model.TribeInst>> m_callbackShareToPayDebt = new Dictionary<int, System.Action<PriroNex.Model.TribeInst>>();

    static Dictionary<int, System.Action<PriroNex.Model.TribeInst>> m_callbackTryAddPowerByTime = new Dictionary<int, System.Action<PriroNex.Model.TribeInst>>();

    static Dictionary<int, System.Action<PriroNex.Model.TribeInst>> m_callbackChangeTribeName = new Dictionary<int, System.Action<PriroNex.Model.TribeInst>>();

    #endregion
}
