using System.Collections.Generic;

/// <summary>
/// Spins the table for the club; the reply is the list of table item ids won.
/// </summary>
public class Action11014 : GameAction
{
    private ActionResult actionResult;

    public Action11014() : base(11014)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeBool("isfree", actionParam.Get<bool>("isfree"));
        writer.writeInt32("count", actionParam.Get<int>("count"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // The list comes as a count, then that many ints.
        int size = reader.getInt();
        List<int> inst = new List<int>();
        for (int i = 0; i < size; i++)
        {
            inst.Add(reader.getInt());
        }
        actionResult["ret"] = inst;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
