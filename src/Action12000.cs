/*
 * Sends a team id and a player id, then decodes a text flag. When the flag is true, one serialized
 * player follows; it becomes the result's value and is passed to the shared PlayerInfo instance.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads one player of a team; caches the player.
/// </summary>
public class Action12000 : GameAction
{
    private ActionResult actionResult;

    public Action12000() : base(12000)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("teaminstid", actionParam.Get<int>("teaminstid"));
        writer.writeInt32("instid", actionParam.Get<int>("instid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            // A single player is read here, not a batch with a DataList, so UpdateInst gets it
            // directly.
            PlayerInst inst = ProtoBufUtils.Deserialize<PlayerInst>(reader.readBytes());
            actionResult.SetValue(inst);
            PlayerInfo.Instance.UpdateInst(inst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
