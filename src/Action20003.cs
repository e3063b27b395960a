/*
 * Sends action 20003 with a minstar and a maxstar value. On a true ret it deserializes a
 * PlayerInstData batch, returns it as the result value, and feeds each entry of its DataList to
 * PlayerInfo one at a time.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

public class Action20003 : GameAction
{
    private ActionResult actionResult;

    public Action20003()
        : base(20003)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("minstar", actionParam.Get<int>("minstar"));
        writer.writeInt32("maxstar", actionParam.Get<int>("maxstar"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        if (ret == true)
        {
            PlayerInstData inst = ProtoBufUtils.Deserialize<PlayerInstData>(reader.readBytes());
            actionResult.SetValue(inst);
            // A null payload or a null DataList is still set as the result value, but it updates
            // nothing. Entries are applied in list order, from index 0 up to Count - 1.
            if (inst != null && inst.DataList != null)
            {
                for (int i = 0; i < inst.DataList.Count; i++)
                {
                    PriroNex.Control.PlayerInfo.Instance.UpdateInst(inst.DataList[i]);
                }
            }
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }

    private void OnGetTribeInst(TribeInst tribeinst) { }

}
