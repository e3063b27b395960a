/*
 * Sends the id of the tribe to leave. The reply's single textual boolean is decoded into "ret" of
 * an ActionResult tagged with the game instance id.
 */
using System;
using ZyGames.Framework.Common;
using ZyGames.Framework.Common.Serialization;
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;


/// <summary>
/// 退出团队
/// </summary>
public class Action11004 : GameAction
{
    private ActionResult actionResult;
    public Action11004()
        : base(11004)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // 1. The target tribeinst id.
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = this.GameInstID;

        // Boolean.Parse throws on anything other than True/False, so a malformed reply fails the
        // decode instead of reading as false.
        Boolean ret = Boolean.Parse(reader.readString());
        actionResult["ret"] = ret;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
