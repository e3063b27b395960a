/// <summary>
/// Finishes a scout; the reply says whether it was finished.
/// </summary>
public class Action17005 : GameAction
{
    private ActionResult actionResult;

    public Action17005() : base(17005)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("scoutinstid", actionParam.Get<int>("scoutinstid"));
    }

    /// <summary>
    /// The reply is only the flag: no scout is decoded or cached here, so the scout cache keeps
    /// whatever copy it already held.
    /// </summary>
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        // bool.Parse accepts only true or false text, in any letter case, and throws on anything
        // else.
        actionResult["ret"] = bool.Parse(reader.readString());
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
