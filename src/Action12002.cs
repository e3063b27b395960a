/*
 * Sends a team id, a player id and a payfee bool, then decodes a text flag. When the flag is true,
 * the serialized team becomes the result's value and goes to the shared TeamInfo instance.
 * Afterwards it asks for the club again through TribeInfoParser.SubmitGetInst with the account's
 * club id.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Fires a player of a team; caches the team, then the club is re-read.
/// </summary>
public class Action12002 : GameAction
{
    private ActionResult actionResult;

    public Action12002() : base(12002)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("teaminstid", actionParam.Get<int>("teaminstid"));
        writer.writeInt32("playerinstid", actionParam.Get<int>("playerinstid"));
        writer.writeBool("payfee", actionParam.Get<bool>("payfee"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = GameInstID;

        bool ret = bool.Parse(reader.readString());
        actionResult["ret"] = ret;
        // The club is requested again whether the flag is true or false, since that call sits
        // outside this branch.
        if (ret)
        {
            TeamInst inst = ProtoBufUtils.Deserialize<TeamInst>(reader.readBytes());
            actionResult.SetValue(inst);
            TeamInfo.Instance.UpdateInst(inst);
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
