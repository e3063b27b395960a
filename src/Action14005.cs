/*
 * Sends a league id and a match id, then decodes a text flag and, when it is true, a serialized
 * batch of progress steps. The batch becomes the result's value, and each step in its DataList is
 * passed to the shared MatchProgInfo instance in list order.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads the progress steps of a match; caches each step.
/// </summary>
public class Action14005 : GameAction
{
    private ActionResult actionResult;

    public Action14005() : base(14005)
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
        if (ret)
        {
            MatchProgInstData inst = ProtoBufUtils.Deserialize<MatchProgInstData>(reader.readBytes());
            actionResult.SetValue(inst);
            // A null batch or list skips caching; with five steps, UpdateInst is called five
            // times, first to last.
            if (inst != null && inst.DataList != null)
            {
                for (int i = 0; i < inst.DataList.Count; i++)
                {
                    MatchProgInfo.Instance.UpdateInst(inst.DataList[i]);
                }
            }
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
