/*
 * Sends a club id and a league id, then decodes a text flag. When the flag is true, a serialized
 * league becomes the result's value and goes to the shared LeagueInfo instance. After that,
 * whether the flag is true or false, it requests the club again through TribeInfoParser using the
 * account's club id.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Finishes a league and starts the next; caches the new league, then the club is re-read.
/// </summary>
public class Action13004 : GameAction
{
    private ActionResult actionResult;

    public Action13004() : base(13004)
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

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            LeagueInst inst = ProtoBufUtils.Deserialize<LeagueInst>(reader.readBytes());
            actionResult.SetValue(inst);
            // LeagueInfo is updated before the club request below is made.
            LeagueInfo.Instance.UpdateInst(inst);
        }
        //! 重新调用获取TribeInst数据
        TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    private void OnGetTribeInst(TribeInst tribeinst) { }
}
