/*
 * Sends a tribe instance id. The reply starts with a boolean sent as text. When it is true, a
 * protobuf TribeInst follows; it is stored as the result value and pushed into the shared
 * TribeInfo singleton.
 */
using System;
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;
using ZyGames.Framework.Common;
using ZyGames.Framework.Common.Serialization;


/// <summary>
/// 请求兑换俱乐部
/// </summary>
public class Action11001 : GameAction
{
    private ActionResult actionResult;
    public Action11001()
        : base( 11001)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("instid", actionParam.Get<int>("instid"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult.GameInstID = this.GameInstID;

        // Boolean.Parse accepts only "True"/"False" (case-insensitive) and throws FormatException
        // on any other text.
        bool ret = Boolean.Parse(reader.readString());
        actionResult["ret"] = ret;

        // When the flag is false no bytes are read, and the result holds only "ret".
        if (ret == true)
        {
            var tribeinfo =  ProtoBufUtils.Deserialize<PriroNex.Model.TribeInst>(reader.readBytes());
            actionResult.SetValue(tribeinfo);
            // Shared tribe state changes during decoding, before any caller reads GetResponseData.
            PriroNex.Control.TribeInfo.Instance.UpdateInst(tribeinfo);
        }

    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
