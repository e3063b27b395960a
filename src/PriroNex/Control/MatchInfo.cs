/*
 * Keeps league match instances in a keyed cache and serves the protocol calls that move a match
 * through its states. CreateMatchInst builds a Ready match whose paired lists hold one slot per
 * team. StartMatch moves it to Start, then either skips straight to the computed outcome or moves
 * on to Prepare. DoMatchGame and EndMatchGame act only in Prepare, while EndMatchTalk and EndMatch
 * act only in Start, and EndMatch also needs a Winner before it settles. Every lookup goes through
 * GetInst by league instance ID plus match ID, and settlement updates player, team, league rank
 * and tribe data through their own singletons.
 */
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;
using System.Collections.Generic;
using System.Diagnostics;
using ZyGames.Framework.Cache.Generic;

namespace PriroNex.Control
{
    // 比赛管理
    public class MatchInfo
    {
        /// <summary>
        /// Guards only the first creation of m_instance in the Instance getter.
        /// </summary>
        private static object m_lock_inst = new object();
        /// <summary>
        /// The lazily created shared instance; the handlers here also reach the cache through it,
        /// as GetMatchListByLeague does with Instance.GetInst.
        /// </summary>
        private static MatchInfo m_instance;
        /// <summary>
        /// Match storage; the same cache object hands out new match IDs through GetNextNo and does
        /// the adds, updates, keyed finds and deletes.
        /// </summary>
        private PersonalCacheStruct<MatchInst> m_cache;
        public MatchInfo()
        {
            m_cache = new PersonalCacheStruct<MatchInst>();
        }
        // 单例
        public static MatchInfo Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each building a
                // separate MatchInfo.
                if (m_instance == null)
                {
                    lock (m_lock_inst)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new MatchInfo();
                        }
                    }
                }
                return m_instance;
            }
        }

        // 更新实例
        public void UpdateInst(MatchInst inst)
        {
            // Unlike the Add used at creation, AddOrUpdate also accepts a match that is already
            // cached.
            m_cache.AddOrUpdate(inst, 0);
        }
        // 获取实例
        public MatchInst GetInst(int leagueinstid, int instid)
        {
            // The key is built from the league instance ID as a string, then the match ID, then
            // the league instance ID as an int. A miss returns null, which every caller in this
            // class checks before use.
            MatchInst matchinst = m_cache.FindKey(new object[] { leagueinstid.ToString(), instid, leagueinstid });
            return matchinst;
        }
        // 删除实例
        public bool DelelInst(int leagueinstid, int instid)
        {
            bool ret = false;
            // Going through GetInst means a match missing from the cache returns false without
            // calling Delete.
            MatchInst matchinst = GetInst(leagueinstid, instid);
            if(matchinst != null)
            {
                ret = m_cache.Delete(matchinst);
            }

            return ret;
        }

        // 新建比赛
        public MatchInst CreateMatchInst(LeagueInst league, int round, int team1, int team2)
        {
            MatchInst matchinst = null;
            // Matches are created only when CommonManager reports a server. Otherwise, or with a
            // null league, the method returns null and caches nothing.
            if (CommonManager.Instance.IsServer)
            {
                // 主场排在前面
                if (league != null)
                {
                    TribeInst tribe = TribeInfo.Instance.GetInst(league.TribeInstID);
                    // The tribe's own team is moved into slot 0, so index 0 of TeamList and of
                    // every paired list below refers to it. With team1 = 7, team2 = 3 and tribe
                    // team 3, the list becomes {3, 7}.
                    if (tribe != null && tribe.TeamInstID == team2)
                    {
                        int tmp = team1;
                        team1 = team2;
                        team2 = tmp;
                    }

                    // Each round is scheduled on its own day counted from the league start.
                    // StartDay 10 and round 3 give Day 13, which StartMatch later compares with
                    // the tribe's TotalDay.
                    int match_day = league.StartDay + round;
                    // 比赛
                    matchinst = new MatchInst()
                    {
                        ID = (int)m_cache.GetNextNo(false),
                        TribeInstID = league.TribeInstID,
                        CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                        LeagueInstID = league.ID,
                        Round = round,
                        Winner = (int)MatchSideEnum.None,
                        Day = match_day,
                        Type = (int)MatchTypeEnum.LeagueMatch,
                        State = (int)MatchStateEnum.Ready,

                        TeamList = new CacheList<int>() { team1, team2 },
                        MVPs = new CacheList<int>() { 0, 0 },

                        PointEco = new CacheList<int>() { 0, 0 },
                        PointKill = new CacheList<int>() { 0, 0 },
                        PointTower = new CacheList<int>() { 0, 0 },

                        DeltaEco = new CacheList<int>() { 0, 0 },
                        DeltaKill = new CacheList<int>() { 0, 0 },

                        // 转移,支点,支援,反击,收割,无畏
                        Routes = new CacheList<int>() { 0, 0, 0, 0, 0, 0 },
                        PlayerKill = new CacheDictionary<int, int>(),
                        // 动量,残局
                        Momentums = new CacheList<float>() { 0, 0 },
                        
                        // 小游戏
                        LittleGameCount = 0,
                        LittleGameTotal = CommonManager.Instance.MyCommonData.LittleGameMax,// 最大数

                        FinalMomentum = 0f,
                        ProgInstIDList = new CacheList<int>(),
                        AttribPlus = new CacheList<int>() { 0, 0, 0, 0 },
                    };
                    // The ID was just taken from GetNextNo(false), so the match is new to the
                    // cache.
                    m_cache.Add(matchinst, 0);
                }
            }

            return matchinst;
        }

        // 获取战队联赛比赛列表
        [SubmitMethod(ProtoID = 14001)]
        public MatchInstData GetMatchListByLeague(int tribeinstid, int leagueinstid, int round)
        {
            List<MatchInst> datalist = new List<MatchInst>();
            LeagueInst league = LeagueInfo.Instance.GetInst(tribeinstid, leagueinstid);
            // Walks the league's own match ID list and keeps only matches of the requested round.
            // IDs with no cached match are skipped.
            for (int i = 0; i < league.Matches.Count; i++)
            {
                MatchInst matchinst = Instance.GetInst(leagueinstid, league.Matches[i]);
                if(matchinst != null && matchinst.Round == round)
                {
                    datalist.Add(matchinst);
                }
            }

            MatchInstData retdata = new MatchInstData()
            {
                LeagueInstID = leagueinstid,
                Round = round,
                DataList = datalist
            };

            return retdata;
        }

        // 开始比赛
        [SubmitMethod(ProtoID = 14002)]
        public MatchInst StartMatch(int leagueinstid, int matchinstid, int teaminstid, bool skip_prog)
        {
            // A match starts only from Ready, with exactly two teams that both pass
            // CheckMatchValid. Otherwise it is returned unchanged, or null when it is not found.
            MatchInst matchinst = GetInst(leagueinstid, matchinstid);
            if (matchinst != null && matchinst.MyState == MatchStateEnum.Ready && matchinst.TeamList.Count == 2 &&
                TeamInfo.Instance.CheckMatchValid(matchinst.TeamList[0]) && TeamInfo.Instance.CheckMatchValid(matchinst.TeamList[1]))
            {
                bool is_start = true;
                // A positive teaminstid ties the start to the tribe's current day. A zero or
                // negative ID skips that day check.
                if(teaminstid > 0)
                {
                    TribeInst tribe = TribeInfo.Instance.GetInst(matchinst.TribeInstID);
                    is_start = tribe != null && tribe.TotalDay == matchinst.Day;
                }

                if(is_start)
                {
                    LeagueInst league = LeagueInfo.Instance.GetInst(matchinst.TribeInstID, leagueinstid);
                    // The match must also belong to the league's current round, so a match from
                    // another round stays Ready.
                    if(league.CurRound == matchinst.Round)
                    {
                        // State is set to Start under the match's lock. The skip path passes the
                        // match to CalcMatchProcess in that state, while the other path moves it
                        // on to Prepare, which DoMatchGame and EndMatchGame require.
                        matchinst.ModifyLocked(() => {
                            matchinst.State = (int)MatchStateEnum.Start;
                        });

                        if(skip_prog)
                        {
                            // 跳过
                            MatchProgInfo.Instance.CalcMatchProcess(matchinst, MatchProgStepEnum.Skip, teaminstid, MatchProgTypeEnum.None, 0);
                        }
                        else
                        {
                            matchinst.State = (int)MatchStateEnum.Prepare;

                            // 触发客户端重置
                            league.TriggerNotify();
                        }
                        
                    }
                }
            }

            return matchinst;
        }
        
        // 结束比赛
        [SubmitMethod(ProtoID = 14003, UpdateTribe = true)]
        public MatchInst EndMatch(int leagueinstid, int matchinstid)
        {
            MatchInst matchinst = GetInst(leagueinstid, matchinstid);
            // Settles only from Start with a positive Winner. State becomes Complete below, so a
            // repeated call falls through and returns the match unchanged.
            if (matchinst != null && matchinst.MyState == MatchStateEnum.Start && matchinst.Winner > 0)
            {
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();

                LeagueInst league = LeagueInfo.Instance.GetInst(matchinst.TribeInstID, matchinst.LeagueInstID);
                TribeInst tribe = TribeInfo.Instance.GetInst(matchinst.TribeInstID);
                bool is_self = false;

                // Index i is the team's slot in TeamList and is reused to write MVPs[i], so the
                // MVP list stays aligned with the team order set at creation.
                for (int i = 0; i < matchinst.TeamList.Count; i++)
                {
                    int team_instid = matchinst.TeamList[i];
                    bool win = team_instid == matchinst.Winner;
                    if (tribe != null && team_instid == tribe.TeamInstID)
                    {
                        is_self = true;
                    }
                    // MVPS
                    PlayerInst mvp = null;
                    int maxkill = 0;
                    PlayerInstData playerdata = PlayerInfo.Instance.GetPlayerListByTeam(team_instid, true);
                    if (playerdata != null && playerdata.DataList != null)
                    {
                        for (int j = 0; j < playerdata.DataList.Count; j++)
                        {
                            PlayerInst playerinst = playerdata.DataList[j];
                            int kill = 0;
                            matchinst.PlayerKill.TryGetValue(playerinst.ID, out kill);
                            // Only strictly greater kills replace the MVP, so ties keep the
                            // earlier player. A team whose players all have zero kills gets no MVP
                            // and MVPs[i] stays 0. Kills {2, 5, 5} pick the second player.
                            if (maxkill < kill)
                            {
                                maxkill = kill;
                                mvp = playerinst;
                            }
                            // 战队初始化不增加比赛
                            if (matchinst.TribeInstID > 0)
                            {
                                PlayerInfo.Instance.AddMatchCount(team_instid, playerinst.ID, win);
                            }
                        }

                        if (mvp != null)
                        {
                            mvp.MVPs++;
                            mvp.TriggerNotify();

                            matchinst.MVPs[i] = mvp.ID;
                        }
                    }

                    // A win adds 1 league point and a loss adds 0, passed to LeagueRankInfo
                    // separately for each team.
                    int delta_score = win ? 1 : 0;

                    LeagueRankInfo.Instance.AddMatchPoint(league, team_instid, delta_score);

                    TeamInst team = TeamInfo.Instance.GetInst(team_instid);
                    if(team != null)
                    {
                        // 战队比赛加减
                        team.ModifyLocked(() => {
                            team.Total++;
                            if(win)
                            {
                                team.Wins++;
                            }
                        });
                    }

                }

                // 结束
                matchinst.State = (int)MatchStateEnum.Complete;

                // The notification goes out after Complete is set and the MVPs are written, so it
                // reflects the settled match.
                matchinst.TriggerNotify();

                // 战队资金处理,
                if (matchinst.TribeInstID > 0 && is_self)
                {
                    // Fan and money rewards apply only when TribeInstID is positive and the
                    // tribe's own team played. Their rates come from the league data row for the
                    // league's grade.
                    LeagueData league_gdata = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(league.Grade);
                    if (league_gdata != null)
                    {
                        // 这场比赛粉丝变化
                        int match_fans = matchinst.Winner == tribe.TeamInstID ? league_gdata.WinFans : -league_gdata.LoseFans;
                        // Seeding with the match ID makes the fan change repeatable for the same
                        // match. With WinFans 100 the bounds are 70 and 130, and Next returns 70
                        // to 129. With LoseFans 100 they are -70 and -130; Min and Max put them in
                        // order, so the result lies from -130 to -71.
                        System.Random rand = new System.Random(matchinst.ID);
                        int fans_min = (int)(match_fans * 0.7f);
                        int fans_max = (int)(match_fans * 1.3f);
                        int fans = rand.Next(System.Math.Min(fans_min, fans_max), System.Math.Max(fans_min, fans_max));

                        // 胜利时的资金增减
                        int match_money = matchinst.Winner == tribe.TeamInstID ? league_gdata.WinMoney : 0;
                        // A loss passes 0 money, while fans still drop through the negative range
                        // above.
                        TribeInfo.Instance.AddMoney(tribe.ID, match_money, MoneyEventEnum.MatchWin, false);
                        // 加减粉丝
                        tribe.ModifyLocked(() => {
                            tribe.Fans += fans;
                        });
                    }

                    // 判断本轮所有比赛,
                    LeagueInfo.Instance.TryFinishOtherMatches(league);
                }
                // 清理比赛小游戏
                for (int i = 0; i < matchinst.ProgInstIDList.Count; i++)
                {
                    // Each progress entry listed on the match is deleted after settlement, keyed
                    // by the match ID and the progress ID.
                    MatchProgInfo.Instance.DeleteInst(matchinst.ID, matchinst.ProgInstIDList[i]);
                }

                sw.Stop();
                // Logs the match ID, winner and elapsed milliseconds for the whole settlement,
                // timed by the stopwatch started at its beginning.
                CommonManager.DebugLog("EndMatch.ID=" + matchinst.ID + ", win=" + matchinst.Winner + ", milli=" + sw.ElapsedMilliseconds);
            }

            return matchinst;
        }

        // 获取比赛比赛过程
        [SubmitMethod(ProtoID = 14005)]
        public MatchProgInstData GetMatchProgList(int leagueinstid, int matchinstid)
        {
            // Delegates entirely to MatchProgInfo with the same league and match IDs.
            MatchProgInstData retdata = MatchProgInfo.Instance.GetMatchProgList(leagueinstid, matchinstid);
            return retdata;
        }

        // 比赛小游戏
        [SubmitMethod(ProtoID = 14006, UpdateTribe = true)]
        public MatchInst DoMatchGame(int leagueinstid, int matchinstid, int teaminstid, int groupid)
        {
            MatchInst matchinst = GetInst(leagueinstid, matchinstid);
            // Allowed only in Prepare and while LittleGameCount is below LittleGameTotal, which
            // was copied from LittleGameMax at creation.
            if (matchinst != null && matchinst.MyState == MatchStateEnum.Prepare && matchinst.LittleGameCount < matchinst.LittleGameTotal)
            {
                LeagueInst league = LeagueInfo.Instance.GetInst(matchinst.TribeInstID, leagueinstid);
                LeagueData gdata = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(league.Grade);
                // 消耗
                bool use_succ = TribeInfo.Instance.UseMoney(matchinst.TribeInstID, gdata.SlotGame, MoneyEventEnum.SlotGame, true);
                if (use_succ)
                {
                    int littlecount = 0;

                    if (groupid > 0)
                    {
                        SlotsGroupData gpdata = LocalDataManager.Instance.DataBank.SlotsGroupDB.GetDataByKey(groupid);
                        if(gpdata != null)
                        {
                            littlecount = 1;
                            // A group whose EventType is at or above AttribTypeEnum.All adds
                            // EventPoint to all four AttribPlus slots, so EventPoint 5 turns
                            // {0,0,0,0} into {5,5,5,5}. A lower EventType is used directly as the
                            // index of a single slot.
                            if(gpdata.EventType >= (int)AttribTypeEnum.All)
                            {
                                for(int i = 0; i < 4; i++)
                                {
                                    matchinst.AttribPlus[i] += gpdata.EventPoint;
                                }
                            }
                            else
                            {
                                matchinst.AttribPlus[gpdata.EventType] += gpdata.EventPoint;
                            }

                            
                        }
                    }

                    // Notifies only when a group was applied, so a failed group lookup sends no
                    // update.
                    if(littlecount > 0)
                    {
                        matchinst.LittleGameCount += littlecount;

                        matchinst.TriggerNotify();
                    }
                }
            }

            return matchinst;
        }
        // 上半场结束
        [SubmitMethod(ProtoID = 14008)]
        public MatchProgInstData EndMatchGame(int leagueinstid, int matchinstid, int teaminstid)
        {
            MatchProgInstData retdata = null;

            MatchInst matchinst = GetInst(leagueinstid, matchinstid);
            if (matchinst != null && matchinst.MyState == MatchStateEnum.Prepare)
            {
                List<MatchProgInst> prog_list = null;
                // The first half is computed only while no winner is set. Otherwise the reply
                // carries the match ID with a null DataList.
                if(matchinst.Winner == (int)MatchSideEnum.None)
                {
                    prog_list = MatchProgInfo.Instance.CalcMatchProcess(matchinst, MatchProgStepEnum.FirstHalf, teaminstid, MatchProgTypeEnum.None, 0);
                }

                retdata = new MatchProgInstData()
                {
                    MatchInstID = matchinstid,
                    DataList = prog_list
                };
            }

            return retdata;
        }
        // 话题比赛结算
        [SubmitMethod(ProtoID = 14009, UpdateTribe = true)]
        public MatchProgInstData EndMatchTalk(int leagueinstid, int matchinstid, int teaminstid, int talkid)
        {
            MatchProgInstData retdata = null;
            MatchInst matchinst = GetInst(leagueinstid, matchinstid);
            // Unlike EndMatchGame, this call requires the match to be in Start.
            if (matchinst != null && matchinst.MyState == MatchStateEnum.Start)
            {
                // A talkid of 0 is free. A positive talkid must resolve in MatchTalkDB and be paid
                // for. A negative talkid or a missing row leaves is_use false, so the method
                // returns null.
                bool is_use = talkid == 0;

                // 消耗
                if(talkid > 0)
                {
                    MatchTalkData tdata = LocalDataManager.Instance.DataBank.MatchTalkDB.GetDataByKey(talkid);
                    if (tdata != null)
                    {
                        LeagueInst league = LeagueInfo.Instance.GetInst(matchinst.TribeInstID, matchinst.LeagueInstID);
                        LeagueData gdata = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(league.Grade);

                        // TalkGame1 is the default price; HuoLi talks cost TalkGame2 and ShouBi
                        // talks cost TalkGame3.
                        int ClubTalkMoney = gdata.TalkGame1;
                        if (tdata.Type == (int)TalkTypeEnum.HuoLi)
                        {
                            ClubTalkMoney = gdata.TalkGame2;
                        }
                        else if (tdata.Type == (int)TalkTypeEnum.ShouBi)
                        {
                            ClubTalkMoney = gdata.TalkGame3;
                        }
                        is_use = TribeInfo.Instance.UseMoney(matchinst.TribeInstID, ClubTalkMoney, MoneyEventEnum.TalkGame, true);
                    }
                }

                if (is_use)
                {
                    List<MatchProgInst> prog_list = null;
                    if (matchinst.Winner == (int)MatchSideEnum.None)
                    {
                        // 保存话题
                        matchinst.TalkID = talkid;
                        // TalkID is stored before the second half is computed, so the match passed
                        // to CalcMatchProcess already carries the chosen talk.
                        prog_list = MatchProgInfo.Instance.CalcMatchProcess(matchinst, MatchProgStepEnum.SecondHalf, teaminstid, MatchProgTypeEnum.None, 0);
                    }

                    retdata = new MatchProgInstData()
                    {
                        MatchInstID = matchinstid,
                        DataList = prog_list
                    };
                }
            }

            return retdata;
        }
    }
}
