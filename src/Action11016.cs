/*
 * Posts the club id, then decodes the reply: a text flag stored under "ret" and, only if it reads
 * true, the serialized club. That club is set as the result's value and sent to the shared
 * TribeInfo instance.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Pays the club's debt by sharing; caches the club.
/// </summary>
public class Action11016 : GameAction
{
    private ActionResult actionResult;

    public Action11016() : base(11016)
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

        // A flag of "true" or " True " also parses, since bool.Parse ignores case and surrounding
        // whitespace; any other text throws.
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
