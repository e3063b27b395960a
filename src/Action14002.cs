/*
 * Sends a league id, a match id, a team id and a skip_prog bool, then decodes a text flag. When
 * the flag is true, one serialized match becomes the result's value and is passed to the shared
 * MatchInfo instance.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Starts a match; caches the match.
/// </summary>
public class Action14002 : GameAction
{
    private ActionResult actionResult;

    public Action14002() : base(14002)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("leagueinstid", actionParam.Get<int>("leagueinstid"));
        writer.writeInt32("matchinstid", actionParam.Get<int>("matchinstid"));
        writer.writeInt32("teaminstid", actionParam.Get<int>("teaminstid"));
        // skip_prog is written as a bool after the three int ids and is taken from the caller's
        // parameters unchanged.
        writer.writeBool("skip_prog", actionParam.Get<bool>("skip_prog"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            MatchInst inst = ProtoBufUtils.Deserialize<MatchInst>(reader.readBytes());
            actionResult.SetValue(inst);
            MatchInfo.Instance.UpdateInst(inst);
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
