/*
 * Asks for a league's standings by club and league id; on a successful reply the decoded standings
 * become the result, and each row goes to the standings cache one by one.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads the standings of a league; caches each row.
/// </summary>
public class Action15001 : GameAction
{
    private ActionResult actionResult;

    public Action15001() : base(15001)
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

        // The reply begins with a flag string that bool.Parse reads, e.g. "True". Any other text
        // throws here, leaving a result without "ret".
        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            LeagueRankInstData inst = ProtoBufUtils.Deserialize<LeagueRankInstData>(reader.readBytes());
            actionResult.SetValue(inst);
            // A null row list sends nothing to the cache, but the whole decoded object is still
            // the result.
            if (inst != null && inst.DataList != null)
            {
                for (int i = 0; i < inst.DataList.Count; i++)
                {
                    LeagueRankInfo.Instance.UpdateInst(inst.DataList[i]);
                }
            }
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
