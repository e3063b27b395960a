/*
 * Sends a league id, a match id, a team id and a talk id, then decodes a text flag and, when it is
 * true, a serialized batch of progress steps. The batch becomes the result's value, and each step
 * goes to the shared MatchProgInfo instance in list order. Afterwards, whether the flag is true or
 * false, the club is requested again through TribeInfoParser with the account's club id.
 */
using PriroNex.Control;
using ZyGames.Framework.Common.Serialization;
using PriroNex.Model;

/// <summary>
/// Ends the half-time talk of a match; caches each progress step, then the club is re-read.
/// </summary>
public class Action14009 : GameAction
{
    private ActionResult actionResult;

    public Action14009() : base(14009)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("leagueinstid", actionParam.Get<int>("leagueinstid"));
        writer.writeInt32("matchinstid", actionParam.Get<int>("matchinstid"));
        writer.writeInt32("teaminstid", actionParam.Get<int>("teaminstid"));
        writer.writeInt32("talkid", actionParam.Get<int>("talkid"));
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
            // A null batch or list skips the loop but not the club request after this block.
            if (inst != null && inst.DataList != null)
            {
                for (int i = 0; i < inst.DataList.Count; i++)
                {
                    MatchProgInfo.Instance.UpdateInst(inst.DataList[i]);
                }
            }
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
