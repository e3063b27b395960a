using System.Collections.Generic;
using PriroNex.Model;

/// <summary>
/// Takes the club's league reward; the reply is what it gave, then the club is re-read.
/// </summary>
public class Action13003 : GameAction
{
    private ActionResult actionResult;

    public Action13003() : base(13003)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("leagueinstid", actionParam.Get<int>("leagueinstid"));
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
