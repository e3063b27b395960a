/*
 * Sends a club id, a league id and a round number, then decodes a text flag and, when it is true,
 * a serialized batch of matches. The batch is the result's value, and every match in its DataList
 * is passed to the shared MatchInfo instance in order.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads the matches of one round of a league; caches each match.
/// </summary>
public class Action14001 : GameAction
{
    private ActionResult actionResult;

    public Action14001() : base(14001)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("leagueinstid", actionParam.Get<int>("leagueinstid"));
        writer.writeInt32("round", actionParam.Get<int>("round"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            MatchInstData inst = ProtoBufUtils.Deserialize<MatchInstData>(reader.readBytes());
            actionResult.SetValue(inst);
            // Both the batch and its list may be null; either one skips the loop, and an empty
            // list makes no MatchInfo calls.
            if (inst != null && inst.DataList != null)
            {
                for (int i = 0; i < inst.DataList.Count; i++)
                {
                    MatchInfo.Instance.UpdateInst(inst.DataList[i]);
                }
            }
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
