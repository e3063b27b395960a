/*
 * Asks for one team by id; on a successful reply the team is decoded, returned as the result and
 * handed to the team cache.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads a team; caches the team.
/// </summary>
public class Action16001 : GameAction
{
    private ActionResult actionResult;

    public Action16001() : base(16001)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("instid", actionParam.Get<int>("instid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // The flag string comes first, and the team bytes are read only when it parses as true.
        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            TeamInst inst = ProtoBufUtils.Deserialize<TeamInst>(reader.readBytes());
            actionResult.SetValue(inst);
            TeamInfo.Instance.UpdateInst(inst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
