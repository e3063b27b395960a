/*
 * Requests one page of a ranking by type, page index and page size. The reply is decoded into a
 * RankInst: a page count, a counted list of records (rank, tribe id, name, score), then the
 * player's own rank. GetResponseData wraps that object in an ActionResult tagged with the game
 * instance id and logs how many records arrived.
 */
using PriroNex.Model;
using System;
using UnityEngine;
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Model;


/// <summary>
/// 获取积分排行
/// </summary>
public class Action1004 : GameAction
{
    RankInst rankInfo;
    public Action1004() : base(1004)
    {
    }

    public override ActionResult GetResponseData()
    {
        if (rankInfo != null)
        {
            // The null check on Items only protects the log line; a null list is reported as 0
            // records.
            Debug.Log(string.Format("The action{0} receive ok, record count:{1}", this.ActionId, rankInfo.Items == null ? 0 : rankInfo.Items.Count));
        }
        // If nothing was decoded, rankInfo is still null and the wrapped value is null.
        return new ActionResult(rankInfo){GameInstID = this.GameInstID};
    }

    protected override void DecodePackage(NetReader reader)
    {
        rankInfo = new RankInst();
        rankInfo.PageCount = reader.getInt();

        // The record count comes before the records. A count of 0 skips the loop and leaves Items
        // empty. MyRankID is read right after the last record.
        int count = reader.getInt();
        for (int i = 0; i < count; ++i)
        {
            reader.recordBegin();
            RankData res = new RankData();
            res.RankID = reader.getInt();
            res.TribeID = reader.getInt();
            res.Name = reader.readString();
            res.Score = reader.getInt();
            reader.recordEnd();
            // Items is never created here, so this Add depends on RankInst supplying a non-null
            // list.
            rankInfo.Items.Add(res);
        }
        rankInfo.MyRankID = reader.getInt();
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("RankType", actionParam.Get<int>("RankType"));
        // Keys are sent exactly as written, including the lower-case pageIndex.
        writer.writeInt32("pageIndex", actionParam.Get<int>("pageIndex"));
        writer.writeInt32("PageSize", actionParam.Get<int>("PageSize"));
    }
}
