/*
 * Sends the selected ShopID for a recharge. The reply's two order strings, ALiOrderID then
 * OrderId, are stored in a keyed ActionResult that GetResponseData returns.
 */
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;
/// <summary>
/// 充值参数请求
/// </summary>
public class Action1005 : GameAction
{
    private ActionResult actionResult;
    public Action1005() : base(1005)
    {

    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = this.GameInstID;
        actionResult["ALiOrderID"] = reader.readString();
        actionResult["OrderId"] = reader.readString();
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("ShopID", actionParam.Get<int>("ShopID"));
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
