/*
 * Manages scout runs in a personal cache keyed by the tribe id: creating a run spends the tribe's
 * power and money and generates candidate players, signing moves one candidate into the tribe, and
 * finishing discards the rest along with the run. Candidates are made through PlayerInfo with team
 * id 0, so they are later looked up under team 0. A run is created already in the Back state, the
 * only state in which signing and finishing act.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Cache.Generic;
using PriroNex.Model;
using PriroNex.Common;
using static PriroNex.Common.LocalData;

namespace PriroNex.Control
{
    public class ScoutInfo
    {
        /// <summary>
        /// Lazily created shared instance, built under m_lock_inst by the double-checked Instance
        /// getter.
        /// </summary>
        private static ScoutInfo m_instance;
        private static object m_lock_inst = new Object();
        private PersonalCacheStruct<ScoutInst> m_cache;
        public ScoutInfo()
        {
            m_cache = new PersonalCacheStruct<ScoutInst>();
        }
        public static ScoutInfo Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_lock_inst)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new ScoutInfo();
                        }
                    }
                }
                return m_instance;
            }

        }
        /// <summary>
        /// Adds the scout run, or replaces the cached entry with the same key.
        /// </summary>
        public void UpdateInst(ScoutInst inst)
        {
            m_cache.AddOrUpdate(inst, 0);
        }
        [SubmitMethod(ProtoID = 17000)]
        public ScoutInst GetInst(int tribeinstid, int instid)
        {
            // Runs are keyed by the tribe id as a string plus the run's own id.
            var ainst = m_cache.FindKey(tribeinstid.ToString(), instid, tribeinstid);
            return ainst;
        }

        public bool DelelInst(int tribeinstid, int instid)
        {
            bool b = false;
            ScoutInst ainst = GetInst(tribeinstid, instid);
            if (ainst != null)
            {
                b = m_cache.Delete(ainst);
            }
            return b;
        }
        /// <summary>
        /// Returns a run cached under the tribe's key, or null when the tribe has none.
        /// </summary>
        [SubmitMethod(ProtoID = 17002)]
        public ScoutInst GetCurScout(int tribeinstid)
        {
            ScoutInst ainst = null;
            ainst = m_cache.Find(tribeinstid.ToString());
            return ainst;
        }
        [SubmitMethod(ProtoID = 17001, UpdateTribe = true)]
        public ScoutInst CreateScoutInst(int tribeinstid, int protoid)
        {
            ScoutInst sinst = null;
            if (CommonManager.Instance.IsServer)
            {
                TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
                ScoutData scstat = LocalDataManager.Instance.DataBank.ScoutDB.GetDataByKey(protoid);
                if (scstat != null && tribe.Grade >= scstat.Grade && tribe.Money >= scstat.Money
                    && TribeInfo.Instance.UsePower(tribeinstid, scstat.Power))
                {
                    if (TribeInfo.Instance.UseMoney(tribeinstid, scstat.Money, MoneyEventEnum.Scout, true))
                    {
                        int instid = (int)m_cache.GetNextNo();
                        sinst = new ScoutInst() {
                            ID = instid,
                            TribeInstID = tribeinstid,
                            CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                            PlayerList = null,
                            ProtoID = protoid,
                            TotalTime = scstat.TotalTime,
                            State = (int)ScoutStateEnum.Back,
                        };
                        // The seed mixes the current millisecond with the new run id so runs get
                        // different draws.
                        int seed = CommonManager.Instance.CurDateTime.Millisecond + sinst.ID;
                        CacheList<int> players = new CacheList<int>();
                        var rd = new Random();
                        // An unseeded generator picks one to three random candidates.
                        var count = rd.Next(1, 4);
                        for (var i = 0; i < count; i++)
                        {
                            // seed grows by i on each pass and Random is seeded with seed + i, so
                            // each candidate gets a different seed.
                            seed += i;
                            // Star level is drawn from StarMin to StarMax inclusive.
                            var pstar = new Random(seed + i).Next(scstat.StarMin, scstat.StarMax + 1);
                          
                            PlayerInst pinst = PlayerInfo.Instance.CreateRandomPlayerInst(tribeinstid, 0, false, pstar, GameTypeEnum.LOL, 0, seed);
                            if (pinst != null)
                            {
                                players.Add(pinst.ID);
                            }
                        }

                        // Adds a candidate copied from a PlayerDB row of type LOL with roughly
                        // CellStarOdds chance; for odds 0.2, the rolls 0 to 20 pass, 21 out of
                        // 100.
                        if (scstat.CellStarOdds > 0 && new Random(seed).Next(0, 100) <= (scstat.CellStarOdds * 100))
                        {
                            List<PlayerData> pdata = LocalDataManager.Instance.DataBank.PlayerDB.GetDataListByKey("Type", (int)GameTypeEnum.LOL);
                            if (pdata != null && pdata.Count > 0)
                            {
                                int idx = new Random(seed + 564).Next(0, pdata.Count);
                                PlayerInst pinst = PlayerInfo.Instance.CreatePlayerInstByData(tribeinstid, 0, pdata[idx].ID);
                                if (pinst != null)
                                {
                                    players.Add(pinst.ID);
                                }
                            }
                        }
                        sinst.PlayerList = players;
                        m_cache.Add(sinst, 0);
                    }
                    else
                    {
                        TribeInfo.Instance.AddPower(tribeinstid, scstat.Power);
                    }
                }
            }
            return sinst;
        }

        [SubmitMethod(ProtoID = 17004,UpdateTribe = true)]
        public PlayerInst SignPlayer(int tribeinstid, int scoutinstid, int playerinstid)
        {
            //增加到俱乐部的列表中
            //移除掉归来的球员
            PlayerInst retinst = null;
            ScoutInst sinst = GetInst(tribeinstid, scoutinstid);
            if (sinst != null && sinst.MyState == ScoutStateEnum.Back)
            {
                for (int i = 0; i < sinst.PlayerList.Count; i++)
                {
                    var pid = sinst.PlayerList[i];
                    if (pid == playerinstid)
                    {
                        // Unsigned candidates are stored under team 0, so that is the key used to
                        // find them.
                        retinst = PlayerInfo.Instance.GetInst(0, playerinstid);
                        retinst = PlayerInfo.Instance.JoinTribe(tribeinstid, retinst, true);
                        if (retinst != null)
                        {
                            sinst.PlayerList.RemoveAt(i);
                        }
                        break;
                    }
                }

                if (retinst != null)
                {
                    sinst.TriggerNotify();
                }
            }
            return retinst;
        }

        [SubmitMethod(ProtoID = 17005)]
        public bool FinishScount(int tribeinstid, int scoutinstid)
        {
            //移除掉归来的球员
            bool ret = false;
            ScoutInst sinst = GetInst(tribeinstid, scoutinstid);
            if (sinst != null && sinst.MyState == ScoutStateEnum.Back)
            {
                ret = true;
                for (int i = 0; i < sinst.PlayerList.Count; i++)
                {
                    var pid = sinst.PlayerList[i];
                    PlayerInfo.Instance.DelelInst(0, pid);                    
                }
                sinst.State = (int)ScoutStateEnum.Finish;
                DelelInst(tribeinstid, sinst.ID);
            }
            return ret;
        }

    }

}
