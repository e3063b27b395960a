/*
 * Reports a finished payment: result text, pay type and a success flag. The reply is a counted
 * list of shop id and purchase count pairs, stored as a Dictionary<int,int> under "ret".
 */
using System.Collections.Generic;
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;

/// <summary>
/// 充值结果请求(共享商品支付完成后同步请求)
/// </summary>
public class Action1006 : GameAction
{
    private ActionResult actionResult;
    public Action1006() : base(1006)
    {
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = this.GameInstID;
        // A count of 0 gives an empty dictionary, not null.
        int ushopcount = reader.getInt();

        Dictionary<int,int> dic = new Dictionary<int,int>();
        for (int i = 0; i < ushopcount; ++i)
        {
            int shopid = reader.getInt();
            int buycount = reader.getInt();
            // The indexer overwrites instead of throwing on a repeated shop id, e.g. pairs
            // (5,1),(5,3) give {5:3}.
            dic[shopid] = buycount;
        }
        actionResult["ret"] = dic;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeString("ResultInfo", actionParam.Get<string>("ResultInfo"));
        writer.writeInt32("payType", actionParam.Get<int>("payType"));
        writer.writeBool("payStatus", actionParam.Get<bool>("payStatus"));
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
