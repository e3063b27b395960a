/*
 * Keeps every player instance in a per-team personal cache and runs the server-side player
 * lifecycle: generating players from table rows or random stats, moving them into a tribe, firing
 * them, counting matches and changing state. Lookups key each player by its team id as a string
 * plus its own id, so a player can only be found under the team id it was stored with; unsigned
 * players made by scouting are stored under team 0. JoinTribe and FirePlayer draw on TribeInfo for
 * money and fans and on TeamInfo for the team's player id list, which they change together with
 * the cache. The creation methods return null unless CommonManager reports server mode.
 */
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;
using System;
using System.Collections.Generic;
using ZyGames.Framework.Cache.Generic;

namespace PriroNex.Control
{
    public class PlayerInfo
    {
        /// <summary>
        /// Lazily created shared instance, guarded by m_lock_inst so that only one is built.
        /// </summary>
        private static PlayerInfo m_instance;
        private static object m_lock_inst = new Object();
        private PersonalCacheStruct<PlayerInst> m_cache;
        /// <summary>
        /// Serializes the check-and-set in ChangePlayerState so two calls on the same player cannot
        /// both pass the listing check.
        /// </summary>
        private object m_lock_state = new object();
        public PlayerInfo()
        {
            m_cache = new PersonalCacheStruct<PlayerInst>();
        }
        /// <summary>
        /// Double-checked locking: the unlocked null test skips the lock once the instance exists,
        /// and the second test inside the lock stops two threads that both saw null from each
        /// building one.
        /// </summary>
        public static PlayerInfo Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_lock_inst)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new PlayerInfo();
                        }
                    }
                }
                return m_instance;
            }

        }
        /// <summary>
        /// Adds the player, or replaces the cached entry with the same key.
        /// </summary>
        public void UpdateInst(PlayerInst inst)
        {
            m_cache.AddOrUpdate(inst, 0);
        }
        [SubmitMethod(ProtoID = 12000)]
        public PlayerInst GetInst(int teaminstid, int instid)
        {
            // The first key part is the team id as a string, so a player moved to another team
            // must be looked up with its new team id.
            var ainst = m_cache.FindKey(teaminstid.ToString(), instid, teaminstid);
            return ainst;
        }

        /// <summary>
        /// Returns false when no player is found under that team and id, or when the cache delete
        /// fails.
        /// </summary>
        public bool DelelInst(int teaminstid, int instid)
        {
            bool b = false;
            PlayerInst ainst = GetInst(teaminstid, instid);
            if (ainst != null)
            {
                b = m_cache.Delete(ainst);
            }
            return b;
        }

        /// <summary>
        /// Builds a player from the PlayerDB row with id protoid, copying its name, star, type,
        /// position, attributes and record; only age and sex are random.
        /// </summary>
        public PlayerInst CreatePlayerInstByData(int tribeinstid, int teaminstid, int protoid)
        {
            PlayerInst ainst = null;
            if (CommonManager.Instance.IsServer)
            {
                PlayerData pstat = LocalDataManager.Instance.DataBank.PlayerDB.GetDataByKey(protoid);
                if (pstat != null)
                {
                    // Mixing in the current millisecond, the team id and the cache size makes
                    // players created one after another get different seeds.
                    int seed = CommonManager.Instance.CurDateTime.Millisecond + teaminstid + m_cache.Count;
                    // Next's upper bound is exclusive, so age runs from 16 to 34.
                    var age = new Random(seed + 111).Next(16, 35);
                    var v = new Random(seed + 122).Next(0, 4);

                    // v runs from 0 to 3, so three of its four values give sex 1 and only 0 gives
                    // sex 0.
                    var sex = v > 0 ? 1 : 0;

                    ainst = CreatePlayerInst(tribeinstid, teaminstid, pstat.Name, (PlayerSexEnum)sex, age, pstat.Star, pstat.MyType, pstat.Position,
                                                pstat.AttIntel, pstat.AttReaction, pstat.AttGrowth, pstat.AttTeamwork, pstat.Total, pstat.Wins, pstat.MVP, pstat.IsStar, pstat.ID);

                }
            }
            return ainst;
        }

        /// <summary>
        /// Builds a random player whose attribute range comes from the PlayerStarDB row for the
        /// star level and whose name is borrowed from a non-star PlayerDB row.
        /// </summary>
        public PlayerInst CreateRandomPlayerInst(int tribeinstid, int teaminstid, bool isStar, int star, GameTypeEnum ptype, int pos, int seed)
        {
            PlayerInst ainst = null;
            if (CommonManager.Instance.IsServer)
            {
                PlayerStarData starstat = LocalDataManager.Instance.DataBank.PlayerStarDB.GetDataByKey(star);


                // The caller's seed is offset by the same time, team and cache-size terms used in
                // CreatePlayerInstByData.
                seed += CommonManager.Instance.CurDateTime.Millisecond + teaminstid + m_cache.Count;
                var age = new Random(seed + 111).Next(16, 35);
                var v = new Random(seed + 122).Next(0, 4);

                var sex = v > 0 ? 1 : 0;

                int[] attribs = new int[4];
                // One of the four attributes is picked as the main one and rolled within the
                // star's range, AttMin+1 to AttMax inclusive.
                int mainidx = new Random(seed).Next(0, 4);
                attribs[mainidx] = new Random(seed + 10).Next(starstat.AttMin + 1, starstat.AttMax + 1);
                // The other three attributes share one and a half times the main value between
                // them.
                int remain = (int)(attribs[mainidx] * 1.5f);
                int assigned = 0;
                for (int k = 0; k < 4; k++)
                {
                    if (k == mainidx)
                    {
                        continue;
                    }
                    // The last non-main slot (index 3, or index 2 when the main is 3) takes all
                    // that is left, so the three always add up to the share. Example: main 20
                    // gives 30; the first gets 6 to 14, say 10, leaving 20; the second gets 5 to
                    // 14, say 8; the last gets 12.
                    if (k == 3 || (k == 2 && mainidx == 3))
                    {
                        attribs[k] = remain;
                    }
                    else
                    {
                        // The first non-main slot rolls between a fifth and a half of the share,
                        // the second between a quarter and three quarters of what is left.
                        int min = assigned == 0 ? remain / 5 : remain / 4;
                        int max = assigned == 0 ? remain / 2 : 3 * remain / 4;
                        attribs[k] = new Random(seed + 300 + k).Next(min, max);
                        remain -= attribs[k];
                        assigned++;
                    }
                }

                string aname = string.Empty;
                List<PlayerData> plist = LocalDataManager.Instance.DataBank.PlayerDB.DataList;
                if (plist.Count > 0)
                {
                    int tries = 0;
                    // Keeps drawing random PlayerDB rows, a new seed each try, until one that is
                    // not a star gives a name.
                    while (string.IsNullOrEmpty(aname))
                    {
                        PlayerData pdata = plist[new Random(seed + 12344 + tries).Next(0, plist.Count)];
                        if (!pdata.IsStar)
                        {
                            aname = pdata.Name;
                        }
                        tries++;
                    }
                }
                else
                {
                    // With an empty PlayerDB every generated player is named NPC.
                    aname = "NPC";
                }

                // Worked numbers for star 2: totattribs is 15 to 29, say 20; totwin is 20*3/8 = 7;
                // wins is 3 to 6, say 4; totmatch is 4*3/7 = 1; total is 0. The call below stores
                // totattribs in Total, wins in Wins and total in MVPs.
                int totattribs = new Random(seed + 54).Next((star + 1) * 5, (star + 1) * 10);
                int totwin = totattribs * (star + 1) / 8;
                int wins = new Random(seed + 545).Next(totwin / 2, totwin);
                int totmatch = wins * (star + 1) / 7;
                int total = new Random(seed + 555).Next(totmatch / 2, totmatch);
                ainst = CreatePlayerInst(tribeinstid, teaminstid, aname, (PlayerSexEnum)sex, age, star, ptype, pos,
                                            attribs[0], attribs[1], attribs[2], attribs[3], totattribs, wins, total, false, 0);

            }
            return ainst;
        }
        /// <summary>
        /// Shared final step of both creation paths: assigns the next cache id, stamps the creation
        /// time, sets the salary and adds the player to the cache.
        /// </summary>
        PlayerInst CreatePlayerInst(int tribeinstid, int teaminstid, string aname, PlayerSexEnum sex, int age, int star, GameTypeEnum ptype, int pos,
                                    int intel, int reaction, int growth, int teamwork, int total, int win, int mvp, bool isstar, int protoid)
        {
            PlayerInst ainst = null;
            if (CommonManager.Instance.IsServer)
            {
                // GetNextNo supplies the new player id, which stays with the player through
                // JoinTribe.
                ainst = new PlayerInst() {
                    ID = (int)m_cache.GetNextNo(),
                    TribeInstID = tribeinstid,
                    TeamInstID = teaminstid,
                    Name = aname,
                    CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                    Sex = (int)sex,
                    Age = age,
                    Star = star,

                    Type = (int)ptype,
                    Position = pos,

                    Total = total,
                    Wins = win,
                    MVPs = mvp,
                    AttIntel = intel,
                    AttReaction = reaction,
                    AttGrowth = growth,
                    AttTeamwork = teamwork,
                    IsStar = isstar,
                    ProtoID = protoid,
                    LastTransferPrice = 0,
                    
                };
                // Set after the initializer because GetBaseSalary reads the player's own fields.
                ainst.Salary = ainst.GetBaseSalary();
                m_cache.Add(ainst, 0);
            }
            return ainst;
        }

        /// <summary>
        /// Signs a player to a tribe by re-creating it under the tribe's team, optionally charging
        /// the sign fee first; returns the new instance, or null when the player or tribe is
        /// missing or payment fails.
        /// </summary>
        public PlayerInst JoinTribe(int tribeinstid, PlayerInst ainst, bool paysign, int transferprice = 0)
        {
            PlayerInst retinst = null;
            if (ainst != null)
            {
                TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
                if (tribe != null)
                {
                    int tid = tribe.TeamInstID;
                    bool validpay = true;
                    if (paysign)
                    {
                        // The sign fee comes from the player's own GetBaseSignFee and is charged
                        // as a Scout money event.
                        validpay = TribeInfo.Instance.UseMoney(tribeinstid, ainst.GetBaseSignFee(), MoneyEventEnum.Scout, true);
                        

                    } 
                    {
                        if (validpay)
                        {
                            int baseSalary = ainst.GetBaseSalary();
                            // A fresh instance carries over the player's identity, attributes and
                            // record, takes the tribe's team, resets Position to 0 so the player
                            // starts off the lineup, and starts a 1000-day contract on the tribe's
                            // current day.
                            retinst = new PlayerInst() {
                                ID = ainst.ID,
                                Name = ainst.Name,
                                Sex = ainst.Sex,
                                Type = ainst.Type,
                                Age = ainst.Age,
                                State = ainst.State,
                                Star = ainst.Star,
                                Position = 0,
                                AttGrowth = ainst.AttGrowth,
                                AttIntel = ainst.AttIntel,
                                AttReaction = ainst.AttReaction,
                                AttTeamwork = ainst.AttTeamwork,
                                Total = ainst.Total,
                                Wins = ainst.Wins,
                                MVPs = ainst.MVPs,
                                IsStar = ainst.IsStar,
                                ProtoID = ainst.ProtoID,
                                TribeInstID = tribeinstid,
                                TeamInstID = tid,
                                CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                                Salary = baseSalary,
                                ContractStart = tribe.TotalDay,
                                ContractTotal = 1000,
                            };
                            if (transferprice > 0)
                            {
                                retinst.LastTransferPrice = transferprice;
                            }
                            // The player's base fans go to the tribe, changed inside the tribe's
                            // ModifyLocked.
                            var tempfans = retinst.GetBaseFans();
                            tribe.ModifyLocked(() =>
                            {
                                tribe.Fans += tempfans;
                            });
                            // The old entry is keyed by the old team id and the new one by the
                            // tribe's team, yet both share one ID, so the old one is removed first
                            // and the new one added after.
                            DelelInst(ainst.TeamInstID, ainst.ID);
                            m_cache.Add(retinst, 0);
                            // The team's id list is updated and notified so that
                            // GetPlayerListByTeam can find the newcomer.
                            TeamInst team = TeamInfo.Instance.GetInst(tribe.TeamInstID);
                            team.PlayerList.Add(retinst.ID);
                            team.TriggerNotify();
                        }
                    }
                }
            }
            return retinst;
        }
        [SubmitMethod(ProtoID = 12001)]
        public PlayerInstData GetPlayerListByTeam(int teaminstid, bool onlyOnPos)
        {
            List<PlayerInst> list = new List<PlayerInst>();
            TeamInst team = TeamInfo.Instance.GetInst(teaminstid);
            for (int i = 0; team != null && i < team.PlayerList.Count; i++)
            {
                var playerinstid = team.PlayerList[i];
                PlayerInst ainst = PlayerInfo.Instance.GetInst(teaminstid, playerinstid);
                if (!onlyOnPos || (ainst != null && ainst.Position > 0))
                {
                    list.Add(ainst);
                }
            }
            var data = new PlayerInstData() { TeamInstID = teaminstid,
                                            DataList = list };
            return data;
        }
        /// <summary>
        /// Adds one match, and one win when win is set, to the player's record under the player's
        /// lock; returns false when the player is not found.
        /// </summary>
        public bool AddMatchCount(int teaminstid, int playerinstid, bool win)
        {
            bool ret = false;
            PlayerInst pstat = PlayerInfo.Instance.GetInst(teaminstid, playerinstid);
            if (pstat != null)
            {
                ret = true;
                pstat.ModifyLocked(() =>
                {
                    pstat.Total++;
                    if (win)
                    {
                        pstat.Wins++;
                    }
                });
            }
            return ret;
        }


        [SubmitMethod(ProtoID = 12002, UpdateTribe = true)]
        public TeamInst FirePlayer(int teaminstid, int playerinstid, bool payfee)
        {
            PlayerInst pinst = PlayerInfo.Instance.GetInst(teaminstid, playerinstid);
            if (pinst == null)
            {
                return null;
            }
            TribeInst tribe = TribeInfo.Instance.GetInst(pinst.TribeInstID);
            TeamInst team = null;
            bool validpay = true;
            if (payfee)
            {
                int money = pinst.GetFireFee();
                validpay = TribeInfo.Instance.UseMoney(pinst.TribeInstID, money, MoneyEventEnum.FirePlayer, true);
            }
            else
            {
                // On this path validpay stays true, so the removal below always runs when the team
                // exists.
                int money = pinst.GetShareTransferReward();
                TribeInfo.Instance.AddMoney(pinst.TribeInstID, money, MoneyEventEnum.FirePlayer, true);
            }
            {
                if (validpay)
                {
                    team = TeamInfo.Instance.GetInst(teaminstid);
                    if (team != null)
                    {
                        // The id leaves the team list before the cache entry is deleted, both
                        // under the same team id.
                        team.PlayerList.Remove(pinst.ID);
                        team.TriggerNotify();
                        DelelInst(teaminstid, playerinstid);
                    }
                }
            }
            return team;
        }
        /// <summary>
        /// Each attribute is multiplied by its weight for the position in PositionAttribDB and
        /// floored on its own before summing; for example, AttGrowth 50 with weight 0.3 adds 15. An
        /// unknown position gives 0.
        /// </summary>
        public int GetTotalAttribsByPosition(PlayerInst inst, int pos)
        {
            int value = 0;
            PositionAttribData patr = LocalDataManager.Instance.DataBank.PositionAttribDB.GetDataByKey(pos);
            if (patr != null)
            {
                value += (int)Math.Floor(inst.AttGrowth * patr.AttGrowth);
                value += (int)Math.Floor(inst.AttIntel * patr.AttIntel);
                value += (int)Math.Floor(inst.AttReaction * patr.AttReaction);
                value += (int)Math.Floor(inst.AttTeamwork * patr.AttTeamwork);
            }
            return value;
        }

        /// <summary>
        /// Same sum as GetTotalAttribsByPosition, but attributes whose weight is zero or negative
        /// are left out, so a negative weight never lowers the total.
        /// </summary>
        public int GetOnlyAttribsByPosition(PlayerInst inst, int pos)
        {
            int value = 0;
            PositionAttribData patr = LocalDataManager.Instance.DataBank.PositionAttribDB.GetDataByKey(pos);
            if (patr != null)
            {
                if (patr.AttGrowth > 0)
                {
                    value += (int)Math.Floor(inst.AttGrowth * patr.AttGrowth);
                }
                if (patr.AttIntel > 0)
                {
                    value += (int)Math.Floor(inst.AttIntel * patr.AttIntel);
                }
                if (patr.AttReaction > 0)
                {
                    value += (int)Math.Floor(inst.AttReaction * patr.AttReaction);
                }
                if (patr.AttTeamwork > 0)
                {
                    value += (int)Math.Floor(inst.AttTeamwork * patr.AttTeamwork);
                }
            }
            return value;
        }

        /// <summary>
        /// Sets a player's state and notifies; returns false when the player is missing, already in
        /// that state, or when the change is refused.
        /// </summary>
        public bool ChangePlayerState(int teaminstid, int playerinstid, PlayerStateEnum pstate)
        {
            var ret = false;
            PlayerInst ainst = PlayerInfo.Instance.GetInst(teaminstid, playerinstid);
            if (ainst != null && ainst.MyState != pstate)
            {
                lock (m_lock_state)
                {
                    if (pstate == PlayerStateEnum.Listing)
                    {
                        // A player can only be listed while off the lineup, that is with Position
                        // 0.
                        ret = ainst.Position == 0;
                    }
                    else
                    {
                        ret = true;
                    }
                    if (ret)
                    {
                        ainst.State = (int)pstate;
                        ainst.TriggerNotify();
                    }
                }
            }
            return ret;
        }
    }

}
