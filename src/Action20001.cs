/*
 * Sends action 20001 with a formation instance id, a player instance id and a plus value. On a
 * true ret it deserializes the returned ListInst, sets it as the result value and passes it to
 * ListInfo.Instance.UpdateInst.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action20001 : GameAction
{
    private ActionResult actionResult;

    public Action20001() : base(20001)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // u32 list_inst_id        // 阵型实例id
        writer.writeInt32("teaminstid", actionParam.Get<int>("teaminstid"));
        // u32 player_inst_id      // 球员实例id
        writer.writeInt32("playerinstid", actionParam.Get<int>("playerinstid"));
        // u32 plus                // 加成
        writer.writeInt32("plus", actionParam.Get<int>("plus"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // A false ret skips the payload, so ListInfo receives nothing. Unlike several sibling
        // actions, no TribeInst refetch follows in either case.
        if (ret == true)
        {
            ListInst inst = ProtoBufUtils.Deserialize<ListInst>(reader.readBytes());
            actionResult.SetValue(inst);
            PriroNex.Control.ListInfo.Instance.UpdateInst(inst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    private void OnGetTribeInst(TribeInst tribeinst) { }

}
