/*
 * Sends a club id and a target grade, then reads a text flag. When the flag is true, the
 * serialized club that follows is decoded, stored as the result's value and passed to the shared
 * TribeInfo instance.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Upgrades the club to a target grade; caches the club.
/// </summary>
public class Action11007 : GameAction
{
    private ActionResult actionResult;

    public Action11007() : base(11007)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("targrade", actionParam.Get<int>("targrade"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // On a false flag the payload bytes are never read, so the result holds only "ret".
        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            TribeInst inst = ProtoBufUtils.Deserialize<TribeInst>(reader.readBytes());
            actionResult.SetValue(inst);
            TribeInfo.Instance.UpdateInst(inst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
