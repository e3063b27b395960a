/*
 * Holds a tribe's account-level record as a standalone shared entity cached in Redis and
 * identified by ID. It carries currencies, fans, power, the current team and league, income and
 * outcome flow tallies, and a bitmask of share events. Times are stored as OLE Automation doubles
 * with DateTime accessors over them. TotalDay folds Week and Day into one day count, and
 * HasShareEvent tests bits of ShareMask.
 */
using System;
using ZyGames.Framework.Common;
using ZyGames.Framework.Common.IO;
using ZyGames.Framework.Model;
using ZyGames.Framework.Cache.Generic;
using ProtoBuf;

namespace PriroNex.Model
{
    [Serializable]
    [ProtoContract]
    [EntityTable(CacheType.Entity, StorageType = StorageType.ReadWriteRedis)]
    public class TribeInst :ShareEntity
    {
		#region Constructor

		public TribeInst()
        {
		}

		#endregion

        public override int GetID()
        {
            return ID;
        }

        [EntityField(IsKey = true)]
        [ProtoMember(1)]
        public int ID { get; set; }

        /// <summary>
        /// This TribeInstID is a plain field; identity comes from ID, the only key.
        /// </summary>
        [ProtoMember(2)]
        public int TribeInstID { get; set; }

        [ProtoMember(3)]
        public int Type { get; set; }

        [ProtoMember(4)]
        public int State { get; set; }

        [ProtoMember(5)]
        public double CreateTimeOA { get; set; }

        public DateTime CreateTime
        {
            get
            {
                return DateTime.FromOADate(this.CreateTimeOA);
            }
        }

        [ProtoMember(6)]
        public double LastLoginTimeOA { get; set; }

        public DateTime LastLoginTime
        {
            get
            {
                // An unset LastLoginTimeOA of 0 reads as the OLE base date, so a tribe that has
                // never logged in shows that date, not an error.
                return DateTime.FromOADate(this.LastLoginTimeOA);
            }
        }

        [ProtoMember(11)]
        public int UserID { get; set; }

        [ProtoMember(12)]
        public string Name { get; set; }

        [ProtoMember(13)]
        public int Grade { get; set; }

        [ProtoMember(14)]
        public int Money { get; set; }

        [ProtoMember(15)]
        public int Diamond { get; set; }

        [ProtoMember(16)]
        public int Week { get; set; }

        [ProtoMember(17)]
        public int Day { get; set; }

        [ProtoMember(18)]
        public int Fans { get; set; }

        [ProtoMember(19)]
        public int TeamInstID { get; set; }

        [ProtoMember(20)]
        public int Power { get; set; }

        [ProtoMember(21)]
        public int LeagueInstID { get; set; }

        /// <summary>
        /// ShareMask packs several share events as bit flags and is read through HasShareEvent.
        /// </summary>
        [ProtoMember(22)]
        public int ShareMask { get; set; }

        [ProtoMember(23)]
        public double AddPowerTimeOA { get; set; }

        /// <summary>
        /// IncomeFlows, OutcomeFlows and WorkIDs have no initializers, so they are null on a new
        /// instance until assigned.
        /// </summary>
        [ProtoMember(24)]
        public CacheDictionary<int,int> IncomeFlows { get; set; }

        [ProtoMember(25)]
        public CacheDictionary<int, int> OutcomeFlows { get; set; }

        [ProtoMember(26)]
        public CacheDictionary<int, int> WorkIDs { get; set; }

        [ProtoMember(27)]
        public int LastMoneyType { get; set; }

        [ProtoMember(28)]
        public int LastDiamondType { get; set; }

        public DateTime AddPowerTime
        {
            get
            {
                return DateTime.FromOADate(this.AddPowerTimeOA);
            }
        }

        /// <summary>
        /// StoryIDs has no ProtoMember attribute, so protobuf serialization leaves it out and it
        /// starts null.
        /// </summary>
        public CacheDictionary<int,int> StoryIDs { get; set; }

        public int TotalDay
        {
            get
            {
                // Seven days per week plus the current day: Week 2, Day 3 gives 17. Day is not
                // normalized, so Week 1 Day 7 and Week 2 Day 0 both give 14.
                return Week * 7 + Day;
            }
        }

        public bool HasShareEvent(ShareEventEnum sevent)
        {
            // The check is true only when every bit of sevent is set in ShareMask. With ShareMask
            // 5 (binary 101), sevent 4 gives true and sevent 2 gives false; a combined flag needs
            // all its bits, and a zero-valued member always passes.
            return (ShareMask & (int)sevent) == (int)sevent;
        }
    }
}
