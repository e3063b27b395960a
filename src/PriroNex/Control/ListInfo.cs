/*
 * Handles the transfer list, kept in one cache shared by all players and keyed by the player id as
 * a string. Creating a listing moves a Normal player to Listing and prices it from the player's
 * base listing price. Removing or buying a listing moves the player back to Normal and deletes the
 * listing. A purchase charges the buyer, drops the player from its team's PlayerList and hands it
 * to PlayerInfo.JoinTribe.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Cache.Generic;
using ZyGames.Framework.Game.Cache;
using ZyGames.Framework.Model;
using ZyGames.Framework.Game.Lang;
using PriroNex.Common;
using PriroNex.Model;
using ZyGames.Framework.Common.Log;

namespace PriroNex.Control
{   
    public class ListInfo
    {
        private static object m_lock_inst = new object();
        private static ListInfo m_instance;
		/// <summary>
		/// Shared rather than per-tribe, so GetListingPlayers sees every tribe's listings.
		/// </summary>
		private ShareCacheStruct<ListInst> m_cache;
		
		public ListInfo() : base()
        {
			m_cache = new ShareCacheStruct<ListInst>();
        }
 
		public static ListInfo Instance
        {
            get 
            {
                if (m_instance == null)
                { 
                    lock (m_lock_inst)
                    {
                        if (m_instance == null) 
                        { 
                            m_instance = new ListInfo(); 
                        }
                    }
                }
                return m_instance; 
            }
        }

		public void UpdateInst(ListInst inst)
        {
			m_cache.AddOrUpdate(inst);
        }

		public ListInst GetInst(int instid)
        {
			// ListInst.ID is the player id, so listings are looked up by player id.
			ListInst inst = this.m_cache.FindKey(new Object[] { instid.ToString() });
			return inst;
        }

        public bool DelelInst(int playerinstid)
        {
            bool rs = false;
            ListInst inst = this.GetInst(playerinstid);
            if(inst != null)
            {
                rs = this.m_cache.Delete(inst);
            }
            return rs;
        }

        [SubmitMethod(ProtoID = 20001)]
        public ListInst CreateListInst(int teaminstid, int playerinstid, int plus)
        {
            ListInst rs = null;
            if (CommonManager.Instance.IsServer)
            {
                PlayerInst player = PlayerInfo.Instance.GetInst(teaminstid, playerinstid);
                // The player must be Normal and the switch to Listing must succeed before a
                // listing exists; otherwise null is returned.
                if (player.MyState == PlayerStateEnum.Normal && PlayerInfo.Instance.ChangePlayerState(teaminstid, playerinstid, PlayerStateEnum.Listing))
                {
                    int price = player.GetBaseListingPrice();
                    // plus is a percent markup computed with float division, so plus 5 means 5%,
                    // and the result rounds up. Example: base 95 with plus 10 gives 104.5, stored
                    // as 105. A negative plus lowers the price.
                    price = (int)Math.Ceiling((1f + plus / 100f) * price);
                    rs = new ListInst
                    {
                        ID = playerinstid,
                        TeamInstID = teaminstid,
                        CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                        Price = price
                    };
                    this.m_cache.Add(rs);
                }
            }
            return rs;
        }
        [SubmitMethod(ProtoID = 20002)]
        public bool RemoveListInst(int playerinstid)
        {
            bool rs = false;
            if (CommonManager.Instance.IsServer)
            {
                ListInst listInst = GetInst(playerinstid);
                if (listInst != null)
                {
                    // The player returns to Normal before the listing is deleted; the result is
                    // whether the delete succeeded.
                    PlayerInfo.Instance.ChangePlayerState(listInst.TeamInstID, playerinstid, PlayerStateEnum.Normal);
                    rs = DelelInst(playerinstid);
                }
            }
            return rs;
        }
		
        /// <summary>
        /// 获取挂牌转会球员列表
        /// </summary>
        /// <returns></returns>
        [SubmitMethod(ProtoID = 20003)]
        public PlayerInstData GetListingPlayers(int minstar, int maxstar)
        {
            List<PlayerInst> result = new List<PlayerInst>();
            // Scans every listing with inclusive star limits, skipping listings whose player isn't
            // found under the listed team.
            foreach (ListInst inst in this.m_cache.FindAll(l => true))
            {
                PlayerInst player = PlayerInfo.Instance.GetInst(inst.TeamInstID, inst.ID);
                if (player != null && player.Star >= minstar && player.Star <= maxstar)
                {
                    result.Add(player);
                }
            }
            // TeamInstID is 0 because the result mixes players from many teams.
            PlayerInstData rs = new PlayerInstData() { TeamInstID = 0, DataList = result };
            return rs;
        }

        /// <summary>
        /// 转会
        /// </summary>
        /// <param name="playerinstid"></param>
        /// <returns>转会后的球员</returns>
        [SubmitMethod(ProtoID = 20004, UpdateTribe = true)]
        public PlayerInst TransferPlayerOnListing(int tribeinstid, int teaminstid, int playerinstid)
        {
            // teaminstid must be the player's current team, because the player is looked up under
            // it.
            PlayerInst rs = PlayerInfo.Instance.GetInst(teaminstid, playerinstid);
            if (CommonManager.Instance.IsServer && rs != null )
            {
                ListInst inst = GetInst(playerinstid);
                if (inst != null)
                {
                    // The buyer needs Price plus the player's base sign fee on hand, while
                    // UseMoney below is given Price alone. Example: Price 1000 with a sign fee of
                    // 200 needs 1200.
                    int price = inst.Price + rs.GetBaseSignFee();
                    TribeInst tribeinst = TribeInfo.Instance.GetInst(tribeinstid);
                    if (tribeinst.Money >= price &&
                        PlayerInfo.Instance.ChangePlayerState(teaminstid, playerinstid, PlayerStateEnum.Normal))
                    {
                        TeamInst teaminst = TeamInfo.Instance.GetInst(rs.TeamInstID);
                        if (teaminst != null)
                        {
                            teaminst.PlayerList.Remove(rs.ID);
                            teaminst.TriggerNotify();
                        }
                        // Order of steps: the player leaves the old team's list, the buyer is
                        // charged, JoinTribe moves the player, and the listing is deleted.
                        TribeInfo.Instance.UseMoney(tribeinstid, inst.Price, MoneyEventEnum.Bussiness, false);
                        rs = PlayerInfo.Instance.JoinTribe(tribeinstid, rs, true, inst.Price);
                        DelelInst(playerinstid);
                    }
                }
            }
            // On failure the player comes back as found, or null if it wasn't found.
            return rs;
        }
    }
}
