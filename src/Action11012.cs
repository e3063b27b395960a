/// <summary>
/// Reads the club's current story id.
/// </summary>
public class Action11012 : GameAction
{
    private ActionResult actionResult;

    public Action11012() : base(11012)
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

        // The reply is a single int with no flag in front; it is stored under "ret" as the story
        // id, and no cache is updated.
        actionResult["ret"] = reader.getInt();
    }

    /// <summary>
    /// Returns null until DecodePackage has run once.
    /// </summary>
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
