/*
 * Client side of request 1001. SendParameter writes the token and device fields. DecodePackage
 * reads the reply's seven fields, in a fixed order, into a keyed ActionResult. GetResponseData
 * returns that result.
 */
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;
/// <summary>
/// 连接验证请求
/// </summary>
public class Action1001 : GameAction
{
    /// <summary>
    /// Set only in DecodePackage, so GetResponseData returns null until a reply has been decoded.
    /// </summary>
    private ActionResult actionResult;
    public Action1001() : base(1001)
    {

    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeString("Token", actionParam.Get<string>("Token"));
        // MobileType is sent as a constant 0, not taken from actionParam.
        writer.writeInt32("MobileType", 0);
        writer.writeString("IMEI", CommonLocal.DeviceUniqueIdentifier);
        writer.writeString("RetailID", CommonLocal.ChannelID);
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = this.GameInstID;
        // Reads must follow the server's field order exactly; swapping any getInt/readString pair
        // would misalign every field after it.
        actionResult["TribeInstID"] = reader.getInt();
        actionResult["SessionID"] = reader.readString();
        actionResult["UserID"] = reader.readString();
        actionResult["UserType"] = reader.getInt();
        actionResult["CurTime"] = reader.readString();
        actionResult["GuideId"] = reader.getInt();
        actionResult["PassportId"] = reader.readString();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
