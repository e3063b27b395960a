/*
 * Sends out a scout for a club by prototype id. A successful reply gives the new scout, which
 * becomes the result and goes to the scout cache; either way, the player's own club is then
 * requested again.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Sends out a scout; caches the scout, then the club is re-read.
/// </summary>
public class Action17001 : GameAction
{
    private ActionResult actionResult;

    public Action17001() : base(17001)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("protoid", actionParam.Get<int>("protoid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // The club re-read below runs even when this flag is false, and it asks for
        // AccountInfo.TribeInstID, not the tribeinstid sent.
        if (ret)
        {
            ScoutInst inst = ProtoBufUtils.Deserialize<ScoutInst>(reader.readBytes());
            actionResult.SetValue(inst);
            ScoutInfo.Instance.UpdateInst(inst);
        }
        //! 重新调用获取TribeInst数据
        TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    /// <summary>
    /// The callback does nothing with the club it receives.
    /// </summary>
    private void OnGetTribeInst(TribeInst tribeinst) { }
}
