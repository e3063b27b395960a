using System.Collections.Generic;
using PriroNex.Model;

/// <summary>
/// Buys goods for the club; the reply is what it gave, then the club is re-read.
/// </summary>
public class Action11013 : GameAction
{
    private ActionResult actionResult;

    public Action11013() : base(11013)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("goodsid", actionParam.Get<int>("goodsid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // A count of zero or less gives an empty dictionary.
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
