/*
 * Keeps one rank row per team per league, holding points and a rank, in a per-league cache keyed
 * by the league id string and team id. Rows are created at rank 1 with 0 points when a league is
 * built, and AddMatchPoint adds points and re-ranks every member. The other methods collect rows
 * in member order or sorted by rank. Lookups walk league.Members, so a team missing from that list
 * is never returned even if it has a row.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Cache.Generic;
using ZyGames.Framework.Game.Cache;
using ZyGames.Framework.Model;
using ZyGames.Framework.Game.Lang;
using PriroNex.Common;
using PriroNex.Model;

namespace PriroNex.Control
{
    /// <summary>
    /// 联赛排名相关操作控制器
    /// </summary>
    public class LeagueRankInfo
    {
        private static object m_lock_inst = new object();
        private static LeagueRankInfo m_instance;
        /// <summary>
        /// Per-league cache of rank rows.
        /// </summary>
        private PersonalCacheStruct<LeagueRankInst> m_cache;

        public LeagueRankInfo()
            : base()
        {
            m_cache = new PersonalCacheStruct<LeagueRankInst>();
        }

        public static LeagueRankInfo Instance
        {
            get 
            {
                // Double-checked locking around the lazily built singleton.
                if (m_instance == null)
                { 
                    lock (m_lock_inst)
                    {
                        if (m_instance == null) 
                        { 
                            m_instance = new LeagueRankInfo(); 
                        }
                    }
                }
                return m_instance; 
            }
        }

        /// <summary>
        /// 更新联赛排名
        /// </summary>
        /// <param name="inst"></param>
        public void UpdateInst(LeagueRankInst inst)
        {
            m_cache.AddOrUpdate(inst);
        }

        /// <summary>
        /// 获取联赛排名
        /// </summary>
        /// <param name="leagueinstid"></param>
        /// <param name="teaminstid"></param>
        /// <returns></returns>
        public LeagueRankInst GetInst(int leagueinstid, int teaminstid)
        {
            // The key is the league id string, then the team id, then the league id.
            LeagueRankInst inst = this.m_cache.FindKey(new Object[] { leagueinstid.ToString(), teaminstid, leagueinstid });
            return inst;
        }

        /// <summary>
        /// 删除联赛排名
        /// </summary>
        /// <param name="leagueinstid"></param>
        /// <param name="teaminstid"></param>
        /// <returns></returns>
        public bool DelelInst(int leagueinstid, int teaminstid)
        {
            bool rs = false;
            LeagueRankInst inst = this.GetInst(leagueinstid, teaminstid);
            if (inst != null)
            {
                rs = this.m_cache.Delete(inst);
            }
            return rs;
        }

        public List<LeagueRankInst> GetRankListByLeague(LeagueInst league)
        {
            List<LeagueRankInst> list = new List<LeagueRankInst>(); 
            // Rows come out in Members order; members with no row are skipped.
            for(int i = 0; i < league.Members.Count; i++)
            {
                LeagueRankInst rrank = LeagueRankInfo.Instance.GetInst(league.ID, league.Members[i]);
                if (rrank != null)
                {
                    list.Add(rrank);
                }
            }
            return list;
        }

        public LeagueRankInst CreateLeagueRankInst(int leagueinstid, int teaminstid, int rank, int point)
        {
            LeagueRankInst rs = null;
            // Off the server no row is created and null is returned.
            if (CommonManager.Instance.IsServer)
            {
                rs = new LeagueRankInst { TeamInstID = teaminstid, LeagueInstID = leagueinstid, Rank = rank, Point = point };
                this.m_cache.Add(rs);
            }
            return rs;
        }

        /// <param name="tribeinstid">自己的俱乐部ID</param>
        /// <param name="leagueinstid">联赛ID</param>
        /// <returns>所有队伍的排名</returns>
        [SubmitMethod(ProtoID = 15001)]
        public LeagueRankInstData GetLeagueRankList(int tribeinstid,int leagueinstid)
        {
            LeagueInst league = LeagueInfo.Instance.GetInst(tribeinstid, leagueinstid);
            List<LeagueRankInst> list = new List<LeagueRankInst>();
            for (int i = 0; i < league.Members.Count; i++)
            {
                LeagueRankInst rank = Instance.GetInst(league.ID, league.Members[i]);
                if (rank != null)
                {
                    list.Add(rank);
                }
            }
            // Sorted by Rank ascending, best first.
            list.Sort((t1, t2) =>
            {
                return t1.Rank.CompareTo(t2.Rank);
            });
            LeagueRankInstData rs = new LeagueRankInstData()
            {
                LeagueInstID = leagueinstid,
                DataList = list
            };
            return rs;
        }

        public LeagueRankInst AddMatchPoint(LeagueInst league, int teaminstid, int point)
        {
            LeagueRankInst rs = null;
            // Zero or negative points change nothing and return null.
            if (point > 0)
            {
                LeagueRankInst inst = this.GetInst(league.ID, teaminstid);
                if (inst != null)
                {
                    inst.Point += point;
                    List<LeagueRankInst> list = new List<LeagueRankInst>();
                    for (int i = 0; i < league.Members.Count; i++)
                    {
                        LeagueRankInst rrank = Instance.GetInst(league.ID, league.Members[i]);
                        if (rrank != null)
                        {
                            list.Add(rrank);
                        }
                    }
                    // Sorts by points, highest first, before ranks are reassigned.
                    list.Sort((t1, t2) =>
                    {
                        return t2.Point.CompareTo(t1.Point);
                    });

                    // Competition ranking: teams on equal points share a rank, and the next lower
                    // score skips past the tie. Example: points 9, 6, 6, 3 give ranks 1, 2, 2, 4.
                    int lastrank = 1;
                    int lastpoint = -1;
                    List<LeagueRankInst> samerank = new List<LeagueRankInst>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        LeagueRankInst rrank = list[i];
                        // When the points drop, the tie group closes and the rank advances by the
                        // number of teams that shared the previous score.
                        if (lastpoint > -1 && rrank.Point < lastpoint && samerank.Count > 0)
                        {
                            lastrank += samerank.Count;
                            samerank.Clear();
                        }
                        // A row is written and notified only when its rank changes. The scoring
                        // team is the exception and is always notified, since its points just
                        // changed.
                        if (rrank.Rank != lastrank || inst.TeamInstID == rrank.TeamInstID)
                        {
                            rrank.Rank = lastrank;
                            rrank.TriggerNotify();
                        }
                        samerank.Add(rrank);
                        lastpoint = rrank.Point;
                    }
                    rs = inst;
                }
            }
            return rs;
        }
        public LeagueRankInst GetLeagueRankInstByTeam(LeagueInst league, int teaminstid)
        {
            // Linear search over the league's rows; returns null when the team has no row or isn't
            // a member.
            LeagueRankInst rrank = null;
            List<LeagueRankInst> list = LeagueRankInfo.Instance.GetRankListByLeague(league);
            for (int i = 0; i < list.Count; i++)
            {
                LeagueRankInst rank = list[i];
                if (rank.TeamInstID == teaminstid)
                {
                    rrank = rank;
                    break;
                }
            }
            return rrank;
        }
    }
}
