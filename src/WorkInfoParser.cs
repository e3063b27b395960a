/*
 * Sends work-instance requests, using the same request-and-callback pattern as the tribe requests
 * but with action ids starting at 21000. Each Submit method fills an ActionParam and sends it
 * through Net.Instance.Send with a matching handler, then stores the callback in a per-kind static
 * dictionary under the returned GameInstID. The handler finds that entry by the response's
 * GameInstID, invokes it once with the converted "ret" value and removes it. Three request kinds
 * answer with a WorkInst that stays null unless "ret" is true; finishing a work answers with an
 * int-to-int dictionary.
 */
using System.Collections.Generic;
using PriroNex.Model;

/// <summary>
/// work class
/// </summary>
public class WorkInfoParser
{
    /// <param name="tribeinstid">Tribe Inst ID of the owner.</param>
    /// <param name="instid">Work Inst ID, use to querying.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitGetInst(int tribeinstid, int instid, System.Action<PriroNex.Model.WorkInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        // The work instance is identified together with its owning tribe id; both are sent on
        // every lookup.
        parameter["instid"] = instid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(21000, OnCallbackGetInst, parameter, true);
        m_callbackGetInst[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackGetInst(ActionResult result)
    {
        if (m_callbackGetInst != null && m_callbackGetInst.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.WorkInst temp = null;

            if (ret)
            {
                temp = result.GetValue<PriroNex.Model.WorkInst>();
            }

            // The callback receives null whenever "ret" is false, and a response with no pending
            // entry is dropped silently.
            m_callbackGetInst[result.GameInstID](temp);
            m_callbackGetInst.Remove(result.GameInstID);        //callback once and remove it        
        }
    }



    /// <param name="tribeinstid">创建关卡的TID.</param>
    /// <param name="protoid">关卡的ProtoID.</param>
    /// <param name="player1">选择的TribeInst的id.</param>
    /// <param name="player2">选择的TribeInst的id.</param>
    /// <param name="player3">选择的TribeInst的id.</param>
    /// <param name="player4">选择的TribeInst的id.</param>
    /// <param name="player5">选择的TribeInst的id.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitCreateWorkInst(int tribeinstid, int protoid, int player1, int player2, int player3, int player4, int player5, System.Action<PriroNex.Model.WorkInst> callback)
    {
        ActionParam parameter = new ActionParam();
        // All five player slots are sent every time, each under its own key from player1 to
        // player5. The signature has no way to send fewer, so every slot must carry some value.
        parameter["tribeinstid"] = tribeinstid;
        parameter["protoid"] = protoid;
        parameter["player1"] = player1;
        parameter["player2"] = player2;
        parameter["player3"] = player3;
        parameter["player4"] = player4;
        parameter["player5"] = player5;    

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(21001, OnCallbackCreateWorkInst, parameter, true);
        m_callbackCreateWorkInst[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackCreateWorkInst(ActionResult result)
    {
        if (m_callbackCreateWorkInst != null && m_callbackCreateWorkInst.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.WorkInst temp = null;

            if (ret)
            {
                // On success a WorkInst is read from the result by type; a false "ret" leaves temp
                // null for the callback.
                temp = result.GetValue<PriroNex.Model.WorkInst>();
            }

            m_callbackCreateWorkInst[result.GameInstID](temp);
            m_callbackCreateWorkInst.Remove(result.GameInstID);        //callback once and remove it        
        }
    }


    /// <param name="tribeinstid">创建关卡的TID.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitGoBack(int tribeinstid, int workinstid, bool use_diamond, System.Action<PriroNex.Model.WorkInst> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        parameter["workinstid"] = workinstid;
        // use_diamond travels as a bool next to the tribe and work ids, sent as given.
        parameter["use_diamond"] = use_diamond;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(21003, OnCallbackGoBack, parameter, true);
        m_callbackGoBack[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackGoBack(ActionResult result)
    {
        if (m_callbackGoBack != null && m_callbackGoBack.ContainsKey(result.GameInstID))
        {
            bool ret = (bool)result["ret"];

            PriroNex.Model.WorkInst temp = null;

            if (ret)
            {
                temp = result.GetValue<PriroNex.Model.WorkInst>();
            }

            // Runs the callback before Remove, so an exception thrown by the callback leaves the
            // entry behind.
            m_callbackGoBack[result.GameInstID](temp);
            m_callbackGoBack.Remove(result.GameInstID);        //callback once and remove it        
        }
    }

    /// <param name="tribeinstid">创建关卡的TID.</param>
    /// <param name="callback">Action callback.</param>
    public static void SubmitFinishWork(int tribeinstid, int workinstid, System.Action<System.Collections.Generic.Dictionary<int, int>> callback)
    {
        ActionParam parameter = new ActionParam();
        parameter["tribeinstid"] = tribeinstid;
        // Finishing sends the tribe and work ids and answers with an int-to-int dictionary rather
        // than a WorkInst.
        parameter["workinstid"] = workinstid;

        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction httpGet = Net.Instance.Send(21004, OnCallbackFinishWork, parameter, true);
        m_callbackFinishWork[httpGet.GameInstID] = callback;
    }

    /// <summary>
    /// Processing the http network request result
    /// 
    /// </summary>
    static void OnCallbackFinishWork(ActionResult result)
    {
        if (m_callbackFinishWork != null && m_callbackFinishWork.ContainsKey(result.GameInstID))
        {
            // The dictionary is cast straight from "ret": null reaches the callback as null, and
            // any other type throws InvalidCastException.
            m_callbackFinishWork[result.GameInstID]((System.Collections.Generic.Dictionary<int, int>)result["ret"]);
            m_callbackFinishWork.Remove(result.GameInstID);        //callback once and remove it        
        }
    }



    #region Callback List
    /// <summary>
    /// Callback List
    /// </summary>
    static Dictionary<int, System.Action<PriroNex.Model.WorkInst>> m_callbackGetInst = new Dictionary<int, System.Action<PriroNex.Model.WorkInst>>();

    /// <summary>
    /// Each table maps a GameInstID to one pending callback of its kind; an entry is added in a
    /// Submit method and removed once its handler has run it.
    /// </summary>
    static Dictionary<int, System.Action<PriroNex.Model.WorkInst>> m_callbackCreateWorkInst = new Dictionary<int, System.Action<PriroNex.Model.WorkInst>>();

    static Dictionary<int, System.Action<PriroNex.Model.WorkInst>> m_callbackGoBack = new Dictionary<int, System.Action<PriroNex.Model.WorkInst>>();

    static Dictionary<int, System.Action<System.Collections.Generic.Dictionary<int, int>>> m_callbackFinishWork = new Dictionary<int, System.Action<System.Collections.Generic.Dictionary<int, int>>>();

    #endregion
}
