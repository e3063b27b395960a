/*
 * Asks for the scout a club currently has, by club id alone; a successful reply is decoded,
 * returned as the result and put in the scout cache.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads the club's current scout; caches the scout.
/// </summary>
public class Action17002 : GameAction
{
    private ActionResult actionResult;

    public Action17002() : base(17002)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            ScoutInst inst = ProtoBufUtils.Deserialize<ScoutInst>(reader.readBytes());
            actionResult.SetValue(inst);
            ScoutInfo.Instance.UpdateInst(inst);
        }
    }

    /// <summary>
    /// Returns the result of the latest decode, or null before any reply has been decoded.
    /// </summary>
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
