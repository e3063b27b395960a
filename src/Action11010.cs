/// <summary>
/// Asks whether a story starts for the club; the reply is the story id.
/// </summary>
public class Action11010 : GameAction
{
    private ActionResult actionResult;

    public Action11010() : base(11010)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        actionResult["ret"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
