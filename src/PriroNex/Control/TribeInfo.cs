/*
 * Manages tribe records in a shared cache and the game operations on them. These cover money,
 * diamonds and power, creating and deleting a tribe with its team, players and league, advancing
 * the weekly calendar, story triggers and rewards, shop purchases and a weighted prize table. A
 * single TribeInfo reached through Instance owns the cache; handlers fetch a tribe with GetInst,
 * change it directly or inside ModifyLocked, and call TriggerNotify so the cache records the
 * change. Balance changes go through UseMoney, AddMoney, UseDiamond, AddDiamond, UsePower and
 * AddPower, which other methods reuse. Creation and the day advance only act when CommonManager
 * reports the process as the server, and deletion only unlinks the tribe from its owning user
 * there.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Cache.Generic;
using static PriroNex.Common.LocalData;
using PriroNex.Common;
using PriroNex.Model;
using PriroNex.BLL.Middleware;

namespace PriroNex.Control
{
    public class TribeInfo
    {
        /// <summary>
        /// Guards only the first creation of the singleton inside Instance; it is not used by any
        /// other operation.
        /// </summary>
        static object m_lock_inst = new object();
        static TribeInfo m_instance;
        /// <summary>
        /// Handler type for OnTribeUpdateInst; UpdateInst invokes it with the tribe that was just
        /// stored.
        /// </summary>
        public delegate void DgtOnTribeUpdateInst(TribeInst inst);
        public static DgtOnTribeUpdateInst OnTribeUpdateInst;
        /// <summary>
        /// Holds every tribe, looked up by the string form of its ID in GetInst; CreateTribeInst
        /// also draws new IDs from it.
        /// </summary>
        ShareCacheStruct<TribeInst> m_cache;
        #region 单例
        /// <summary>
        /// Each construction makes its own cache wrapper; the rest of the class reaches the shared
        /// object through Instance rather than calling this.
        /// </summary>
        public TribeInfo()
        {
            m_cache = new ShareCacheStruct<TribeInst>();
        }

        public static TribeInfo Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // building an instance.
                if (m_instance == null)
                {
                    lock (m_lock_inst)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new TribeInfo();
                        }
                    }
                }
                return m_instance;
            }
        }
        #endregion
        
        /// <summary>
        /// One lock covers money changes for every tribe, so a balance check and its deduction
        /// cannot interleave with another money change; diamonds and power use their own locks and
        /// do not block money.
        /// </summary>
        object m_lock_money = new object();
        /// <summary>
        /// Returns false for an unknown tribe or too little money and then changes nothing.
        /// Otherwise it adds nums to the spent total for the event type and deducts it. Example:
        /// Money 100, OutcomeFlows[PaySalary] 50, spend 30 for PaySalary gives Money 70 and a flow
        /// of 80. With sync_now the assignments run inside ModifyLocked; callers in this class pass
        /// false when they are in the middle of a larger change.
        /// </summary>
        public bool UseMoney(int tribeinstid, int nums, MoneyEventEnum mtype, bool sync_now)
        {
            bool isok = false;
            TribeInst tribe = GetInst(tribeinstid);
            if (tribe != null)
            {
                lock (m_lock_money)
                {
                    // A spend equal to the whole balance is allowed and leaves exactly 0.
                    isok = tribe.Money >= nums;
                    if (isok)
                    {
                        int mintype = (int)mtype;
                        //这里为了便于理解，所以没用三目简化
                        CacheDictionary<int, int> flows = tribe.OutcomeFlows;
                        if (flows.ContainsKey(mintype))
                        {
                            flows[mintype] = flows[mintype] + nums;
                        }
                        else
                        {
                            flows[mintype] = nums;
                        }
                        // Both branches make the same three assignments; only whether they go
                        // through the entity's ModifyLocked differs.
                        if (sync_now)
                        {
                            tribe.ModifyLocked(delegate()
                            {
                                tribe.Money = tribe.Money - nums;
                                tribe.OutcomeFlows = flows;
                                // Records the most recent money event type for this tribe.
                                tribe.LastMoneyType = (int)mtype;
                            }
                            );
                        }
                        else
                        {
                            tribe.Money = tribe.Money - nums;
                            tribe.OutcomeFlows = flows;
                            tribe.LastMoneyType = (int)mtype;
                        }
                    }
                }
            }
            return isok;
        }

        /// <summary>
        /// Rejects an unknown tribe and any nums of 0 or less; otherwise it always succeeds, with
        /// no upper limit, and mirrors UseMoney by adding nums to Money and to the income total for
        /// the event type.
        /// </summary>
        public bool AddMoney(int tribeinstid, int nums, MoneyEventEnum mtype, bool sync_now)
        {
            bool isok = false;
            TribeInst tribe = GetInst(tribeinstid);
            if (tribe != null && nums > 0)
            {
                lock (m_lock_money)
                {
                    isok = true;
                    int mintype = (int)mtype;
                    // Per-event income totals for the current week, cleared together with
                    // OutcomeFlows at the week rollover.
                    CacheDictionary<int, int> flows = tribe.IncomeFlows;
                    if (flows.ContainsKey(mintype))
                    {
                        flows[mintype] = flows[mintype] + nums;
                    }
                    else
                    {
                        flows[mintype] = nums;
                    }
                    if (sync_now)
                    {
                        tribe.ModifyLocked(delegate()
                        {
                            tribe.Money = tribe.Money + nums;
                            tribe.IncomeFlows = flows;
                            tribe.LastMoneyType = (int)mtype;
                        }
                        );
                    }
                    else
                    {
                        tribe.Money = tribe.Money + nums;
                        tribe.IncomeFlows = flows;
                        tribe.LastMoneyType = (int)mtype;
                    }
                }
            }
            return isok;
        }

        /// <summary>
        /// Separate lock for diamond balances, so diamond and money operations on the same tribe
        /// can run at the same time.
        /// </summary>
        object m_lock_diamond = new object();
        /// <summary>
        /// Same check-then-deduct pattern as UseMoney, but diamonds keep no per-event totals; only
        /// the last event type is kept in LastDiamondType.
        /// </summary>
        public bool UseDiamond(int tribeinstid, int nums, MoneyEventEnum mtype, bool sync_now)
        {
            bool isok = false;
            TribeInst tribe = GetInst(tribeinstid);
            if (tribe != null)
            {
                lock (m_lock_diamond)
                {
                    isok = tribe.Diamond >= nums;
                    if (isok)
                    {
                        if (sync_now)
                        {
                            tribe.ModifyLocked(delegate()
                            {
                                tribe.Diamond = tribe.Diamond - nums;
                                tribe.LastDiamondType = (int)mtype;
                            }
                            );
                        }
                        else
                        {
                            tribe.Diamond = tribe.Diamond - nums;
                            tribe.LastDiamondType = (int)mtype;
                        }
                    }
                }
            }
            return isok;
        }

        /// <summary>
        /// Succeeds for any existing tribe and applies nums exactly as given, adding it to Diamond
        /// and recording the event type.
        /// </summary>
        public bool AddDiamond(int tribeinstid, int nums, MoneyEventEnum mtype, bool sync_now)
        {
            bool isok = false;
            TribeInst tribe = GetInst(tribeinstid);
            if (tribe != null)
            {
                lock (m_lock_diamond)
                {
                    isok = true;
                    if (sync_now)
                    {
                        tribe.ModifyLocked(delegate()
                        {
                            tribe.Diamond = tribe.Diamond + nums;
                            tribe.LastDiamondType = (int)mtype;
                        }
                        );
                    }
                    else
                    {
                        tribe.Diamond = tribe.Diamond + nums;
                        tribe.LastDiamondType = (int)mtype;
                    }
                }
            }
            return isok;
        }

        /// <summary>
        /// Lock for power changes; UsePower and AddPower share it, while TryAddPowerByTime changes
        /// power without taking it.
        /// </summary>
        object m_lock_power = new object();
        /// <summary>
        /// Spends power if the balance covers nums and always commits through ModifyLocked, unlike
        /// the money and diamond helpers, which offer a sync_now choice.
        /// </summary>
        public bool UsePower(int tribeinstid, int nums)
        {
            bool isok = false;
            TribeInst tribe = GetInst(tribeinstid);
            if (tribe != null)
            {
                lock (m_lock_power)
                {
                    isok = tribe.Power >= nums;
                    if (isok)
                    {
                        // AddPowerTimeOA is the start of the regeneration clock read by
                        // TryAddPowerByTime, which only adds power while the tribe is below
                        // MaxPower for its grade.
                        double addtimeoa = tribe.AddPowerTimeOA;
                        TribeGradeGrowthData gdata = LocalDataManager.Instance.DataBank.TribeGradeGrowthDB.GetDataByKey(tribe.Grade);
                        // If the tribe was at or above the cap before spending, no regeneration
                        // was running. The clock restarts now so that the time spent full is not
                        // counted. Example: cap 100, power 100, spend 10 leaves 90 with the clock
                        // set to the current time.
                        if (gdata != null)
                            if (tribe.Power >= gdata.MaxPower)
                            {
                                addtimeoa = CommonManager.Instance.CurDateTimeOA;
                            }
                        tribe.ModifyLocked(delegate()
                        {
                            tribe.Power = tribe.Power - nums;
                            tribe.AddPowerTimeOA = addtimeoa;
                        });
                    }
                }
            }
            return isok;
        }

        /// <summary>
        /// Adds power for any existing tribe without checking MaxPower; the grade cap only limits
        /// time-based regeneration.
        /// </summary>
        public bool AddPower(int tribeinstid, int nums)
        {
            bool isok = false;
            TribeInst tribe = GetInst(tribeinstid);
            if (tribe != null)
            {
                lock (m_lock_power)
                {
                    isok = true;
                    tribe.ModifyLocked(delegate()
                    {
                        tribe.Power = tribe.Power + nums;
                    });
                }
            }
            return isok;
        }

        /// <summary>
        /// Builds a tribe only on the server and returns null elsewhere. Starting money, diamonds
        /// and power come from CommonData, and it starts at grade 1, week 0, day 0 with empty
        /// story, work and flow dictionaries. A team and a league are then created and linked to
        /// it.
        /// </summary>
        public TribeInst CreateTribeInst(int userid, string aname)
        {
            TribeInst tribe = null;
            if (CommonManager.Instance.IsServer)
            {
                CommonData cdata = LocalDataManager.Instance.DataBank.GetCommonData();

                // The cache supplies the next free number, which becomes both the tribe ID and its
                // cache key.
                int newid = (int)m_cache.GetNextNo();
                tribe=new TribeInst
                    {
                        ID = newid,
                        UserID = userid,
                        Name = aname,
                        CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                        LastLoginTimeOA = CommonManager.Instance.CurDateTimeOA,
                        Fans = 0,
                        Diamond = cdata.InitialDiamond,
                        Money = cdata.InitialMoney,
                        Power = cdata.InitialPower,
                        Week = 0,
                        Day = 0,
                        Grade = 1,
                        TeamInstID = 0,
                        StoryIDs = new CacheDictionary<int, int>(),
                        ShareMask=0,
                        AddPowerTimeOA=CommonManager.Instance.CurDateTimeOA,
                        IncomeFlows = new CacheDictionary<int, int>(),
                        OutcomeFlows = new CacheDictionary<int, int>(),
                        WorkIDs=new CacheDictionary<int,int>(),
                    };
                // The tribe is in the cache before the team and league are created, because both
                // are created with newid as their owning tribe.
                m_cache.Add(tribe);
                TeamInst teaminst = TeamInfo.Instance.CreateTeamInst(newid, 0, 1, true, aname);
                // The team is created with the tribe ID and the tribe name; its ID is written back
                // and notified so the stored record holds the link.
                tribe.TeamInstID = teaminst.ID;
                tribe.TriggerNotify();
                // The league starts at grade 1 for this tribe; a second TriggerNotify records the
                // league link as well.
                LeagueInst leaguebase = LeagueInfo.Instance.CreateLeagueInst(newid, 1);
                tribe.LeagueInstID = leaguebase.ID;
                tribe.TriggerNotify();
            }
            return tribe;
        }

        /// <summary>
        /// Inserts or replaces the tribe in the cache and then raises OnTribeUpdateInst if any
        /// handler is attached.
        /// </summary>
        public void UpdateInst(TribeInst inst)
        {
            m_cache.AddOrUpdate(inst);
            if (OnTribeUpdateInst != null)
            {
                OnTribeUpdateInst(inst);
            }
        }

        #region 业务相关
        /// <summary>
        /// Looks a tribe up by ID and returns null when it is absent; nearly every method here
        /// starts with this lookup and does nothing on null.
        /// </summary>
        [SubmitMethod(ProtoID = 11001)]
        public TribeInst GetInst(int instid)
        {
            TribeInst ret = m_cache.FindKey(instid.ToString());
            return ret;
        }

        /// <summary>
        /// Sums the base BP of the team's players that hold a position; players at Position 0 add
        /// nothing, and a missing list gives 0.
        /// </summary>
        [SubmitMethod(ProtoID = 11003)]
        public int GetTotalBP(int teaminstid)
        {
            int ret = 0;
            PlayerInstData pdata = PlayerInfo.Instance.GetPlayerListByTeam(teaminstid, true);
            if (pdata != null)
                if (pdata.DataList != null)
                {
                    for (int i = 0; i < pdata.DataList.Count; i++)
                    {
                        PlayerInst pinst = pdata.DataList[i];
                        // Position 0 is the unplaced slot, the same value ChangePlayerPosition
                        // gives a displaced player.
                        if (pinst.Position > 0)
                            ret += pinst.GetBaseBP(false);
                    }
                }
            return ret;
        }

        /// <summary>
        /// Removes a tribe and everything hanging off it. The result reports only whether the cache
        /// deletion succeeded; the cleanup of players, league and team runs whatever that result
        /// was.
        /// </summary>
        [SubmitMethod(ProtoID = 11004)]
        public bool DeleteInst(int tribeinstid)
        {
            bool ret = false;
            TribeInst tinst = TribeInfo.Instance.GetInst(tribeinstid);
            if (tinst != null)
            {
                ret = m_cache.Delete(tinst);

                // The team ID is read from the removed record; players are deleted one by one
                // before the team itself.
                PlayerInstData pdata = PlayerInfo.Instance.GetPlayerListByTeam(tinst.TeamInstID, false);
                if (pdata != null)
                    if (pdata.DataList != null)
                    {
                        for (int i = 0; i < pdata.DataList.Count; i++)
                        {
                            PlayerInst pinst = pdata.DataList[i];
                            PlayerInfo.Instance.DelelInst(tinst.TeamInstID, pinst.ID);
                        }
                    }

                TeamInst teaminst = TeamInfo.Instance.GetInst(tinst.TeamInstID);
                if (teaminst != null)
                {
                    // The league is found from the tribe and its stored league ID. Its rank
                    // entries and matches are removed before the league, then the team, so
                    // dependents go first.
                    LeagueInst lbase = LeagueInfo.Instance.GetInst(tribeinstid, tinst.LeagueInstID);
                    if (lbase != null)
                    {
                        List<LeagueRankInst> ldata = LeagueRankInfo.Instance.GetRankListByLeague(lbase);
                        for (int i = 0; i < ldata.Count; i++)
                        {
                            LeagueRankInfo.Instance.DelelInst(lbase.ID, ldata[i].TeamInstID);
                        }

                        if (lbase.Matches != null)
                        {
                            for (int i = 0; i < lbase.Matches.Count; i++)
                            {
                                MatchInfo.Instance.DelelInst(lbase.ID, lbase.Matches[i]);
                            }
                        }

                        LeagueInfo.Instance.DelelInst(tinst.ID, lbase.ID);
                    }
                    TeamInfo.Instance.DelelInst(teaminst.ID);
                }
                // Only on the server is the tribe also removed from its owning GameUser, looked up
                // in a personal cache by the user ID as a string.
                if (CommonManager.Instance.IsServer)
                {
                    PersonalCacheStruct<GameUser> gameusercache = new PersonalCacheStruct<GameUser>();
                    GameUser gameinf = gameusercache.FindKey(tinst.UserID.ToString());
                    if (gameinf != null)
                    {
                        gameinf.DeleteTribe(tinst.ID);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the tribe's league after moving it on if it is waiting. A Finished league is
        /// replaced by the next one, and a league in AfterRound opens its next round. Null comes
        /// back for an unknown tribe or league.
        /// </summary>
        [SubmitMethod(ProtoID = 11005)]
        public LeagueInst GetCurLeagueInst(int tribeinstid)
        {
            LeagueInst lbase = null;
            TribeInst tinst = TribeInfo.Instance.GetInst(tribeinstid);
            if (tinst != null)
            {
                lbase = LeagueInfo.Instance.GetInst(tribeinstid, tinst.LeagueInstID);
                if (lbase != null)
                {
                    while (lbase.MyState == LeagueStateEnum.LockBeforeAfter)
                    {

                    }
                    //如果是等待更新再检测
                    if (lbase.MyState == LeagueStateEnum.Finished)
                    {
                        // The returned league becomes the current one for the caller, so later
                        // reads such as CurRound refer to the new league.
                        lbase = LeagueInfo.Instance.FinishAndStartNextLeague(tribeinstid, lbase.ID);
                    }
                    else if (lbase.MyState == LeagueStateEnum.AfterRound)
                    {
                        // Only advances while rounds remain. Example: Rounds 14, CurRound 12 moves
                        // to round 13 and Start; CurRound 13 gives 14, which is not below 14, so
                        // the league stays in AfterRound.
                        int newround = lbase.CurRound + 1;
                        if (newround < lbase.Rounds)
                        {
                            lbase.State = (int)LeagueStateEnum.Start;
                            lbase.CurRound = newround;
                            lbase.TriggerNotify();
                        }
                    }
                }
            }
            return lbase;
        }

        /// <summary>
        /// Puts a player into slot pos. Whoever held that slot moves to Position 0. Returns a team
        /// player list holding only the players whose position changed, or null if the tribe or
        /// player is not found.
        /// </summary>
        [SubmitMethod(ProtoID = 11006)]
        public PlayerInstData ChangePlayerPosition(int tribeinstid, int playerinstid, int pos)
        {
            PlayerInstData ret = null;
            TribeInst tinst = TribeInfo.Instance.GetInst(tribeinstid);
            if (tinst != null)
            {
                TeamInst teaminst = TeamInfo.Instance.GetInst(tinst.TeamInstID);
                PlayerInst player = PlayerInfo.Instance.GetInst(tinst.TeamInstID, playerinstid);
                if (player != null)
                {
                    List<PlayerInst> playerlist = new List<PlayerInst>();
                    PlayerInstData pdata = PlayerInfo.Instance.GetPlayerListByTeam(tinst.TeamInstID, true);

                    //换位置
                    if (pdata != null)
                        if (pdata.DataList.Count > 0)
                        {
                            for (int i = 0; i < pdata.DataList.Count; i++)
                            {
                                PlayerInst tp = pdata.DataList[i];
                                // Only the first player found in the slot is displaced; the loop
                                // stops there.
                                if (tp.Position == pos)
                                {
                                    tp.Position = 0;
                                    tp.TriggerNotify();
                                    playerlist.Add(tp);
                                    break;
                                }
                            }
                        }
                    // The moved player's old position is not given to the displaced player, who
                    // always goes to 0.
                    player.Position = pos;
                    player.TriggerNotify();
                    playerlist.Add(player);

                    ret = new PlayerInstData
                    {
                        TeamInstID = teaminst.ID,
                        DataList = playerlist,
                    };
                }
            }
            return ret;
        }

        /// <summary>
        /// Raises the grade one level at a time toward targrade. Each level needs the next grade's
        /// fans and money, and only the money is spent. Example: grade 1, target 3, grade 2 needs
        /// 500 money, grade 3 needs 1000, balance 1200: pays 500, reaches 2, then 700 &lt; 1000
        /// stops.
        /// </summary>
        [SubmitMethod(ProtoID = 11007)]
        public TribeInst UpgradeTribe(int tribeinstid, int targrade)
        {
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                int curgrade = tribe.Grade;
                TribeGradeGrowthData gdata = LocalDataManager.Instance.DataBank.TribeGradeGrowthDB.GetDataByKey(curgrade + 1);
                // Stops at the target, at the first missing grade row, or at the first level the
                // tribe cannot afford; fans are compared but never deducted.
                while (targrade > curgrade && gdata != null && tribe.Fans>=gdata.NeedFans&&tribe.Money>=gdata.NeedMoney)
                {
                    curgrade++;
                    // sync_now is false because the grade change below goes through ModifyLocked
                    // anyway.
                    UseMoney(tribe.ID, gdata.NeedMoney, MoneyEventEnum.UpgradeTribe, false);
                    gdata = LocalDataManager.Instance.DataBank.TribeGradeGrowthDB.GetDataByKey(curgrade + 1);
                }
                // The grade is written once, only if at least one level was gained.
                if (curgrade != tribe.Grade)
                {
                    tribe.ModifyLocked(delegate()
                    {
                        tribe.Grade = curgrade;
                    });
                }
            }
            return tribe;
        }

        /// <summary>
        /// Handler entry for the day advance; salaries are paid when the week rolls over.
        /// </summary>
        [SubmitMethod(ProtoID = 11009)]
        public TribeInst GoNextDay(int tribeinstid)
        {
            TribeInst ret = TribeInfo.Instance.GetInst(tribeinstid);
            ret = DoGoNextDay(ret, true);
            return ret;
        }

        /// <summary>
        /// Advances the tribe's calendar by one day, only on the server and only when the league
        /// round matches the day. At the end of a week it may pay salaries first, and it returns
        /// the same tribe object whether or not anything changed.
        /// </summary>
        public TribeInst DoGoNextDay(TribeInst tribe, bool paysalary)
        {
            if (tribe != null)
            {
                if (CommonManager.Instance.IsServer)
                {
                    bool isok=false;
                    // Fetching the league through GetCurLeagueInst first lets a finished league or
                    // waiting round move on, so CurRound is current for the check below.
                    LeagueInst lbase = GetCurLeagueInst(tribe.ID);
                    // The day may advance when the round is one ahead of Day or eight ahead, or
                    // when the round is 0 and Day is 6. Example: Day 2 and CurRound 3 moves to Day
                    // 3; Day 6 with CurRound 0 rolls into the next week.
                    if (lbase.CurRound == (tribe.Day + 1)                        
                        || lbase.CurRound == (tribe.Day + 8)
                        || (lbase.CurRound == 0 && tribe.Day == 6))
                    {
                        int nextweek = tribe.Week;
                        int nextday = tribe.Day + 1;
                        // Day runs 0 to 6; day 7 becomes day 0 of the next week.
                        if (nextday > 6)
                        {
                            nextweek += 1;
                            nextday = 0;

                            if (paysalary)
                            {
                                // Salary is the sum over all players of the team, whether placed
                                // or not.
                                PlayerInstData pdata = PlayerInfo.Instance.GetPlayerListByTeam(tribe.TeamInstID, false);
                                if (pdata != null)
                                {
                                    int salary = 0;
                                    for (int i = 0; i < pdata.DataList.Count; i++)
                                    {
                                        PlayerInst pinst = pdata.DataList[i];
                                        salary += pinst.Salary;
                                    }
                                    // A zero salary bill succeeds without touching money. If the
                                    // balance cannot cover the bill, isok stays false and Day,
                                    // Week and the weekly flows are left unchanged.
                                    // DownGradeToPayDebt and ShareToPayDebt zero the money and
                                    // call this with paysalary false so the week can still roll
                                    // over.
                                    isok = (salary == 0) || UseMoney(tribe.ID, salary, MoneyEventEnum.PaySalary, false);
                                }
                            }
                            else
                            {
                                isok = true;
                            }
                            if (isok)
                            {
                                // Flows are cleared only once the rollover is certain, so they
                                // always describe exactly one week.
                                tribe.IncomeFlows.Clear();
                                tribe.OutcomeFlows.Clear();
                            }
                        }
                        else
                            isok = true;
                        if (isok)
                        {
                            tribe.ModifyLocked(delegate()
                            {
                                tribe.Day = nextday;
                                tribe.Week = nextweek;
                            });
                            
                        }
                    }
                }
            }
            return tribe;
        }

        /// <summary>
        /// Finds the first story in data order that has not been triggered, whose parent, if any,
        /// was triggered, and whose condition holds. It marks the story as triggered with value 0
        /// and returns its ID, or 0 if none qualifies.
        /// </summary>
        [SubmitMethod(ProtoID = 11010)]
        public int TriggerStory(int tribeinstid)
        {
            int ret = 0;
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                List<StoryData> storys = LocalDataManager.Instance.DataBank.StoryDB.DataList;
                if (storys != null)
                    if (storys.Count > 0)
                    {
                        for (int i = 0; i < storys.Count; i++)
                        {
                            StoryData sdata = storys[i];
                            // A key in StoryIDs means triggered; value 0 is open and 1 is
                            // finished, as set by TryFinishStory.
                            if (!tribe.StoryIDs.ContainsKey(sdata.ID))
                            {
                                bool isok = true;
                                if (sdata.ParentID > 0)
                                {
                                    // A story with a parent only qualifies once the parent's ID is
                                    // present in StoryIDs, whether that parent is open or
                                    // finished.
                                    isok = tribe.StoryIDs.ContainsKey(sdata.ParentID);
                                }
                                if (isok)
                                {
                                    if (sdata.MyType == StoryTriggerEnum.TribeGrade)
                                    {
                                        if (tribe.Grade >= sdata.TriggerValue)
                                        {
                                            ret = sdata.ID;
                                            break;
                                        }
                                    }
                                    else if (sdata.MyType == StoryTriggerEnum.TotalDay)
                                    {
                                        if (tribe.TotalDay >= sdata.TriggerValue)
                                        {
                                            ret = sdata.ID;
                                            break;
                                        }
                                    }
                                    else if (sdata.MyType == StoryTriggerEnum.TotalFans)
                                    {
                                        if (tribe.Fans >= sdata.TriggerValue)
                                        {
                                            ret = sdata.ID;
                                            break;
                                        }
                                    }
                                    else if (sdata.MyType == StoryTriggerEnum.TotalMoney)
                                    {
                                        if (tribe.Money >= sdata.TriggerValue)
                                        {
                                            ret = sdata.ID;
                                            break;
                                        }
                                    }
                                    else if (sdata.MyType == StoryTriggerEnum.LeagueRank)
                                    {

                                        // Needs the league's grade to be at least TriggerValue,
                                        // its last round to be over and the league to be in
                                        // AfterRound. A positive TriggerValue2 also requires that
                                        // exact final rank.
                                        LeagueInst linst = LeagueInfo.Instance.GetInst(tribeinstid, tribe.LeagueInstID);
                                        if (linst.Grade >= sdata.TriggerValue && linst.CurRound == linst.Rounds - 1 && linst.MyState == LeagueStateEnum.AfterRound)
                                        {
                                            if (sdata.TriggerValue2 > 0)
                                            {
                                                LeagueRankInst lrinst = LeagueRankInfo.Instance.GetLeagueRankInstByTeam(linst, tribe.TeamInstID);
                                                if (lrinst != null && lrinst.Rank == sdata.TriggerValue2)
                                                {
                                                    ret = sdata.ID;
                                                }
                                            }
                                            else
                                            {
                                                ret = sdata.ID;
                                            }
                                            // The loop stops here even when the rank requirement
                                            // failed, leaving ret at 0, so no later story is
                                            // checked in this call.
                                            break;
                                        }
                                    }
                                    else if (sdata.MyType == StoryTriggerEnum.LeagueStart)
                                    {
                                        LeagueInst linst = LeagueInfo.Instance.GetInst(tribeinstid, tribe.LeagueInstID);
                                        // Fires only for a league of exactly the given grade that
                                        // is still at round 0.
                                        if (linst.Grade == sdata.TriggerValue && linst.CurRound == 0)
                                        {
                                            ret = sdata.ID;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                if (ret > 0)
                {
                    // Value 0 records the story as triggered but not finished; GetCurStory and
                    // TryFinishStory look for this state.
                    tribe.StoryIDs[ret] = 0;
                    tribe.TriggerNotify();
                }
            }
            return ret;
        }

        /// <summary>
        /// Applies the reward or cost of an open story and marks it finished. It returns a
        /// dictionary with one entry keyed by the product type, or null if the story is not open or
        /// yields no entry.
        /// </summary>
        [SubmitMethod(ProtoID = 11011, UpdateTribe = true)]
        public Dictionary<int, int> TryFinishStory(int tribeinstid, int storyid)
        {
            Dictionary<int, int> ret = null;
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                // Only a story that was triggered and is still open can be finished, so a second
                // call for the same ID does nothing.
                if (tribe.StoryIDs.ContainsKey(storyid) && tribe.StoryIDs[storyid] == 0)
                {
                    StoryData sdata = LocalDataManager.Instance.DataBank.StoryDB.GetDataByKey(storyid);
                    if (sdata != null)
                    {
                        if (sdata.MyResult == StoryResultEnum.Fans)
                        {
                            // Fans and power are changed directly, so they record no event type;
                            // money and diamonds go through the helpers to keep totals and last
                            // event types.
                            tribe.Fans += sdata.ResultValue;
                            ret = new Dictionary<int, int>();
                            ret[(int)ProductTypeEnum.Fans] = sdata.ResultValue;
                        }
                        else if (sdata.MyResult == StoryResultEnum.Money)
                        {
                            // A negative ResultValue is a cost: its absolute value is spent, and
                            // the dictionary still reports the signed value, for example -200.
                            if (sdata.ResultValue > 0)
                                AddMoney(tribe.ID, sdata.ResultValue, MoneyEventEnum.Story, false);
                            else if (sdata.ResultValue < 0)
                                UseMoney(tribe.ID, -sdata.ResultValue, MoneyEventEnum.Story, false);
                            ret = new Dictionary<int, int>();
                            ret[(int)ProductTypeEnum.Money] = sdata.ResultValue;
                        }
                        else if (sdata.MyResult == StoryResultEnum.Diamond)
                        {
                            if (sdata.ResultValue > 0)
                                AddDiamond(tribe.ID, sdata.ResultValue, MoneyEventEnum.Story, false);
                            else if (sdata.ResultValue < 0)
                                UseDiamond(tribe.ID, -sdata.ResultValue, MoneyEventEnum.Story, false);
                            ret = new Dictionary<int, int>();
                            ret[(int)ProductTypeEnum.Diamond] = sdata.ResultValue;
                        }
                        else if (sdata.MyResult == StoryResultEnum.Power)
                        {
                            tribe.Power += sdata.ResultValue;
                            ret = new Dictionary<int, int>();
                            ret[(int)ProductTypeEnum.Power] = sdata.ResultValue;
                        }
                        else if (sdata.MyResult == StoryResultEnum.AddPlayer)
                        {
                            // ResultValue is the data ID of the player to create; the new instance
                            // is added to the team list and its instance ID is returned.
                            PlayerInst pinst = PlayerInfo.Instance.CreatePlayerInstByData(tribeinstid, tribe.TeamInstID, sdata.ResultValue);
                            TeamInst teaminst = TeamInfo.Instance.GetInst(tribe.TeamInstID);
                            teaminst.PlayerList.Add(pinst.ID);
                            teaminst.TriggerNotify();
                            ret = new Dictionary<int, int>();
                            ret[(int)ProductTypeEnum.AddPlayer] = pinst.ID;
                        }
                        else if (sdata.MyResult == StoryResultEnum.RemovePlayer)
                        {
                            PlayerInstData pdata = PlayerInfo.Instance.GetPlayerListByTeam(tribe.TeamInstID, false);
                            if (pdata != null)
                                if (pdata.DataList != null)
                                {
                                    for (int i = 0; i < pdata.DataList.Count; i++)
                                    {
                                        PlayerInst pinst = pdata.DataList[i];
                                        // Removes the first player whose Star equals ResultValue
                                        // from the team list and deletes it; if none matches, the
                                        // result stays null.
                                        if (pinst.Star == sdata.ResultValue)
                                        {
                                            ret = new Dictionary<int, int>();
                                            ret[(int)ProductTypeEnum.RemovePlayer] = pinst.ID;
                                            TeamInst teaminst = TeamInfo.Instance.GetInst(tribe.TeamInstID);
                                            teaminst.PlayerList.Remove(pinst.ID);
                                            teaminst.TriggerNotify();
                                            PlayerInfo.Instance.DelelInst(tribe.TeamInstID, pinst.ID);
                                            break;
                                        }
                                    }
                                }
                        }
                    }
                    // The story is marked finished whenever it was open, even when its data row is
                    // missing or no player matched.
                    tribe.StoryIDs[storyid] = 1;
                    tribe.TriggerNotify();
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the first open story, with value 0, found while enumerating StoryIDs, or 0 when
        /// none is open.
        /// </summary>
        [SubmitMethod(ProtoID = 11012, UpdateTribe = false)]
        public int GetCurStory(int tribeinstid)
        {
            int ret = 0;
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                foreach (KeyValuePair<int, int> kp in tribe.StoryIDs)
                {
                    if (kp.Value == 0)
                    {
                        ret = kp.Key;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Buys a goods row for a tribe. Diamond prices can grant power or money, money prices can
        /// grant power, and RMB purchases credit diamonds. The result maps the goods type to its
        /// count, or is null when the row, the tribe or the funds are missing.
        /// </summary>
        [SubmitMethod(ProtoID = 11013, UpdateTribe = true)]
        public Dictionary<int, int> BuyGoods(int tribeinstid, int goodsid)
        {
            Dictionary<int, int> ret = null;
            GoodsData gdata = LocalDataManager.Instance.DataBank.GoodsDB.GetDataByKey(goodsid);
            if (gdata != null)
            {
                TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
                if (tribe != null)
                {
                    if (gdata.MyPriceType == ProductTypeEnum.Diamond)
                    {
                        // The balance is checked here before UseDiamond, so ret is set only when
                        // the purchase can be paid.
                        if (tribe.Diamond >= gdata.Price)
                        {
                            UseDiamond(tribe.ID, gdata.Price, MoneyEventEnum.BuyGoods, false);
                            //对于买入的东西 买法不同使用的途径也会变化，这里通用即可
                            tribe.ModifyLocked(delegate()
                            {
                                if (gdata.MyType == ProductTypeEnum.Power)
                                {
                                    tribe.Power += gdata.Count;
                                }
                                else if (gdata.MyType == ProductTypeEnum.Money)
                                {
                                    // Money bought with diamonds goes through AddMoney, so it is
                                    // counted in the week's income under BuyGoods.
                                    AddMoney(tribe.ID, gdata.Count, MoneyEventEnum.BuyGoods, false);
                                }
                            });
                            
                            ret = new Dictionary<int, int>();
                            ret[gdata.Type] = gdata.Count;
                        }
                    }
                    else if (gdata.MyPriceType == ProductTypeEnum.Money)
                    {
                        // Money-priced goods only grant power; any other goods type is charged and
                        // reported without adding anything.
                        if (tribe.Money >= gdata.Price)
                        {
                            //对于买入的东西 买法不同使用的途径也会变化，这里通用即可
                            tribe.ModifyLocked(delegate()
                            {
                                UseMoney(tribe.ID, gdata.Price, MoneyEventEnum.BuyGoods, false);
                                if (gdata.MyType == ProductTypeEnum.Power)
                                {
                                    tribe.Power += gdata.Count;
                                }
                            });
                            
                            ret = new Dictionary<int, int>();
                            ret[gdata.Type] = gdata.Count;
                        }
                    }
                    else if (gdata.MyPriceType == ProductTypeEnum.RMB)
                    {
                        // RMB purchases credit Count diamonds at once with sync_now true, with no
                        // balance check.
                        AddDiamond(tribe.ID, gdata.Count, MoneyEventEnum.PayRMB, true);
                        ret = new Dictionary<int, int>();
                        ret[gdata.Type] = gdata.Count;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Spins the prize table count times and returns the IDs of the table rows drawn, applying
        /// each prize. Free spins come from table type 1 and paid spins from type 0.
        /// </summary>
        [SubmitMethod(ProtoID = 11014, UpdateTribe = false)]
        public List<int> RunTable(int tribeinstid, bool isfree, int count)
        {
            List<int> items = new List<int>();
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                GoodsData gdata = null;
                bool isok = false;
                if (isfree)
                {
                    // A free spin is allowed once per day, judged by LastLoginTime, and is always
                    // a single spin whatever count was passed.
                    isok = CommonManager.Instance.CheckNotToday(tribe.LastLoginTime);
                    if (isok)
                    {
                        count = 1;
                    }
                }
                else
                {
                    // A paid spin bundle is the goods row for the RunTable type with that count;
                    // its diamond price is checked now and charged after the spins.
                    gdata = LocalDataManager.Instance.DataBank.GetGoodsDataByTypeAndCount(ProductTypeEnum.RunTable, count);
                    isok = (gdata != null && tribe.Diamond >= gdata.Price);
                }
               
                if (isok)
                {
                    int type = isfree ? 1 : 0;
                    List<TableItemData> tablelist = LocalDataManager.Instance.DataBank.TableItemDB.GetDataListByKey("Type", type);
                    if (tablelist.Count > 0)
                    {
                        // Seeds come from the current millisecond plus the tribe ID, then add
                        // count and the spin index so each spin in one call gets its own
                        // generator.
                        int initvalue = CommonManager.Instance.CurDateTime.Millisecond + tribeinstid;
                        int totalweight = 0;
                        for (int i = 0; i < tablelist.Count; i++)
                        {
                            totalweight += tablelist[i].Weight;
                        }
                        // Weighted draw: each row owns a band of width Weight. Example: weights
                        // 10, 30, 60 give total 100; rnum 35 fails 0 to 10, falls in 10 to 40 and
                        // picks the second row.
                        for (int i = 0; i < count; i++)
                        {
                            Random rd = new Random(initvalue + count + i);
                            int rnum = rd.Next(0, totalweight);
                            int oldv = 0;
                            for (int j = 0; j < tablelist.Count; j++)
                            {
                                TableItemData titem = tablelist[j];
                                if (rnum >= oldv)
                                {
                                    int newv = oldv + titem.Weight;
                                    if (rnum < newv)
                                    {
                                        items.Add(titem.ID);
                                        // ItemID is read as a product type and ItemCount as the
                                        // amount; other types are recorded in the result but grant
                                        // nothing.
                                        ProductTypeEnum mtype = (ProductTypeEnum)titem.ItemID;
                                        if (mtype == ProductTypeEnum.Diamond)
                                        {
                                            AddDiamond(tribe.ID, titem.ItemCount, MoneyEventEnum.Table, false);
                                        }
                                        else if (mtype == ProductTypeEnum.Money)
                                        {
                                            AddMoney(tribe.ID, titem.ItemCount, MoneyEventEnum.Table, false);
                                        }
                                        else if (mtype == ProductTypeEnum.Power)
                                        {
                                            tribe.Power += titem.ItemCount;
                                        }
                                        else if (mtype == ProductTypeEnum.Fans)
                                        {
                                            tribe.Fans += titem.ItemCount;
                                        }
                                        break;
                                    }
                                    oldv = newv;
                                }
                            }
                        }
                        if (isfree)
                        {
                            // The free spin stamps LastLoginTimeOA, which is the field the
                            // once-per-day check reads.
                            tribe.LastLoginTimeOA = CommonManager.Instance.CurDateTimeOA;
                        }
                        else
                        {
                            UseDiamond(tribe.ID, gdata.Price, MoneyEventEnum.Table, false);
                        }
                        tribe.TriggerNotify();
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// For a tribe above grade 1, drops one grade and zeroes money, then advances the day
        /// without paying salary. This lets a week rollover that failed for lack of money go
        /// through.
        /// </summary>
        [SubmitMethod(ProtoID = 11015)]
        public TribeInst DownGradeToPayDebt(int tribeinstid)
        {
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                if (tribe.Grade > 1)
                {
                    tribe.ModifyLocked(delegate()
                    {
                        tribe.Grade--;
                        tribe.Money = 0;
                    }
                    );
                    DoGoNextDay(tribe, false);
                }
            }
            
            return tribe;
        }

        /// <summary>
        /// If the tribe has no NoMoney share event yet, bumps ShareMask and zeroes money, then
        /// advances the day without salary, like DownGradeToPayDebt but without losing a grade.
        /// </summary>
        [SubmitMethod(ProtoID = 11016)]
        public TribeInst ShareToPayDebt(int tribeinstid)
        {
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                if (!tribe.HasShareEvent( ShareEventEnum.NoMoney))
                {
                    tribe.ModifyLocked(delegate()
                    {
                        tribe.ShareMask++;
                        tribe.Money = 0;
                    }
                    );
                    DoGoNextDay(tribe, false);
                }
            }

            return tribe;
        }

        /// <summary>
        /// Adds one power per AddPowerPerSecs elapsed since AddPowerTime, capped at the grade's
        /// MaxPower. Example: 300 seconds per point and 1000 seconds elapsed gives 3; at power 98
        /// of 100 only 2 are added.
        /// </summary>
        [SubmitMethod(ProtoID = 11017)]
        public TribeInst TryAddPowerByTime(int tribeinstid)
        {
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                TribeGradeGrowthData gdata = LocalDataManager.Instance.DataBank.TribeGradeGrowthDB.GetDataByKey(tribe.Grade);
                if (gdata != null)
                    if (tribe.Power < gdata.MaxPower)
                    {
                        double secsper=CommonManager.Instance.CompareDateTime(tribe.AddPowerTime).TotalSeconds;
                        int val=(int)Math.Floor(secsper/CommonManager.Instance.MyCommonData.AddPowerPerSecs);
                        if (val > 0)
                        {
                            // The cap is applied before moving the clock, so the clock only
                            // advances for the points actually added.
                            if (val > gdata.MaxPower - tribe.Power)
                                val = gdata.MaxPower - tribe.Power;

                            // The clock moves forward by exactly the seconds used, here 2 × 300 =
                            // 600, so the remaining 400 seconds count toward the next point.
                            double addtime=tribe.AddPowerTime.AddSeconds(val * CommonManager.Instance.MyCommonData.AddPowerPerSecs).ToOADate();
                            tribe.ModifyLocked(delegate()
                            {
                                tribe.Power += val;
                                tribe.AddPowerTimeOA = addtime;
                            }
                            );
                        }
                    }
            }
            return tribe;
        }

        /// <summary>
        /// Renames the tribe and its team. A tribe whose name was empty is added to TribeRankHelper
        /// first, so a first naming also enters it there.
        /// </summary>
        [SubmitMethod(ProtoID = 11018)]
        public TribeInst ChangeTribeName(int tribeinstid,string tname)
        {
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            if (tribe != null)
            {
                if (string.IsNullOrEmpty(tribe.Name))
                {
                    TribeRankHelper.Append(tribe);
                }
                tribe.Name = tname;
                tribe.TriggerNotify();
                TeamInst tinst = TeamInfo.Instance.GetInst(tribe.TeamInstID);
                tinst.Name = tname;
                tinst.TriggerNotify();
            }
            return tribe;
        }

        #endregion
    }

}
