/*
 * Sends action 18002 with only a tribeinstid. When ret is true, it stores the deserialized
 * BussinessInst in the result and in BussinessInfo. No TribeInst refetch follows.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action18002 : GameAction
{
    private ActionResult actionResult;

    public Action18002() : base(18002)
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
        // When ret is false, no further bytes are read, so the result carries only ret and
        // GameInstID.
        if (ret == true)
        {
            BussinessInst inst = ProtoBufUtils.Deserialize<BussinessInst>(reader.readBytes());
            actionResult.SetValue(inst);
            PriroNex.Control.BussinessInfo.Instance.UpdateInst(inst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    private void OnGetTribeInst(TribeInst tribeinst) { }

}
