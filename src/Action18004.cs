/*
 * Sends action 18004 for a tribe and a business instance and reads back a count-prefixed run of
 * integer pairs. The pairs go under "ret" as a Dictionary<int,int>, not a bool, and the account's
 * TribeInst is then fetched again.
 */
using PriroNex.Control;
using System.Collections.Generic;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action18004 : GameAction
{
    private ActionResult actionResult;

    public Action18004()
        : base(18004)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("bussinessinstid", actionParam.Get<int>("bussinessinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // The count comes first, then key and value alternate. A count of zero or less leaves the
        // map empty, and a repeated key keeps its last value: size 2 with pairs (5,10),(5,12)
        // gives {5:12}.
        int size = reader.getInt();
            Dictionary<int,int> inst = new Dictionary<int, int>();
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
