/*
 * Signs a player found by a scout, sending the club, scout and player ids. A successful reply
 * gives the signed player, which becomes the result and goes to the player cache; afterwards,
 * whatever the flag, the player's club is requested again.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Signs a scouted player; caches the player, then the club is re-read.
/// </summary>
public class Action17004 : GameAction
{
    private ActionResult actionResult;

    public Action17004() : base(17004)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("scoutinstid", actionParam.Get<int>("scoutinstid"));
        writer.writeInt32("playerinstid", actionParam.Get<int>("playerinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // A false flag skips the player but not the club re-read, which always asks for
        // AccountInfo.TribeInstID.
        if (ret)
        {
            PlayerInst inst = ProtoBufUtils.Deserialize<PlayerInst>(reader.readBytes());
            actionResult.SetValue(inst);
            PlayerInfo.Instance.UpdateInst(inst);
        }
        //! 重新调用获取TribeInst数据
        TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    /// <summary>
    /// The callback ignores the club it gets.
    /// </summary>
    private void OnGetTribeInst(TribeInst tribeinst) { }
}
