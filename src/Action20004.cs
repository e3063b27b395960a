/*
 * Sends action 20004 with tribe, formation and player instance ids. It stores any returned
 * PlayerInst in the result and in PlayerInfo, then fetches the account's TribeInst again whatever
 * ret was.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action20004 : GameAction
{
    private ActionResult actionResult;

    public Action20004() : base(20004)
	{
	}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // u32 tribe_inst_id       // 帮派实例id
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        // u32 team_inst_id        // 阵型实例id
        writer.writeInt32("teaminstid", actionParam.Get<int>("teaminstid"));
        // u32 player_inst_id      // 球员实例id
        writer.writeInt32("playerinstid", actionParam.Get<int>("playerinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // A false ret leaves the result holding only ret and GameInstID. GetResponseData still
        // returns that object, not null.
        if (ret == true)
        {
            PlayerInst inst = ProtoBufUtils.Deserialize<PlayerInst>(reader.readBytes());
            actionResult.SetValue(inst);
            PriroNex.Control.PlayerInfo.Instance.UpdateInst(inst);
        }

        //! 重新调用获取TribeInst数据
        TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    /// <summary>
    /// This is the callback given to SubmitGetInst. Its empty body means this action takes nothing
    /// from the refreshed TribeInst.
    /// </summary>
    private void OnGetTribeInst(TribeInst tribeinst) { }

}
