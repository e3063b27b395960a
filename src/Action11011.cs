using System.Collections.Generic;
using PriroNex.Model;

/// <summary>
/// Finishes a story of the club; the reply is what it gave, then the club is re-read.
/// </summary>
public class Action11011 : GameAction
{
    private ActionResult actionResult;

    public Action11011() : base(11011)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("storyid", actionParam.Get<int>("storyid"));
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
