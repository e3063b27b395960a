/*
 * Keeps the events of a simulated match in a per-match cache, and generates them tick by tick from
 * team attributes, match totals and morale. CalcMatchProcess drives a run: it resets or resumes
 * the match's running totals, then loops in 60-second ticks, turning growth in economy, kills and
 * towers into events until a winner is set or a stop rule fires. Every event goes through
 * CreateMatchProgInst, which snapshots the match totals at that moment and stores the event, while
 * the caller appends its ID to match.ProgInstIDList. The readers rebuild event lists in that ID
 * order. Simulation and event creation happen only when CommonManager reports a server.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Cache.Generic;
using PriroNex.Model;
using System.Diagnostics;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using ZyGames.Framework.Common.Log;
using ZyGames.Framework.Collection;

namespace PriroNex.Control {
    /// <summary>
    /// 是一个关于比赛过程的类
    /// </summary>
    public class MatchProgInfo {

        /// <summary>
        /// Guards the one-time creation of the shared instance.
        /// </summary>
        private static object m_lock_inst = new object();
        private static MatchProgInfo m_instance;
        /// <summary>
        /// Event store, read by GetInst with the match ID as a string plus the event and match IDs;
        /// CreateMatchProgInst also draws new event IDs from it.
        /// </summary>
        private PersonalCacheStruct<MatchProgInst> m_cache;

        public MatchProgInfo() {
            m_cache = new PersonalCacheStruct<MatchProgInst>();
        }

        /// <summary>
        /// Lazy singleton with double-checked locking: the outer test skips the lock once the
        /// instance exists, and the inner test stops two threads that both saw null from building
        /// two instances.
        /// </summary>
        public static MatchProgInfo Instance {
            get {
                if (m_instance == null) {
                    lock (m_lock_inst) {
                        if (m_instance == null) {
                            m_instance = new MatchProgInfo();
                        }
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Stores or replaces the event through the cache's add-or-update.
        /// </summary>
        public void UpdateInst(MatchProgInst inst) {
            m_cache.AddOrUpdate(inst);
        }

        /// <summary>
        /// Callers treat a null result as "no such event".
        /// </summary>
        public MatchProgInst GetInst(int matchinstid, int instid) {
            MatchProgInst inst = m_cache.FindKey(matchinstid.ToString(), instid, matchinstid);
            return inst;
        }

        /// <summary>
        /// Returns events in the order of match.ProgInstIDList, which is the order CalcMatchProcess
        /// appended them. IDs whose event is not found are skipped, so the result can be shorter
        /// than the ID list.
        /// </summary>
        public List<MatchProgInst> GetAllDataListByMatch(MatchInst match) {
            List<MatchProgInst> result = new List<MatchProgInst>();
            for (int i = 0; i < match.ProgInstIDList.Count; i++) {
                MatchProgInst inst = Instance.GetInst(match.ID, match.ProgInstIDList[i]);
                if (inst != null) {
                    result.Add(inst);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false when the event is not found; otherwise returns the cache's delete result.
        /// The match's ID list is not touched here, so callers must clear it themselves, as
        /// CalcMatchProcess does on Start and Skip.
        /// </summary>
        public bool DeleteInst(int matchinstid, int instid) {
            bool result = false;
            MatchProgInst inst = this.GetInst(matchinstid, instid);
            if(inst != null) {
                result = m_cache.Delete(inst);
            }
            return result;
        }

        /// <summary>
        /// 产生一个比赛过程信息实例
        /// </summary>
        private MatchProgInst CreateMatchProgInst(MatchInst match, MatchProgStepEnum step, MatchProgTypeEnum mtype, int protoid, int secs, int teamid, int playerid, int tarplayerid) {
            // Only the server creates events; anywhere else null is returned and no ID is drawn.
            MatchProgInst result = null;
            if (CommonManager.Instance.IsServer) {
                // Each event copies the match totals pair by pair, so readers see the score as it
                // stood at that event. Callers update the totals before calling, so the snapshot
                // already includes the event's own change. A missing total becomes a zero pair.
                result = new MatchProgInst() {
                    ID = (int)m_cache.GetNextNo(false),
                    MatchInstID = match.ID,
                    CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                    Type = (int)mtype,
                    ProtoID = protoid,
                    TimeSecs = secs,
                    TeamInstID = teamid,
                    PlayerInstID = playerid,
                    TarPlayerInstID = tarplayerid,
                    PointEco = match.PointEco != null ? new CacheList<int>() { match.PointEco[0], match.PointEco[1] } : new CacheList<int>() { 0, 0 },
                    PointKill = match.PointKill != null ? new CacheList<int>() { match.PointKill[0], match.PointKill[1] } : new CacheList<int>() { 0, 0 },
                    PointTower = match.PointTower != null ? new CacheList<int>() { match.PointTower[0], match.PointTower[1] } : new CacheList<int>() { 0, 0 },
                    Routes = new CacheList<int>() { 0, 0, 0, 0, 0, 0 },
                    PlayerKill = new CacheDictionary<int, int>(),
                    FinalMomentum = 1
                };

                // On Start, and on SecondHalf while the match share is under 0.991, each event
                // records team 0's share of total morale and writes it back to the match. For
                // example, Momentums 30 and 20 give 30 / 50 = 0.6. On other steps the event keeps
                // FinalMomentum 1 and the match value is left alone.
                if (step == MatchProgStepEnum.Start || (step == MatchProgStepEnum.SecondHalf && match.FinalMomentum < 0.991f)) {
                    float ftotalmomentum = 0;
                    for (int i = 0; i < match.Momentums.Count; i++) {
                        ftotalmomentum += match.Momentums[i];
                    }
                    // With zero total morale the share is undefined, so the event keeps 1 and the
                    // match keeps its old value.
                    if (ftotalmomentum > 0) {
                        result.FinalMomentum = match.Momentums[0] / ftotalmomentum;
                        match.FinalMomentum = result.FinalMomentum;
                        match.TriggerNotify();
                    }
                }
                if (match.Routes != null) {
                    for (int i = 0; i < match.Routes.Count; i++) {
                        // Copies slot by slot into the six-slot list built above.
                        result.Routes[i] = match.Routes[i];
                    }
                }
                // Copies each count into the event's own dictionary, so later kills do not alter
                // this snapshot.
                if (match.PlayerKill != null) {
                    foreach (KeyValuePair<int, int> kv in match.PlayerKill) {
                        result.PlayerKill[kv.Key] = kv.Value;
                    }
                }
                // Stored at once; the caller only has to add the ID to the match's list.
                m_cache.Add(result);
            }
            return result;
        }

        /// <summary>
        /// step chooses between resetting and resuming, and decides which teams act. teaminstid is
        /// the acting team. mtype Home forces a win; in LittleGame, Eco, Kill or Tower picks the
        /// total that mvalue is added to. Returns the events this call created, in creation order.
        /// The match object is changed throughout the run.
        /// </summary>
        public List<MatchProgInst> CalcMatchProcess(MatchInst match, MatchProgStepEnum step, int teaminstid, MatchProgTypeEnum mtype, int mvalue) {
            Stopwatch sw = Stopwatch.StartNew();
            List<MatchProgInst> result = new List<MatchProgInst>();
            CommonData cdata = CommonManager.Instance.MyCommonData;
            // In these cases nothing happens, and the match state is left unchanged.
            if (match == null || !CommonManager.Instance.IsServer || cdata == null) {
                return result;
            }
            match.State = (int)MatchStateEnum.State_Stop;
            // Base seed is the current millisecond plus the match ID. Each pick below builds a
            // fresh Random from this seed plus a fixed offset, so picks are repeatable for a given
            // seed but differ between calls.
            int nrandomseed = CommonManager.Instance.CurDateTime.Millisecond + match.ID;
            int nsteamindex = 0;
            // The acting team's slot: any teaminstid that is not in slot 1 counts as slot 0.
            if (match.TeamList[1] == teaminstid) {
                nsteamindex = 1;
            }
            int nsteamindexother = nsteamindex == 0 ? 1 : 0;
            int ncaltimesecs = 0;

            // Existing events, used either to wipe the match (Start, Skip) or to find the time to
            // resume from.
            List<MatchProgInst> progs = this.GetAllDataListByMatch(match);
            
            if (step == MatchProgStepEnum.Start || step == MatchProgStepEnum.Skip) {
                #region 清空相关数据
                // Start (the first half) and Skip begin the match: every stored event of it is
                // wiped before the totals and the morale are reset, so it begins from nothing.
                if (progs != null && progs.Count > 0) {
                    for (int i = 0; i < progs.Count; i++) {
                        this.DeleteInst(match.ID, progs[i].ID);
                    }
                }
                // Cleared after the deletes so that the ID list matches the emptied cache.
                match.ProgInstIDList.Clear();
                match.Winner = 0;
                match.PointEco = new CacheList<int>() { 0, 0 };
                match.PointKill = new CacheList<int>() { 0, 0 };
                match.PointTower = new CacheList<int>() { 0, 0 };
                match.DeltaEco.Clear();
                match.Routes = new CacheList<int>() { 0, 0, 0, 0, 0, 0 };
                match.PlayerKill.Clear();
                // A 0.5 share and equal InitPoint morale give every team an even start.
                match.FinalMomentum = 0.5f;
                for (int i = 0; i < match.Momentums.Count; i++) {
                    match.Momentums[i] = LocalDataManager.Instance.DataBank.MyMoraleData.InitPoint;
                }
                #endregion
            } else {
                #region 获取相关信息
                // Resuming: rebuilds team 1's morale so team 0's share equals the stored
                // FinalMomentum. For example, FinalMomentum 0.6 and Momentums[0] 30 give
                // Momentums[1] = 0.4 * 30 / 0.6 = 20, and 30 / 50 = 0.6.
                match.Momentums[1] = (1.0f - match.FinalMomentum) * match.Momentums[0] / match.FinalMomentum;
                if (progs != null && progs.Count > 0) {
                    // The clock resumes from the last stored event's time, which relies on
                    // ProgInstIDList being in time order.
                    ncaltimesecs = progs[progs.Count - 1].TimeSecs;
                }
                #endregion
            }

            TribeInst mytribeinst = match.TribeInstID > 0 ? TribeInfo.Instance.GetInst(match.TribeInstID) : null;
            // True when the acting team is the team of the match's tribe. This enables the talk
            // effect and the Start stop rules below.
            bool ismytribeteam = mytribeinst != null && mytribeinst.TeamInstID == teaminstid;

            #region 产生赛事战队相关的数据
            List<int> mytotalattribs = new List<int>();
            List<Dictionary<int, int>> mytotalteamattribsdic = new List<Dictionary<int, int>>();
            List<float[]> mytotalteamrates = new List<float[]>();
            List<List<PlayerInst>> playerlistlist = new List<List<PlayerInst>>();
            for (int i = 0; i < match.TeamList.Count; i++) {
                int teamid = match.TeamList[i];
                PlayerInstData pdata = PlayerInfo.Instance.GetPlayerListByTeam(teamid, true);
                playerlistlist.Add(pdata.DataList);
                // AttribPlus is applied only to the acting team's attributes.
                int[] plusarr = teamid == teaminstid ? match.AttribPlus.ToArray() : null;
                Dictionary<int, int> tdic = TeamInfo.Instance.GetTeamAttribs(teamid, 1.0f, plusarr);
                mytotalteamattribsdic.Add(tdic);
                mytotalteamrates.Add(new float[] { 0, 0, 0, 0 });
                int tcount = 0;
                // The attribute sum becomes the weight total that GetRandomPlayer rolls against
                // for this team.
                foreach (KeyValuePair<int, int> kv in tdic) {
                    tcount += kv.Value;
                }
                mytotalattribs.Add(tcount);
            }
            // For attribute keys 0 to 3, team 0's rate is its value over team 1's, and team 1 is
            // fixed at 1 as the baseline. For example, 120 against 100 gives team 0 a rate of 1.2.
            // In the formulas below, index 0 goes with the Intel factors, 1 with Reaction, 2 with
            // EcoGrowRate and 3 with Team.
            for (int i = 0; i < 4; i++) {
                float fval = mytotalteamattribsdic[0][i] / (float)mytotalteamattribsdic[1][i];
                mytotalteamrates[0][i] = fval;
                mytotalteamrates[1][i] = 1;
            }
            #endregion

            #region 处理舌战群儒的动量影响
            // The talk effect applies after the share rebuild above, so it shifts the second-half
            // balance. A positive Rate cuts the acting team's morale: 0.2 turns 50 into 40. A
            // negative Rate cuts the opponent's: -0.2 turns 50 into 40.
            if (ismytribeteam && match.TalkID > 0 && step == 
                MatchProgStepEnum.SecondHalf) {
                MatchTalkData talk = LocalDataManager.Instance.DataBank.MatchTalkDB.GetDataByKey(match.TalkID);
                if (talk != null) {
                    if (talk.Rate > 0f) {
                        match.Momentums[nsteamindex] *= (1 - talk.Rate);
                    } else if (talk.Rate < 0f) {
                        match.Momentums[nsteamindexother] *= (1 + talk.Rate);
                    }
                }
            }
            #endregion

            #region 获取相关预处理数据
            // Event templates are fetched once per type. Each pick chooses one at random, and its
            // Need is how much growth that event consumes.
            List<MatchEventData> ecolist = LocalDataManager.Instance.DataBank.MatchEventDB.GetDataListByKey("Type", (int)MatchEventTypeEnum.EventType_Eco);
            List<MatchEventData> killlist = LocalDataManager.Instance.DataBank.MatchEventDB.GetDataListByKey("Type", (int)MatchEventTypeEnum.EventType_Kill);
            List<MatchEventData> towerlist = LocalDataManager.Instance.DataBank.MatchEventDB.GetDataListByKey("Type", (int)MatchEventTypeEnum.EventType_Tower);
            List<MatchEventData> endlist = LocalDataManager.Instance.DataBank.MatchEventDB.GetDataListByKey("Type", (int)MatchEventTypeEnum.EventType_GameResult);
            #endregion
            // Home skips the simulation: the acting team wins, at most one game-result event is
            // stored at the resumed time, and no totals change.
            if (mtype == MatchProgTypeEnum.Home) {
                #region 处理推掉基地事件，添加相应事件信息，并直接返回
                // Set even when no result template exists, so the match can end without an event.
                match.Winner = teaminstid;
                if (endlist != null && endlist.Count > 0) {
                    Random r = new Random(nrandomseed + 1456);
                    int ni = r.Next(0, endlist.Count);
                    MatchEventData data = endlist[ni];
                    List<PlayerInst> atklist = playerlistlist[nsteamindex];
                    List<PlayerInst> deflist1 = nsteamindex == 0 ? playerlistlist[1] : playerlistlist[0];
                    // These picks are uniform, unlike the attribute-weighted GetRandomPlayer used
                    // everywhere else.
                    int nplayerid = atklist[new Random(nrandomseed + 3).Next(0, atklist.Count)].ID;
                    int ntarplayerid = deflist1[new Random(nrandomseed + 33).Next(0, deflist1.Count)].ID;
                    // Reaching the base is recorded under the Home type, with the picked
                    // game-result event.
                    MatchProgInst inst1 = CreateMatchProgInst(match, step, MatchProgTypeEnum.Home, data.ID, ncaltimesecs, teaminstid, nplayerid, ntarplayerid);
                    result.Add(inst1);
                    match.ProgInstIDList.Add(inst1.ID);
                }
                #endregion
            } else {
                #region 处理事件信息，添加相应事件信息，如果返回则跳出
                // weaklist[i] counts team i's towers beyond what its three route slots hold:
                // PointTower minus the sum of Routes[i*3] to Routes[i*3+2]. It is 0 on a fresh
                // start; on resume it rebuilds the overflow from the stored totals.
                int[] weaklist = new int[] { 0, 0 };
                for (int i = 0; i < 2; i++) {
                    int ncount = 0;
                    int idx = i * 3;
                    for (int j = idx; j < idx + 3; j++) {
                        ncount += match.Routes[j];
                    }
                    weaklist[i] = match.PointTower[i] - ncount;
                }

                int ntimejmp = 60;      //时间跳跃步长（秒）
                if (step == MatchProgStepEnum.Skip) {
                    ntimejmp = 60;
                }

                // Each pass is one tick. The loop ends when a winner is set, or through the breaks
                // below for LittleGame and the tribe Start rules.
                while (match.Winner == 0) {
                    // The seed moves every tick so that picks differ between ticks.
                    nrandomseed += 1;
                    #region 改变时间
                    // LittleGame leaves the clock alone; its changes come from mvalue, not from
                    // time.
                    if (step != MatchProgStepEnum.LittleGame) {
                        ncaltimesecs += ntimejmp;
                    }
                    // Events in this tick get times after neventsecs and before nnexttick.
                    // neventsecs advances with each recorded event, so times within a tick only
                    // increase. For example, ncaltimesecs 120 gives a window ending at 180.
                    int nnexttick = ncaltimesecs + ntimejmp;
                    int neventsecs = ncaltimesecs;
                    #endregion

                    for (int i = 0; i < 2; i++) {
                        int teaminst = match.TeamList[i];
                        int nteamindex = i;
                        int nteamindexother = i == 0 ? 1 : 0;
                        // Once team 0 wins during a tick, team 1 does not act.
                        if (match.Winner > 0) {
                            break;
                        }
                        if (step == MatchProgStepEnum.LittleGame && teaminst != teaminstid) {
                            continue;
                        }
                        // After a second-half share of at least 0.991, only the acting team plays
                        // on.
                        if (step == MatchProgStepEnum.SecondHalf && match.FinalMomentum >= 0.991f && teaminst != teaminstid) {
                            continue;
                        }

                        #region 计算当前队伍和更新数据
                        int ndeltaeco = 0;
                        int ndeltakill = 0;

                        List<PlayerInst> playerlist = playerlistlist[i];
                        List<PlayerInst> otherplayerlist = i == 0 ? playerlistlist[1] : playerlistlist[0];

                        // In LittleGame the target is the current total plus mvalue, but only for
                        // the acting team and the matching mtype. Other steps compute the target
                        // from elapsed time alone, so growth not committed in this tick reappears
                        // in the next tick's delta.
                        int necotmp = match.PointEco[i];

                        if (step == MatchProgStepEnum.LittleGame) {
                            if (mtype == MatchProgTypeEnum.Eco) {
                                if (teaminst == teaminstid) {
                                    necotmp += mvalue;
                                }
                            }
                        } else {
                            // Grows with elapsed seconds, scaled by the team rates; because team
                            // 1's rates are all 1, team 0's attribute ratios scale its growth.
                            necotmp = (int)Math.Floor(ncaltimesecs * cdata.EcoGrowRate * mytotalteamrates[i][2] * (cdata.EcoReactionRate * mytotalteamrates[i][1] + cdata.EcoIntelRate * mytotalteamrates[i][0]) + cdata.EcoTimeRate * ncaltimesecs);
                        }
                        if (necotmp > match.PointEco[i]) {
                            ndeltaeco = necotmp - match.PointEco[i];
                        }
                        int nkilltmp = match.PointKill[i];
                        if (step == MatchProgStepEnum.LittleGame) {
                            if (mtype == MatchProgTypeEnum.Kill) {
                                if (teaminst == teaminstid) {
                                    nkilltmp += mvalue;
                                }
                            }
                        } else {
                            // Uses this tick's eco target. ndeltakill becomes a budget that tower
                            // events and kill events share.
                            nkilltmp = (int)Math.Floor(ncaltimesecs * cdata.KillReacRate * mytotalteamrates[i][1] * (cdata.KillTeamRate * mytotalteamrates[i][3] + cdata.KillIntelRate * mytotalteamrates[i][0]) + cdata.KillEcoRate * necotmp);
                        }
                        if (nkilltmp > match.PointKill[i]) {
                            ndeltakill = nkilltmp - match.PointKill[i];
                        }
                        int ntowertmp = match.PointTower[i];
                        if (step == MatchProgStepEnum.LittleGame) {
                            if (mtype == MatchProgTypeEnum.Tower) {
                                if (teaminst == teaminstid) {
                                    ntowertmp += mvalue;
                                }
                            }
                        } else{
                            // Uses the committed kill total, not the kill target computed above.
                            ntowertmp = (int)Math.Floor(ncaltimesecs * cdata.TowTeamRate * mytotalteamrates[i][3] * (cdata.TowIntelRate * mytotalteamrates[i][0] + cdata.TowReacRate * mytotalteamrates[i][1]) + cdata.TowKillRate * match.PointKill[i]);
                        }
                        if (ntowertmp > match.PointTower[i]) {
                            int ncountn = ntowertmp - match.PointTower[i];
                            // Each new tower is committed one at a time, whether or not an event
                            // is recorded: count, TowerPoint morale, then a route slot.
                            for (int j = 0; j < ncountn; j++) {
                                match.PointTower[i] = match.PointTower[i] + 1;

                                match.Momentums[i] += LocalDataManager.Instance.DataBank.MyMoraleData.TowerPoint;

                                // Picks one of this team's three route slots. A slot holds up to 3
                                // towers; a tower that lands on a full slot adds to weaklist
                                // instead.
                                int indexoftower = i * 3 + new Random(nrandomseed + neventsecs + i + 3245).Next(0, 3);
                                if (match.Routes[indexoftower] < 3) {
                                    match.Routes[indexoftower] = match.Routes[indexoftower] + 1;
                                } else {
                                    weaklist[i] = weaklist[i] + 1;
                                    // The third overflow tower wins: with weaklist at 2, one more
                                    // tower on a full route sets Winner.
                                    if (weaklist[i] >= 3) {
                                        match.Winner = teaminst;

                                        if (endlist != null && endlist.Count > 0) {
                                            Random r = new Random(nrandomseed + i + neventsecs + 4256);
                                            int ni = r.Next(0, endlist.Count);
                                            MatchEventData data = endlist[ni];
                                            // Skip commits the win but records no event.
                                            if (step != MatchProgStepEnum.Skip) {
                                                int nplayerid = GetRandomPlayer(playerlist, mytotalattribs[i], nrandomseed + i + neventsecs + data.ID + 3).ID;
                                                int ntarplayerid = GetRandomPlayer(otherplayerlist, mytotalattribs[nteamindexother], nrandomseed + i + neventsecs + data.ID + 33).ID;
                                                neventsecs = GetNextTime(nrandomseed + neventsecs + i + 4354, neventsecs, nnexttick);
                                                MatchProgInst inst1 = CreateMatchProgInst(match, step, MatchProgTypeEnum.Home, data.ID, neventsecs, teaminst, nplayerid, ntarplayerid);
                                                result.Add(inst1);
                                                match.ProgInstIDList.Add(inst1.ID);
                                            }
                                        }
                                    }
                                }

                                if (match.Winner == 0) {
                                    // A tower event is recorded only when the kill budget covers
                                    // the picked template's Need, and it uses that part of the
                                    // budget, leaving less for kill events.
                                    if (towerlist != null && towerlist.Count > 0) {
                                        Random r = new Random(nrandomseed + i + neventsecs + 567);
                                        int ni = r.Next(0, towerlist.Count);
                                        MatchEventData data = towerlist[ni];
                                        if (ndeltakill >= data.Need) {
                                            ndeltakill -= data.Need;
                                            if (step != MatchProgStepEnum.Skip) {
                                                int nplayerid = GetRandomPlayer(playerlist, mytotalattribs[i], nrandomseed + i + neventsecs + data.ID + 3).ID;
                                                int ntarplayerid = GetRandomPlayer(otherplayerlist, mytotalattribs[nteamindexother], nrandomseed + i + neventsecs + data.ID + 33).ID;
                                                neventsecs = GetNextTime(nrandomseed + neventsecs + i + 454, neventsecs, nnexttick);
                                                MatchProgInst inst1 = CreateMatchProgInst(match, step, MatchProgTypeEnum.Tower, data.ID, neventsecs, teaminst, nplayerid, ntarplayerid);
                                                result.Add(inst1);
                                                match.ProgInstIDList.Add(inst1.ID);
                                            }
                                        }
                                    }
                                } else {
                                    // Stops placing further towers once a winner is set.
                                    if (match.Winner > 0) {
                                        break;
                                    }
                                    if (ismytribeteam && step == MatchProgStepEnum.Start) {
                                        if (nsteamindexother == i) {
                                            if (weaklist[i] == 2) {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (match.Winner == 0) {
                            // Eco and kill events happen only while nobody has won.
                            if (ndeltaeco > 0 && ecolist != null && ecolist.Count > 0) {
                                Random r = new Random(nrandomseed + i + neventsecs + 123);
                                int ni = r.Next(0, ecolist.Count);
                                MatchEventData data = ecolist[ni];
                                // Eco is committed only when the picked template's Need fits the
                                // growth; otherwise PointEco stays and the growth is retried next
                                // tick. Morale gains delta / ByEco: a delta of 50 with ByEco 25
                                // adds 2.
                                if (ndeltaeco >= data.Need) {
                                    match.PointEco[i] = necotmp;
                                    match.Momentums[i] += (float)ndeltaeco / LocalDataManager.Instance.DataBank.MyMoraleData.ByEco;
                                    if (step != MatchProgStepEnum.Skip) {
                                        int nplayerid = GetRandomPlayer(playerlist, mytotalattribs[i], nrandomseed + i + neventsecs + data.ID + 3).ID;
                                        int ntarplayerid = GetRandomPlayer(otherplayerlist, mytotalattribs[nteamindexother], nrandomseed + i + neventsecs + data.ID + 33).ID;
                                        neventsecs = GetNextTime(nrandomseed + neventsecs + i + 314, neventsecs, nnexttick);
                                        MatchProgInst inst1 = CreateMatchProgInst(match, step, MatchProgTypeEnum.Eco, data.ID, neventsecs, teaminst, nplayerid, ntarplayerid);
                                        result.Add(inst1);
                                        match.ProgInstIDList.Add(inst1.ID);
                                    }
                                }
                            }

                            if (ndeltakill > 0 && killlist != null && killlist.Count > 0) {
                                // Up to three kill attempts per tick. Each success adds the
                                // template's Need, not the whole delta, to PointKill, credits that
                                // many kills to the picked player and adds KillPoint morale. A
                                // failed attempt still uses one of the three tries.
                                for (int j = 0; ndeltakill > 0 && j < 3; j++) {
                                    Random r = new Random(nrandomseed + i + neventsecs + 245);
                                    int ni = r.Next(0, killlist.Count);
                                    MatchEventData data = killlist[ni];

                                    if (ndeltakill >= data.Need) {
                                        ndeltakill -= data.Need;
                                        // Players are picked even on Skip, because per-player kill
                                        // counts are kept there too.
                                        int nplayerid = GetRandomPlayer(playerlist, mytotalattribs[i], nrandomseed + i + neventsecs + 123).ID;
                                        int ntarplayerid = GetRandomPlayer(otherplayerlist, mytotalattribs[nteamindexother], nrandomseed + i + neventsecs + 2433).ID;
                                        if (match.PlayerKill.ContainsKey(nplayerid)) {
                                            match.PlayerKill[nplayerid] += data.Need;
                                        } else {
                                            match.PlayerKill[nplayerid] = data.Need;
                                        }

                                        match.PointKill[i] += data.Need;
                                        match.Momentums[i] += LocalDataManager.Instance.DataBank.MyMoraleData.KillPoint;
                                        if (step != MatchProgStepEnum.Skip) {
                                            neventsecs = GetNextTime(nrandomseed + i + neventsecs + 1334, neventsecs, nnexttick);
                                            MatchProgInst inst1 = CreateMatchProgInst(match, step, MatchProgTypeEnum.Kill, data.ID, neventsecs, teaminst, nplayerid, ntarplayerid);
                                            result.Add(inst1);
                                            match.ProgInstIDList.Add(inst1.ID);
                                        }
                                    }
                                }
                            }
                        }
                        
                        #endregion
                        // Morale decays by 60 * ReducePerSec per tick for each team that acts.
                        // Reaching zero clamps it to 0 and gives the win to the other team.
                        match.Momentums[i] -= ntimejmp * LocalDataManager.Instance.DataBank.MyMoraleData.ReducePerSec;
                        if (match.Momentums[i] <= 0) {
                            match.Momentums[i] = 0;
                            match.Winner = match.TeamList[nteamindexother];
                            List<MatchEventData> momentumwinlist = LocalDataManager.Instance.DataBank.MatchEventDB.GetDataListByKey("Type", (int)MatchEventTypeEnum.EventType_MomentunWin);
                            // Unlike other events, the MomentunWin event is recorded on Skip as
                            // well; its acting player comes from the winning team.
                            if (momentumwinlist != null && momentumwinlist.Count > 0) {
                                int nplayerid = GetRandomPlayer(otherplayerlist, mytotalattribs[nteamindexother], nrandomseed + i + neventsecs + 423).ID;
                                int ntarplayerid = GetRandomPlayer(playerlist, mytotalattribs[i], nrandomseed + i + neventsecs + 4433).ID;

                                Random r = new Random(nrandomseed + i + neventsecs + 1245);
                                int ni = r.Next(0, momentumwinlist.Count);
                                MatchEventData data = momentumwinlist[ni];

                                MatchProgInst inst1 = CreateMatchProgInst(match, step, MatchProgTypeEnum.MomentunWin, data.ID, neventsecs, match.TeamList[nteamindexother], nplayerid, ntarplayerid);
                                result.Add(inst1);
                                match.ProgInstIDList.Add(inst1.ID);
                            }
                        }
                    }

                    #region 是否跳出循环
                    // LittleGame runs a single pass.
                    if (step == MatchProgStepEnum.LittleGame) {
                        break;
                    }
                    // For the tribe's team on Start, the run halts when the opponent has two
                    // overflow towers, when 500 events exist, or when the acting team's morale
                    // share falls below 0.3 (for example 20 of 80 is 0.25). It then adds a Game
                    // marker event with proto 0 and no players, timed at this tick's last event
                    // time.
                    if (ismytribeteam && step == MatchProgStepEnum.Start) {
                        if (weaklist[nsteamindexother] == 2 || result.Count >= 500) {
                            MatchProgInst inst = CreateMatchProgInst(match, step, MatchProgTypeEnum.Game, 0, neventsecs, teaminstid, 0, 0);
                            result.Add(inst);
                            match.ProgInstIDList.Add(inst.ID);
                            break;
                        } else {
                            float ftmp = 0;
                            for (int i = 0; i < match.Momentums.Count; i++) {
                                ftmp += match.Momentums[i];
                            }
                            if (ftmp > 0 && match.Momentums[nsteamindex] / ftmp < 0.3f) {
                                MatchProgInst inst = CreateMatchProgInst(match, step, MatchProgTypeEnum.Game, 0, neventsecs, teaminstid, 0, 0);
                                result.Add(inst);
                                match.ProgInstIDList.Add(inst.ID);
                                break;
                            }
                        }
                    }
                    #endregion
                }
                #endregion
            }
            // After a second half in which the acting team held at least a 0.991 share, morale is
            // fixed at 100 for it and 0 for the opponent.
            if (step == MatchProgStepEnum.SecondHalf && match.FinalMomentum >= 0.991f) {
                match.Momentums[nsteamindex] = 100f;
                match.Momentums[nsteamindexother] = 0;
            }
            // Notifies once after all changes, including the early Home case.
            match.TriggerNotify();
            sw.Stop();
            CommonManager.DebugLog("CalcMatchProcess.ID=" + match.ID + ", day=" + match.Day + ", step=" + step.ToString() + ", win=" + match.Winner
                        + ", datas=" + result.Count + ", milli=" + sw.ElapsedMilliseconds);
            return result;
        }

        /// <summary>
        /// Picks an event time strictly after eventsec; the bounds are absolute seconds. When
        /// eventsec + 1 is below half of nextsecs, the pick falls in [eventsec + 1, nextsecs / 2);
        /// otherwise it falls in [eventsec + 1, nextsecs) if there is room; failing both, eventsec
        /// is returned. For example, eventsec 120 with nextsecs 180 lies in 121..179, and eventsec
        /// 179 returns 179.
        /// </summary>
        private int GetNextTime(int seed, int eventsec, int nextsecs) {
            int neventsecs = eventsec;
            if (eventsec + 1 < nextsecs / 2) {
                Random r = new Random(seed);
                neventsecs = r.Next(eventsec + 1, nextsecs / 2);
            } else if (eventsec + 1 < nextsecs) {
                Random r = new Random(seed);
                neventsecs = r.Next(eventsec + 1, nextsecs);
            }
            return neventsecs;
        }
        /// <summary>
        /// Weighted pick: players' TotalAttribsWithPos values are laid end to end as ranges, and a
        /// roll in [0, totalattribs) selects the range it falls in. With weights 10, 20, 30 and a
        /// roll of 25, [0,10) misses and [10,30) hits the second player. A roll beyond every range
        /// keeps the first player; an empty list returns null.
        /// </summary>
        private PlayerInst GetRandomPlayer(List<PlayerInst> playerlist, int totalattribs, int seed) {
            PlayerInst result = null;
            if (playerlist.Count > 0) {
                result = playerlist[0];
                Random r = new Random(seed);
                int nrandomvalue = r.Next(0, totalattribs);
                int nattribstart = 0;
                foreach (PlayerInst player in playerlist) {
                    int nattribend = nattribstart + player.TotalAttribsWithPos;
                    if (nrandomvalue >= nattribstart && nrandomvalue < nattribend) {
                        result = player;
                        break;
                    }
                    nattribstart = nattribend; //赋值给nattribstart
                }
            }
            return result;
        }

        /// <summary>
        /// 获取指定联赛联赛和比赛的所有事件过程集合
        /// </summary>
        /// <param name="leagueinstid"></param>
        /// <param name="matchinstid"></param>
        /// <returns></returns>
        public MatchProgInstData GetMatchProgList(int leagueinstid, int matchinstid) {
            // Unlike GetAllDataListByMatch, a missing event adds a null entry, so the list lines
            // up one-to-one with ProgInstIDList.
            List<MatchProgInst> list = new List<MatchProgInst>();
            MatchInst matchinst = MatchInfo.Instance.GetInst(leagueinstid, matchinstid);
            for (int i = 0; i < matchinst.ProgInstIDList.Count; i++) {
                MatchProgInst inst = Instance.GetInst(matchinstid, matchinst.ProgInstIDList[i]);
                list.Add(inst);
            }
            MatchProgInstData result = new MatchProgInstData() {
                MatchInstID = matchinstid,
                DataList = list
            };
            return result;
        }
    }
}
