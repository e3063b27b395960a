/*
 * Sends a club id and a league id, then decodes a text flag. Only when the flag is true is one
 * serialized match read; it is set as the result's value and passed to the shared MatchInfo
 * instance.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads the club's current match in a league; caches the match.
/// </summary>
public class Action13002 : GameAction
{
    private ActionResult actionResult;

    public Action13002() : base(13002)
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

        // When the flag is false, no bytes are read and the result carries only "ret", with no
        // value set.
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
