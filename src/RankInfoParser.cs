/*
 * Requests one page of a ranking and passes the parsed RankInst to the caller, matched to its
 * request through GameInstID.
 */
using PriroNex.Model;
using System.Collections.Generic;

public class RankInfoParser
{
    private static Dictionary<int, System.Action<RankInst>> m_callbackGetInst = new Dictionary<int, System.Action<RankInst>>();

    public static void SubmitGetRankInst(RankTypeEnum rankType, int pageIndex, int PageSize, System.Action<RankInst> callback)
    {
        ActionParam param = new ActionParam();
        // The enum is cast to int before it is stored.
        param["RankType"] = (int)rankType;
        param["pageIndex"] = pageIndex;
        param["PageSize"] = PageSize;
        NetWriter.SetUrl(CommonLocal.Instance.GameURL);
        GameAction action = Net.Instance.Send(1004, OnCallbackGetRankInst, param, true);
        m_callbackGetInst[action.GameInstID] = callback;
    }

    private static void OnCallbackGetRankInst(ActionResult result)
    {
        if (null != m_callbackGetInst && m_callbackGetInst.ContainsKey(result.GameInstID))
        {
            // No "ret" flag is read here. GetValue's result goes straight to the callback.
            m_callbackGetInst[result.GameInstID](result.GetValue<RankInst>());
            m_callbackGetInst.Remove(result.GameInstID);
        }
    }
}
