/*
 * Runs a tribe's league season. It covers building an eight-member league with rank rows and a
 * double round-robin schedule, finding the tribe's current match, paying the end-of-season reward
 * and moving into the next league with promotion or demotion. Leagues sit in a per-tribe cache
 * keyed by the tribe id string and league id; LeagueRankInfo keeps the rank rows and MatchInfo
 * keeps the matches. A league moves through its State field: Start on creation, and WaitFinish
 * while a background thread plays out the round's remaining matches. It becomes Finished once the
 * reward is taken, and FinishAndStartNextLeague accepts only Finished leagues.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ZyGames.Framework.Cache.Generic;
using ZyGames.Framework.Game.Cache;
using ZyGames.Framework.Model;
using ZyGames.Framework.Game.Lang;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;
using ZyGames.Framework.Common.Log;

namespace PriroNex.Control
{
    /// <summary>
    /// 联赛相关操作控制器
    /// </summary>
    public class LeagueInfo
    {
        /// <summary>
        /// Guards only the first creation of the singleton.
        /// </summary>
        private static object m_lock_inst = new object();
        private static LeagueInfo m_instance;
        /// <summary>
        /// Per-tribe cache of leagues; GetInst, DelelInst and CreateLeagueInst all work on it.
        /// </summary>
        private PersonalCacheStruct<LeagueInst> m_cache;

        public LeagueInfo()
            : base()
        {
            m_cache = new PersonalCacheStruct<LeagueInst>();
        }

        public static LeagueInfo Instance
        {
            get 
            {
                // Double-checked locking, so only one instance is built even if several threads
                // read Instance at once.
                if (m_instance == null)
                { 
                    lock (m_lock_inst)
                    {
                        if (m_instance == null) 
                        { 
                            m_instance = new LeagueInfo(); 
                        }
                    }
                }
                return m_instance; 
            }
        }

        /// <summary>
        /// 更新联赛
        /// </summary>
        /// <param name="inst"></param>
        public void UpdateInst(LeagueInst inst)
        {
            m_cache.AddOrUpdate(inst);
        }

        /// <summary>
        /// 获取联赛
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <param name="instid"></param>
        /// <returns></returns>
        public LeagueInst GetInst(int tribeinstid, int instid)
        {
            // The key order is tribe id string, league id, tribe id.
            LeagueInst inst = this.m_cache.FindKey(new Object[] { tribeinstid.ToString(), instid, tribeinstid });
            return inst;
        }

        /// <summary>
        /// 删除联赛
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <param name="instid"></param>
        /// <returns></returns>
        public bool DelelInst(int tribeinstid, int instid)
        {
            bool rs = false;
            LeagueInst inst = this.GetInst(tribeinstid, instid);
            if(inst != null)
            {
                // False when there is no such league; otherwise the cache's result.
                rs = this.m_cache.Delete(inst);
            }
            return rs;
        }

        /// <summary>
        /// 发起创建联赛请求
        /// </summary>
        /// <param name="tribeinstid">发起创建联赛请求的俱乐部ID</param>
        /// <param name="grade">联赛等级</param>
        /// <returns></returns>
        public LeagueInst CreateLeagueInst(int tribeinstid, int grade)
        {
            LeagueInst rs = null;
            // Returns null with nothing created when off the server, for an unknown tribe, or for
            // a grade with no LeagueData.
            if (CommonManager.Instance.IsServer)
            {
                TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
                if (tribe != null)
                {
                    LeagueData leaguedata = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(grade);
                    if (leaguedata != null)
                    {
                        // Number of opponents. With the creating tribe's team the league has eight
                        // members, which the pairing below and the Rounds count rely on.
                        int teamcount = 7;
                        // 创建联赛实体
                        rs = new LeagueInst
                        {
                            ID = (int)this.m_cache.GetNextNo(),
                            TribeInstID = tribeinstid,
                            CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                            Grade = grade,
                            Name = leaguedata.Name,
                            CurRound = 0,
                            StartDay = (tribe.Day == 6 ? tribe.TotalDay + 1 : tribe.TotalDay), //当前周日开始，下周日结束，需跳过当前周赛
                            Type = (int)LeagueModeEnum.Mode1,
                            State = (int)LeagueStateEnum.Start,
                            Matches = new CacheList<int>()
                        };
                        // The league is cached before members are added, so its ID is fixed when
                        // tribe.LeagueInstID and the rank rows refer to it. StartDay moves one day
                        // later when tribe.Day is 6.
                        this.m_cache.Add(rs);
                        #region 将发起创建联赛的俱乐部添加到联赛队员列表
                        // Links the tribe to the new league and gives the creating team a rank row
                        // at rank 1 with 0 points, as every other member gets.
                        tribe.LeagueInstID = rs.ID;
                        tribe.TriggerNotify();
                        rs.Members = new CacheList<int>();
                        rs.Members.Add(tribe.TeamInstID);
                        LeagueRankInfo.Instance.CreateLeagueRankInst(rs.ID, tribe.TeamInstID, 1, 0);
                        #endregion

                        #region 创建联赛俱乐部队伍
                        // Seed for the fallback picks. Adding rs.ID gives two leagues created in
                        // the same millisecond different seeds.
                        int rand = CommonManager.Instance.CurDateTime.Millisecond + rs.ID;
                        //从Team表查找同级别的Team列表
                        List<int> teamlist = TeamInfo.Instance.GetRandomTeamsByGrade(grade, grade, teamcount);
                        // Stored teams are used only when exactly teamcount of them come back; any
                        // shortfall switches to generated AI teams.
                        if(teamlist != null && teamlist.Count == teamcount)
                        {
                            for (int i = 0; i < teamcount; i++)
                            {
                                int teamid = teamlist[i];
                                rs.Members.Add(teamid);
                                LeagueRankInfo.Instance.CreateLeagueRankInst(rs.ID, teamid, 1, 0);
                            }
                        }
                        else
                        {
                            //没有同级别的AI队伍，临时生成一些AI队伍
                            List<TeamData> AITeamList = new List<TeamData>(LocalDataManager.Instance.DataBank.TeamDB.GetDataListByKey("League", grade));
                            for (int i = 0; i < teamcount; i++)
                            {
                                // A fresh Random is seeded for each pick from rand plus the loop
                                // index. The chosen row is removed so the seven AI teams are
                                // distinct, which means the grade's "League" rows must hold at
                                // least teamcount entries.
                                int rand2 = new Random(rand + i + 1235).Next(0, AITeamList.Count);
                                TeamData data = AITeamList[rand2];
                                AITeamList.RemoveAt(rand2);
                                // Builds a team from the picked row; its ID becomes a member and
                                // gets its own rank row.
                                TeamInst aiteam = TeamInfo.Instance.CreateTeamInst(0, data.ID, grade, false, string.Empty);
                                rs.Members.Add(aiteam.ID);
                                LeagueRankInfo.Instance.CreateLeagueRankInst(rs.ID, aiteam.ID, 1, 0);
                            }
                        }
                        #endregion

                        #region 生成联赛比赛队伍配对
                        // Builds the first round as mirrored index pairs. With eight members the
                        // list is [0,7,1,6,2,5,3,4], pairing 0–7, 1–6, 2–5 and 3–4.
                        List<int> listTeamIdxs = new List<int>();
                        int mcount = rs.Members.Count;
                        int idx = mcount / 2;
                        for (int i = 0; i < idx; i++)
                        {
                            listTeamIdxs.Add(i);
                            listTeamIdxs.Add(mcount - i - 1);
                        }
                        for (int j = 0; j < teamcount; j++)
                        {
                            // For each later round, index 0 stays put and every other entry steps
                            // down by one, wrapping to mcount-1 when it would reach index 0. Round
                            // 1 turns [0,7,1,6,2,5,3,4] into [0,6,7,5,1,4,2,3], pairing 0–6, 7–5,
                            // 1–4 and 2–3. Over rounds 0–6, every pair of the eight members meets
                            // exactly once.
                            if (j != 0)
                            {
                                for (int k = 1; k < listTeamIdxs.Count; k++)
                                {
                                    int tempIdx = listTeamIdxs[k] - 1;
                                    if (tempIdx == listTeamIdxs[0])
                                    {
                                        tempIdx = mcount - 1;
                                    }
                                    listTeamIdxs[k] = tempIdx;
                                }
                            }

                            for (int i = 0; i < listTeamIdxs.Count; i += 2)
                            {
                                // Each pairing yields two matches, one in round j and one in round
                                // j + teamcount with the two teams in reverse order, so rounds 0–6
                                // and 7–13 form the two legs.
                                MatchInst temp = MatchInfo.Instance.CreateMatchInst(rs, j, rs.Members[listTeamIdxs[i]], rs.Members[listTeamIdxs[i + 1]]);
                                rs.Matches.Add(temp.ID);
                                MatchInst temp2 = MatchInfo.Instance.CreateMatchInst(rs, j + teamcount, rs.Members[listTeamIdxs[i + 1]], rs.Members[listTeamIdxs[i]]);
                                rs.Matches.Add(temp2.ID);
                            }
                        }
                        // With seven opponents this gives 14 rounds, numbered 0 to 13.
                        rs.Rounds = teamcount * 2; //每周两场，总共 teamcount * 2 场
                        rs.TriggerNotify();
                        #endregion
                    }
                }
            }
            return rs;
        }

        /// <summary>
        /// 获取当前联赛的下一场比赛
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <param name="leagueinstid"></param>
        /// <returns></returns>
        [SubmitMethod(ProtoID = 13002)]
        public MatchInst GetCurMatchInst(int tribeinstid, int leagueinstid)
        {
            TribeInst tribeinst = TribeInfo.Instance.GetInst(tribeinstid);
            LeagueInst linst = Instance.GetInst(tribeinstid, leagueinstid);
            MatchInst rs = null;
            if (linst != null && tribeinst != null)
            {
                // Matches are fetched for the league's current round only. The loop returns the
                // first match that lists the tribe's team, or null if none does.
                MatchInstData data = MatchInfo.Instance.GetMatchListByLeague(linst.TribeInstID, linst.ID, linst.CurRound);
                if (data != null)
                {
                    for (int i = 0; i < data.DataList.Count; i++)
                    {
                        MatchInst m = data.DataList[i];
                        if (m.TeamList.Contains(tribeinst.TeamInstID))
                        {
                            rs = m;
                            break;
                        }
                    }
                }
            }
            return rs;
        }

        [SubmitMethod(ProtoID = 13003, UpdateTribe = true)]
        public Dictionary<int, int> GetLeagueReward(int tribeinstid, int leagueinstid)
        {
            Dictionary<int, int> itemdic = new Dictionary<int, int>();

            LeagueInst league = this.GetInst(tribeinstid, leagueinstid);
            // Runs only after the last round (CurRound = Rounds - 1, so 13 for a 14-round league)
            // and in the AfterRound state. Any other call returns an empty dictionary and changes
            // nothing.
            if (league != null && league.CurRound == league.Rounds - 1 && league.MyState == LeagueStateEnum.AfterRound)
            {
                LeagueData leaguedata = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(league.Grade);
                if (leaguedata != null)
                {
                    TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
                    List<LeagueRankInst> ranklist = LeagueRankInfo.Instance.GetRankListByLeague(league);
                    for (int i = 0; i < ranklist.Count; i++)
                    {
                        LeagueRankInst rank = ranklist[i];
                        if (rank.TeamInstID == tribe.TeamInstID)
                        {
                            // Rank indexes TopMoneyList from 1: with TopMoneyList [1000, 500,
                            // 200], rank 2 pays 500 and rank 4 pays nothing.
                            if (rank.Rank <= leaguedata.TopMoneyList.Count)
                            {
                                int moneyinc = leaguedata.TopMoneyList[rank.Rank - 1];
                                itemdic[(int)ItemTypeEnum.Money] = moneyinc;
                                TribeInfo.Instance.AddMoney(tribeinstid, moneyinc, MoneyEventEnum.LeagueReward, true);
                            }
                            break;
                        }
                    }
                }
                // The league is marked Finished even when no reward was paid, and Finished is the
                // state FinishAndStartNextLeague requires.
                league.State = (int)LeagueStateEnum.Finished;
                league.TriggerNotify();
            }
            return itemdic;
        }

        [SubmitMethod(ProtoID = 13004, UpdateTribe = true)]
        public LeagueInst FinishAndStartNextLeague(int tribeinstid, int leagueinstid)
        {
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            LeagueInst oldinst = this.GetInst(tribeinstid, leagueinstid);
            // Leagues not yet Finished are returned unchanged.
            if (oldinst != null && oldinst.MyState == LeagueStateEnum.Finished)
            {
                int newgrade = oldinst.Grade;
                {
                    LeagueRankInst rank = LeagueRankInfo.Instance.GetInst(leagueinstid, tribe.TeamInstID);
                    if (rank != null)
                    {
                        // Rank 1 moves up one grade, capped at 10.
                        if (rank.Rank == 1)
                        {
                            if (oldinst.Grade < 10) { newgrade = oldinst.Grade + 1; }
                        }
                        else
                        {
                            if (oldinst.Grade > 1) //没到最低
                            {
                                // canup stays true only if no team has a larger rank number,
                                // meaning the tribe is last (ties included); the grade then drops
                                // by one, floored at 1. Example: ranks 1 to 8 with the tribe at 8
                                // find no larger number, so grade 4 becomes 3.
                                bool canup = true;
                                List<LeagueRankInst> ranklist = LeagueRankInfo.Instance.GetRankListByLeague(oldinst);
                                for (int i = 0; i < ranklist.Count; i++)
                                {
                                    LeagueRankInst r = ranklist[i];
                                    if (r.Rank > rank.Rank)
                                    {
                                        canup = false;
                                        break;
                                    }
                                }
                                if (canup)
                                {
                                    newgrade = oldinst.Grade - 1;
                                }
                            }
                        }
                    }
                }
                
                // The old league leaves the cache before the new one is built. CreateLeagueInst
                // already sets tribe.LeagueInstID, and the lines below set it again.
                this.DelelInst(tribeinstid, oldinst.ID);
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                TeamInst team = TeamInfo.Instance.GetInst(tribe.TeamInstID);
                oldinst = LeagueInfo.Instance.CreateLeagueInst(tribeinstid, newgrade);
                watch.Stop();
                CommonManager.DebugLog(string.Format("FinishAndStartNextLeague, tribe={0}, millisecs={1}", tribe.ID, watch.ElapsedMilliseconds));
                tribe.LeagueInstID = oldinst.ID;
                tribe.TriggerNotify();
            }
            // Returns the new league, the untouched league when it wasn't Finished, or null when
            // it wasn't found.
            return oldinst;
        }

        public void TryFinishOtherMatches(LeagueInst league)
        {
            // WaitFinish is set under the league's lock before the work is queued, and
            // WaitToFinishOtherMatches takes the same lock while it plays the matches.
            lock (league.LockMe) { league.State = (int)LeagueStateEnum.WaitFinish; }
            // Only the tribe id is passed; the worker re-reads the tribe and its current league
            // from the caches.
            ThreadPool.QueueUserWorkItem(WaitToFinishOtherMatches, league.TribeInstID);
        }

        private void WaitToFinishOtherMatches(object state)
        {
            int tribeinstid = (int)state;
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                // The league is found through tribe.LeagueInstID, so the worker acts on the
                // tribe's current league, not on the object passed to TryFinishOtherMatches.
                LeagueInst league = LeagueInfo.Instance.GetInst(tribeinstid, tribe.LeagueInstID);
                MatchInstData matchlist = MatchInfo.Instance.GetMatchListByLeague(league.TribeInstID, league.ID, league.CurRound);
                if (matchlist != null)
                {
                    lock (league.LockMe)
                    {
                        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                        for (int i = 0; i < matchlist.DataList.Count; i++)
                        {
                            MatchInst match = matchlist.DataList[i];
                            // Matches still waiting are started and ended at once; matches already
                            // played are skipped.
                            if (match.MyState == MatchStateEnum.Wait)
                            {
                                MatchInfo.Instance.StartMatch(match.LeagueInstID, match.ID, 0, true);
                                MatchInfo.Instance.EndMatch(match.LeagueInstID, match.ID);
                            }
                        }
                        watch.Stop();
                        CommonManager.DebugLog(string.Format("FinishOtherMatches, tribe={0}, day={1}, count={2}, milli={3}", tribe.ID, tribe.Day, matchlist.DataList.Count, watch.ElapsedMilliseconds));
                        // The state returns to Started after the loop. If no match list is found,
                        // the state stays WaitFinish.
                        league.State = (int)LeagueStateEnum.Started;
                        league.TriggerNotify();
                    }
                }
            }
        }
    }
}
