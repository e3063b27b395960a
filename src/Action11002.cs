/*
 * Sends a join application: the target tribe id, the applicant id and whether a fee is paid. The
 * reply's single textual boolean is decoded into "ret".
 */
using System;
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;

/// <summary>
/// 申请加入俱乐部
/// </summary>
public class Action11002 : GameAction
{
    private ActionResult actionResult;
    public Action11002()
        : base( 11002)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // 1. The target tribeinst id.
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        // 2. The applying player's id.
        writer.writeInt32("playerinstid", actionParam.Get<int>("playerinstid"));
        // payfee is the third field, after the two ids.
        writer.writeBool("payfee", actionParam.Get<bool>("payfee"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        // Unlike the other actions here, GameInstID is not set on this result, so it keeps its
        // default value.
        actionResult = new ActionResult();
        actionResult["ret"] = Boolean.Parse(reader.readString());
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
