/*
 * Sends a team id and an onlyOnPos bool, then decodes a text flag and, when it is true, a
 * serialized batch of players. The batch is stored as the result's value, and each player in its
 * DataList goes to the shared PlayerInfo instance in list order.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Reads the players of a team; caches each player.
/// </summary>
public class Action12001 : GameAction
{
    private ActionResult actionResult;

    public Action12001() : base(12001)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("teaminstid", actionParam.Get<int>("teaminstid"));
        writer.writeBool("onlyOnPos", actionParam.Get<bool>("onlyOnPos"));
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
            // A null batch or a null list skips the loop; for a list of three players, UpdateInst
            // runs three times.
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
