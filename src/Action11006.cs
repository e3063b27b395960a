/*
 * Sends a club id, a player id and a position, then decodes a text flag and, only when it is true,
 * a serialized batch of players, each of which goes to the shared PlayerInfo instance. The result
 * built in DecodePackage is what GetResponseData returns.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Moves a player of the club to a position; caches the players whose positions changed.
/// </summary>
public class Action11006 : GameAction
{
    private ActionResult actionResult;

    public Action11006() : base(11006)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("tribeinstid", actionParam.Get<int>("tribeinstid"));
        writer.writeInt32("playerinstid", actionParam.Get<int>("playerinstid"));
        writer.writeInt32("pos", actionParam.Get<int>("pos"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret)
        {
            PlayerInstData inst = ProtoBufUtils.Deserialize<PlayerInstData>(reader.readBytes());
            actionResult.SetValue(inst);
            // A missing batch or a missing list skips caching, but the result still holds the flag
            // and the null batch.
            if (inst != null && inst.DataList != null)
            {
                for (int i = 0; i < inst.DataList.Count; i++)
                {
                    PlayerInfo.Instance.UpdateInst(inst.DataList[i]);
                }
            }
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
