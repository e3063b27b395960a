/*
 * Sends action 21002 with just a tribe instance id. When ret is true, it stores the returned
 * WorkInst in the result and in WorkInfo; no TribeInst refetch follows.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action21002 : GameAction
{
    private ActionResult actionResult;

    public Action21002() : base(21002)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // u32 tribe_inst_id       // 帮派实例id
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // On a false ret no payload bytes are read. The result then carries only ret and
        // GameInstID, and WorkInfo is not called.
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
