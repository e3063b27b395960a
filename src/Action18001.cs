/*
 * Sends action 18001 with a tribeinstid and a protoid. It decodes the reply into an ActionResult
 * and pushes any returned BussinessInst into BussinessInfo. It then asks TribeInfoParser to fetch
 * the account's TribeInst again.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action18001 : GameAction
{
    private ActionResult actionResult;

    public Action18001() : base(18001)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("protoid", actionParam.Get<int>("protoid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // bool.Parse throws on any text other than "True" or "False", so a malformed reply ends
        // decoding before the TribeInst refetch below.
        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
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
