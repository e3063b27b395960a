/*
 * Sends action 21000 with a tribe instance id and an instance id. On a true ret, the returned
 * WorkInst becomes the result value and is passed to WorkInfo.Instance.UpdateInst.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action21000 : GameAction
{
    private ActionResult actionResult;

    public Action21000() : base(21000)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // u32 tribe_inst_id       // 帮派实例id
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        // u32 inst_id     // 实例id
        writer.writeInt32("instid", actionParam.Get<int>("instid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // bool.Parse throws for any text other than "True" or "False". A malformed reply therefore
        // stops decoding with actionResult holding GameInstID but no "ret" entry.
        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret == true)
        {
            WorkInst inst = ProtoBufUtils.Deserialize<WorkInst>(reader.readBytes());
            actionResult.SetValue(inst);
            WorkInfo.Instance.UpdateInst(inst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    private void OnGetTribeInst(TribeInst tribeinst) { }

}
