/*
 * Sends the club id and decodes a text flag followed, when true, by a serialized club. That club
 * becomes the result's value and is passed to the shared TribeInfo instance.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Adds the power the club earned over time; caches the club.
/// </summary>
public class Action11017 : GameAction
{
    private ActionResult actionResult;

    public Action11017() : base(11017)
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
            TribeInst inst = ProtoBufUtils.Deserialize<TribeInst>(reader.readBytes());
            actionResult.SetValue(inst);
            TribeInfo.Instance.UpdateInst(inst);
        }
    }

    /// <summary>
    /// Returns the result from the latest DecodePackage call, or null if no reply has been decoded
    /// yet.
    /// </summary>
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
