/*
 * Sends a team instance id to withdraw an application. The reply's status is read as an integer
 * into "ret", not as the textual boolean its neighbours parse.
 */
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;
using ZyGames.Framework.Common;
using ZyGames.Framework.Common.Serialization;

/// <summary>
/// 撤销加入
/// </summary>
public class Action11003 : GameAction
{
    private ActionResult actionResult;
    public Action11003()
        : base(11003)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("teaminstid", actionParam.Get<int>("teaminstid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = this.GameInstID;

        // The raw int is stored unchanged; none of its values are interpreted here.
        int ret = reader.getInt();
        actionResult["ret"] = ret;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
