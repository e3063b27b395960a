/*
 * Defines a league standings record cached per league in Redis, and a plain container that carries
 * a list of such records for one league. LeagueRankInst entries are grouped under their league by
 * GetIdentityId and keyed inside that group by team through GetID, so one team has one entry per
 * league. Point and Rank are plain stored values: nothing here computes or orders them.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Common;
using ZyGames.Framework.Common.IO;
using ZyGames.Framework.Model;
using ZyGames.Framework.Cache.Generic;
using ProtoBuf;

namespace PriroNex.Model
{
    [Serializable]
    [ProtoContract]
    [EntityTable(CacheType.Dictionary, StorageType = StorageType.ReadWriteRedis)]
    public class LeagueRankInst :BaseEntity
    {
		#region Constructor

		public LeagueRankInst()
        {
		}

		#endregion

        protected override int GetIdentityId()
        {
            // The identity ID sets the cache group, so every team's standing in the same league
            // sits in one group.
            return LeagueInstID;
        }

        public override int GetID()
        {
            return TeamInstID;
        }
        [EntityFieldExtend]
        [ProtoMember(3)]
        public int Type { get; set; }

        [EntityFieldExtend]
        [ProtoMember(4)]
        public int State { get; set; }

        [EntityFieldExtend]
        [ProtoMember(5)]
        public double CreateTimeOA { get; set; }

        public DateTime CreateTime
        {
            get
            {
                // FromOADate treats the stored double as an OLE Automation date; an unset value of
                // 0 reads as the OLE base date rather than failing.
                return DateTime.FromOADate(this.CreateTimeOA);
            }
        }

        /// <summary>
        /// TeamInstID and LeagueInstID are both key fields, so the pair forms the entity's
        /// composite key.
        /// </summary>
        [EntityField(IsKey = true)]
        [ProtoMember(10)]
        public int TeamInstID { get; set; }

        [EntityField(IsKey = true)]
        [ProtoMember(11)]
        public int LeagueInstID { get; set; }

        [ProtoMember(12)]
        public int Point { get; set; }

        [ProtoMember(13)]
        public int Rank { get; set; }
    }

    [Serializable]
    [ProtoContract]
    public class LeagueRankInstData
    {
        public LeagueRankInstData()
        {
        }
        [ProtoMember(11)]
        public int LeagueInstID { get; set; }

        [ProtoMember(13)]
        public List<LeagueRankInst> DataList { get; set; }
    }
}
