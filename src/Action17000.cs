/*
 * Asks for one scout of a club by club id and scout id; a successful reply is decoded, kept as the
 * result and stored in the scout cache.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads a scout of the club; caches the scout.
/// </summary>
public class Action17000 : GameAction
{
    private ActionResult actionResult;

    public Action17000() : base(17000)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("instid", actionParam.Get<int>("instid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // On a false flag no scout bytes are read, so the result holds only "ret" and no value.
        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            ScoutInst inst = ProtoBufUtils.Deserialize<ScoutInst>(reader.readBytes());
            actionResult.SetValue(inst);
            ScoutInfo.Instance.UpdateInst(inst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
