/*
 * Sends action 18003 with a tribe id, a business instance id and a use_diamond flag. It decodes
 * the reply into a parsed ret flag and, on true, a BussinessInst copied into BussinessInfo, then
 * fetches the account's TribeInst again.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action18003 : GameAction
{
    private ActionResult actionResult;

    public Action18003()
        : base(18003)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("bussinessinstid", actionParam.Get<int>("bussinessinstid"));
        writer.writeBool("use_diamond", actionParam.Get<bool>("use_diamond"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // The refetch after this block runs whether ret is true or false. It is keyed by
        // AccountInfo.TribeInstID, not by the tribeinstid sent in the request, and the result is
        // read before it starts.
        if (ret == true)
        {
            BussinessInst inst = ProtoBufUtils.Deserialize<BussinessInst>(reader.readBytes());
            actionResult.SetValue(inst);
            PriroNex.Control.BussinessInfo.Instance.UpdateInst(inst);
        }
        //! 重新调用获取TribeInst数据
        TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    private void OnGetTribeInst(TribeInst tribeinst) { }

}
