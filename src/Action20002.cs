/*
 * Sends action 20002 with one player instance id. The reply carries only a ret flag, which is
 * parsed and stored; no model data is read or cached.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action20002 : GameAction
{
    private ActionResult actionResult;

    public Action20002()
        : base(20002)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("playerinstid", actionParam.Get<int>("playerinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // bool.Parse accepts only "True" or "False", ignoring case and surrounding spaces, and
        // throws on anything else.
        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    private void OnGetTribeInst(TribeInst tribeinst) { }

}
