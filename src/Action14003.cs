/*
 * Sends a league id and a match id, then decodes a text flag. When the flag is true, the
 * serialized match becomes the result's value and goes to the shared MatchInfo instance. Then,
 * whether the flag is true or false, it asks TribeInfoParser for the account's club again.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Ends a match; caches the match, then the club is re-read.
/// </summary>
public class Action14003 : GameAction
{
    private ActionResult actionResult;

    public Action14003() : base(14003)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("leagueinstid", actionParam.Get<int>("leagueinstid"));
        writer.writeInt32("matchinstid", actionParam.Get<int>("matchinstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // A false flag skips reading the match bytes, yet the club request after this block still
        // runs.
        if (ret)
        {
            MatchInst inst = ProtoBufUtils.Deserialize<MatchInst>(reader.readBytes());
            actionResult.SetValue(inst);
            MatchInfo.Instance.UpdateInst(inst);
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
