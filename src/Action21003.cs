/*
 * Sends action 21003 with a tribe id, a work instance id and a use_diamond flag. It caches any
 * returned WorkInst in WorkInfo, then fetches the account's TribeInst again.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action21003 : GameAction
{
    private ActionResult actionResult;

    public Action21003() : base(21003)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // u32 tribe_inst_id       // 帮派实例id
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        // u32 work_inst_id        // 工作实例id
        writer.writeInt32("workinstid", actionParam.Get<int>("workinstid"));
        // bool use_diamond        // 是否使用元宝
        writer.writeBool("use_diamond", actionParam.Get<bool>("use_diamond"));
        
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // The WorkInst is read only when ret is true. The refetch after this block runs either
        // way, keyed by AccountInfo.TribeInstID rather than the tribeinstid that was sent.
        if (ret == true)
        {
            WorkInst inst = ProtoBufUtils.Deserialize<WorkInst>(reader.readBytes());
            actionResult.SetValue(inst);
            WorkInfo.Instance.UpdateInst(inst);
        }
        //! 重新调用获取TribeInst数据
        TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    /// <summary>
    /// This is passed as the refetch callback, and its body is empty.
    /// </summary>
    private void OnGetTribeInst(TribeInst tribeinst) { }

}
