/*
 * Holds all teams in one shared cache keyed by team id, and builds new teams together with their
 * players. A new team takes its name from TeamDB and is filled either with one player per matching
 * PlayerDB row or with five random players at positions 1 to 5. Other methods pick random teams no
 * tribe owns within a grade range, sum a team's weighted attributes for a match, and check that
 * enough players hold positions to play.
 */
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;
using System;
using System.Collections.Generic;
using ZyGames.Framework.Cache.Generic;


namespace PriroNex.Control
{
    public class TeamInfo
    {
        /// <summary>
        /// Lazily created shared instance, built under m_lock_inst by the double-checked Instance
        /// getter.
        /// </summary>
        private static TeamInfo m_instance;
        private static object m_lock_inst = new Object();
        private ShareCacheStruct<TeamInst> m_cache;
        public TeamInfo()
        {
            m_cache = new ShareCacheStruct<TeamInst>();
        }
        public static TeamInfo Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_lock_inst)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new TeamInfo();
                        }
                    }
                }
                return m_instance;
            }

        }
        /// <summary>
        /// Adds the team, or replaces the cached entry with the same id.
        /// </summary>
        public void UpdateInst(TeamInst inst)
        {
            m_cache.AddOrUpdate(inst, 0);
        }
        [SubmitMethod(ProtoID = 16001)]
        public TeamInst GetInst(int instid)
        {
            // Teams are looked up by their id as a string alone, with no owner key.
            var ainst = m_cache.FindKey(instid.ToString());
            return ainst;
        }

        public bool DelelInst(int instid)
        {
            bool b = false;
            TeamInst ainst = GetInst(instid);
            if (ainst != null)
            {
                b = m_cache.Delete(ainst);
            }
            return b;
        }

        /// <summary>
        /// A positive protoid names the TeamDB row to use; otherwise a random row is picked, and
        /// the aname argument stays only when TeamDB is empty.
        /// </summary>
        public TeamInst CreateTeamInst(int tribeinstid, int protoid, int grade, bool isplayer, string aname="")
        {
            TeamInst team = null;
            if (CommonManager.Instance.IsServer)
            {
                TeamData tdata = null;
                int seed = CommonManager.Instance.CurDateTime.Millisecond + tribeinstid + protoid;
                if (protoid > 0)
                {
                    tdata = LocalDataManager.Instance.DataBank.TeamDB.GetDataByKey(protoid);
                    aname = tdata.Name;
                }
                else
                {
                    List<TeamData> tlist = LocalDataManager.Instance.DataBank.TeamDB.DataList;
                    if (tlist.Count > 0)
                    {
                        tdata = tlist[new Random(seed).Next(0, tlist.Count)];
                        aname = tdata.Name;
                    }
                }
                team = new TeamInst() {
                    ID = (int)m_cache.GetNextNo(),
                    Name = aname,
                    TribeInstID = tribeinstid,
                    CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                    Grade = grade,
                    Total = 0,
                    Wins = 0,

                };
                // The team goes into the cache before its players are made, so its id can be given
                // to each of them.
                m_cache.Add(team, 0);
                CacheList<int> lis = new CacheList<int>();
                seed += team.ID;
                List<PlayerData> plist = null;
                if (isplayer)
                {
                    // For isplayer the roster comes from PlayerDB rows in the Primary league;
                    // otherwise from rows whose TeamID is protoid.
                    plist = LocalDataManager.Instance.DataBank.PlayerDB.GetDataListByKey("League", (int)LeagueEnum.Primary);                    
                }
                else
                {
                    plist = LocalDataManager.Instance.DataBank.PlayerDB.GetDataListByKey("TeamID", protoid);
                }
                // With five or more matching rows every row becomes a player, even beyond five;
                // with fewer, five random players are made instead.
                if (plist != null && plist.Count >= 5)
                {
                    for (int i = 0; i < plist.Count; i++)
                    {
                        var pdata = plist[i];
                        PlayerInst pinst = PlayerInfo.Instance.CreatePlayerInstByData(tribeinstid, team.ID, pdata.ID);
                        lis.Add(pinst.ID);                       
                    }
                } else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // Star levels run from 0 to below max(grade / 2, 2); grade 7 gives stars 0
                        // to 2, and grade 1 gives 0 or 1.
                        int ptmin = grade / 2;
                        if (ptmin < 2)
                        {
                            ptmin = 2;
                        }
                        int pstar = new Random(seed + i).Next(0, ptmin);
                        bool isstar = i == 0;
                        // Random players take positions 1 to 5 and pass i as the seed, which
                        // CreateRandomPlayerInst offsets further.
                        PlayerInst pinst = PlayerInfo.Instance.CreateRandomPlayerInst(tribeinstid, team.ID, isstar, pstar, GameTypeEnum.LOL, i+1, i);
                        lis.Add(pinst.ID);
                    }
                }
               
                team.PlayerList = lis;
                team.TriggerNotify();
            }
            return team;
        }

        /// <summary>
        /// Returns up to count ids of teams with TribeInstID 0 whose grade lies in the range, drawn
        /// without repeats by removing each pick from the candidate list; fewer come back when too
        /// few teams match.
        /// </summary>
        public List<int> GetRandomTeamsByGrade(int mingrade, int maxgrade, int count)
        {
            List<int> tids = new List<int>();
            List<TeamInst> tlist = m_cache.FindAll((TeamInst t) => {
                return t.TribeInstID == 0 && t.Grade >= mingrade && t.Grade <= maxgrade;
            });
            if (tlist != null && tlist.Count > 0)
            {
                int seed = CommonManager.Instance.CurDateTime.Millisecond;
                for (; count > 0 && tlist.Count>0; count--)
                {
                    // The seed changes with the remaining count so every draw uses a different
                    // generator.
                    int idx = new Random(seed+ count).Next(0, tlist.Count);
                    tids.Add(tlist[idx].ID);
                    tlist.RemoveAt(idx);
                }
            }
            return tids;
        }

        /// <summary>
        /// Sums the on-position players' attributes into four buckets: intelligence into Top,
        /// reaction into Jungle, growth into Middle and teamwork into ADC. The buckets are always
        /// present, and stay 0 for a missing team.
        /// </summary>
        public Dictionary<int, int> GetTeamAttribs(int teaminstid, float rate = 1, int[] pluslist  = null)
        {
            Dictionary<int, int> ret = new Dictionary<int, int>();
            ret[(int)PositionEnum.Top] = 0;
            ret[(int)PositionEnum.Jungle] = 0;
            ret[(int)PositionEnum.Middle] = 0;
            ret[(int)PositionEnum.ADC] = 0;
            TeamInst team = TeamInfo.Instance.GetInst(teaminstid);
            if (team != null)
            {
                var playerdata = PlayerInfo.Instance.GetPlayerListByTeam(teaminstid, true);
                if (playerdata!=null && playerdata.DataList != null)
                {
                    for (int i = 0; i < playerdata.DataList.Count; i++)
                    {
                        PlayerInst ainst = playerdata.DataList[i];

                        //球员属性=球员各属性值*属性价值率＊球队系数 通过位置来区分
                        //每个选手通过首发位置导入对应的值V1,V2,V3,V4乘以自身对应的属性，得到该选手在比赛中的实际属性值
                        float rateintel = rate;
                        float ratereact = rate;
                        float rategrowth = rate;
                        float rateteamwork = rate;
                        // Each attribute is scaled by rate times the player's position weight,
                        // then floored; AttIntel 40 with rate 1.5 and weight 0.5 adds 30 to Top.
                        // With no PositionAttribData row only rate applies.
                        PositionAttribData patr = LocalDataManager.Instance.DataBank.PositionAttribDB.GetDataByKey(ainst.Position);
                        if (patr != null)
                        {
                            rateintel *= patr.AttIntel;
                            ratereact *= patr.AttReaction;
                            rategrowth *= patr.AttGrowth;
                            rateteamwork *= patr.AttTeamwork;
                        }
                        
                        int attintel = (int)Math.Floor(ainst.AttIntel * rateintel);
                        int attreact = (int)Math.Floor(ainst.AttReaction * ratereact);
                        int attgrowth = (int)Math.Floor(ainst.AttGrowth * rategrowth);
                        int attteamwork = (int)Math.Floor(ainst.AttTeamwork * rateteamwork);
                        ret[(int)PositionEnum.Top] += attintel;
                        ret[(int)PositionEnum.Jungle] += attreact;
                        ret[(int)PositionEnum.Middle] += attgrowth;
                        ret[(int)PositionEnum.ADC] += attteamwork;
                        // Also writes each player's weighted total back onto the cached instance
                        // as a side effect.
                        ainst.TotalAttribsWithPos = attintel + attreact + attgrowth + attteamwork;
                    }
                }
                if (pluslist!=null)
                {
                    // pluslist holds percentage bonuses in bucket order; Top 200 with a bonus of
                    // 25 becomes floor(200 * 1.25) = 250.
                    ret[(int)PositionEnum.Top] = (int)Math.Floor(ret[(int)PositionEnum.Top] * (1+pluslist[0]/100f));
                    ret[(int)PositionEnum.Jungle] = (int)Math.Floor(ret[(int)PositionEnum.Jungle] * (1 + pluslist[1] / 100f));
                    ret[(int)PositionEnum.Middle] = (int)Math.Floor(ret[(int)PositionEnum.Middle] * (1 + pluslist[2] / 100f));
                    ret[(int)PositionEnum.ADC] = (int)Math.Floor(ret[(int)PositionEnum.ADC] * (1 + pluslist[3] / 100f));

                }
            }
            return ret;
        }

        /// <summary>
        /// A team can play only when at least five of its players hold a position above 0.
        /// </summary>
        public bool CheckMatchValid(int teaminstid)
        {
            bool ret = false;
            var playerdata = PlayerInfo.Instance.GetPlayerListByTeam(teaminstid, true);
            if (playerdata!=null && playerdata.DataList.Count >= 5)
            {
                ret = true;
            }
            return ret;
        }
        
    }
}
