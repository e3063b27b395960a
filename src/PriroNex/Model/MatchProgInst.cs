/*
 * Records a single progress event inside a match, and a container that carries such events for one
 * match. Events are grouped in the Redis-backed dictionary cache by MatchInstID and keyed by ID.
 * Each event names a team, a player, a target player, a TimeSecs value and a ProtoID. It also
 * holds lists of the same kinds of figures MatchInst keeps: PointEco, PointKill, PointTower,
 * Routes, PlayerKill and FinalMomentum. MyState uses MatchStateEnum, the same state enum as
 * MatchInst.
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
    public class MatchProgInst :BaseEntity
    {
		#region Constructor

		public MatchProgInst()
        {
		}

		#endregion

        protected override int GetIdentityId()
        {
            // Grouping by MatchInstID puts every event of one match in the same cache group.
            return MatchInstID;
        }

        public override int GetID()
        {
            return ID;
        }

        [EntityField(IsKey = true)]
        [EntityFieldExtend]
        [ProtoMember(1)]
        public int ID { get; set; }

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
                return DateTime.FromOADate(this.CreateTimeOA);
            }
        }

        /// <summary>
        /// MatchInstID is a key field together with ID, making the pair the composite key.
        /// </summary>
        [EntityField(IsKey = true)]
        [ProtoMember(11)]
        public int MatchInstID { get; set; }

        [ProtoMember(12)]
        public int TimeSecs { get; set; }

        [ProtoMember(13)]
        public int ProtoID { get; set; }

        [ProtoMember(14)]
        public int TeamInstID { get; set; }

        [ProtoMember(15)]
        public int PlayerInstID { get; set; }

        [ProtoMember(16)]
        public int TarPlayerInstID { get; set; }

        /// <summary>
        /// The collection properties have no initializers, so they are null on a new event until
        /// assigned.
        /// </summary>
        [ProtoMember(18)]
        public CacheList<int> PointEco { get; set; }

        [ProtoMember(19)]
        public CacheList<int> PointKill { get; set; }

        [ProtoMember(20)]
        public CacheList<int> PointTower { get; set; }

        [ProtoMember(23)]
        public CacheList<int> Routes { get; set; }

        [ProtoMember(24)]
        public CacheDictionary<int, int> PlayerKill { get; set; }

        [ProtoMember(26)]
        public float FinalMomentum { get; set; }

        public MatchProgTypeEnum MyType
        {
            // Unchecked cast: a Type value with no MatchProgTypeEnum member comes back as an
            // unnamed enum value.
            get { return (MatchProgTypeEnum)Type; }
        }

        public MatchStateEnum MyState
        {
            get { return (MatchStateEnum)State; }
        }
    }

    [Serializable]
    [ProtoContract]
    public class MatchProgInstData
    {
        public MatchProgInstData()
        {
        }
        [ProtoMember(11)]
        public int MatchInstID { get; set; }

        /// <summary>
        /// DataList starts null and must be assigned before events are added.
        /// </summary>
        [ProtoMember(13)]
        public List<MatchProgInst> DataList { get; set; }
    }
}
