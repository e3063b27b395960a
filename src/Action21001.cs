/*
 * Sends action 21001 naming a tribe, a building prototype and five player indexes. On a true ret
 * it caches the returned WorkInst in WorkInfo, then fetches the account's TribeInst again.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action21001 : GameAction
{
    private ActionResult actionResult;

    public Action21001() : base(21001)
    {
        
    }

    /// <summary>
    /// All five player keys, player1 through player5, are written after the tribe and building ids
    /// every time. The number of slots is fixed here, not chosen by the caller.
    /// </summary>
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // u32 tribe_inst_id       // 帮派实例id
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        // u32 proto_id            // 建筑id
        writer.writeInt32("protoid", actionParam.Get<int>("protoid"));
        // u32 player_index        // 球员索引
        writer.writeInt32("player1", actionParam.Get<int>("player1"));
        // u32 player_index        // 球员索引
        writer.writeInt32("player2", actionParam.Get<int>("player2"));
        // u32 player_index        // 球员索引
        writer.writeInt32("player3", actionParam.Get<int>("player3"));
        // u32 player_index        // 球员索引
        writer.writeInt32("player4", actionParam.Get<int>("player4"));
        // u32 player_index        // 球员索引
        writer.writeInt32("player5", actionParam.Get<int>("player5"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // The TribeInst refetch after this block runs even when ret is false. It uses
        // AccountInfo.TribeInstID, not the tribeinstid that was sent.
        if (ret)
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

    private void OnGetTribeInst(TribeInst tribeinst) { }

}
