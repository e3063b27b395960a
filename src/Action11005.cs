/*
 * Sends the tribe id of the club to upgrade. The reply's textual boolean goes into "ret". When it
 * is true, a protobuf LeagueInst is read, stored as the result value and pushed into the shared
 * LeagueInfo singleton.
 */
using ZyGames.Framework.Common.Serialization;
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;
using System;

/// <summary>
/// 升级勇者战队
/// </summary>
public class Action11005 : GameAction
{
    private ActionResult actionResult;
    public Action11005()
        : base(11005)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // 1. The tribe inst id of the club to become the hero team.
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = this.GameInstID;

        Boolean ret = Boolean.Parse(reader.readString());
        actionResult["ret"] = ret;
        // When the flag is false nothing more is read and no shared state changes.
        if (ret == true)
        {
            var leagueinst = ProtoBufUtils.Deserialize<PriroNex.Model.LeagueInst>(reader.readBytes());
            actionResult.SetValue(leagueinst);
            // League state is updated during decoding, even if the caller never reads
            // GetResponseData.
            PriroNex.Control.LeagueInfo.Instance.UpdateInst(leagueinst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
