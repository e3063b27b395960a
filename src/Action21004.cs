/*
 * Sends action 21004 for a tribe and a work instance and reads a count-prefixed run of integer
 * key/value pairs. The pairs go into a Dictionary<int,int> stored under "ret", and the account's
 * TribeInst is then fetched again.
 */
using PriroNex.Control;
using System.Collections.Generic;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action21004 : GameAction
{
    private ActionResult actionResult;

    public Action21004() : base(21004)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // u32 tribe_inst_id       // 帮派实例id
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        // u32 work_inst_id        // 工作实例id
        writer.writeInt32("workinstid", actionParam.Get<int>("workinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // The count is read first, then key and value alternate. Zero or a negative count gives an
        // empty map, and a repeated key keeps the last value: count 2 with (3,1),(3,4) gives
        // {3:4}.
        int size = reader.getInt();
        Dictionary<int, int> inst = new Dictionary<int, int>();
        for (int i = 0; i < size; i++)
        {
            int key = reader.getInt();
            int value = reader.getInt();
            inst[key] = value;
            }
            actionResult["ret"] = inst;
        //! 重新调用获取TribeInst数据
        TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    private void OnGetTribeInst(TribeInst tribeinst) { }

}
