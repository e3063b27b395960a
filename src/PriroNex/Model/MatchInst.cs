/*
 * Stores one match record per league, and a batch type that carries the matches of a league round.
 * MatchInst entities are grouped in the Redis-backed dictionary cache by LeagueInstID and keyed by
 * ID inside that group. The per-team and per-event figures sit in CacheList and CacheDictionary
 * fields whose contents other code fills. MyType and MyState expose the raw Type and State
 * integers as enums.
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
    public class MatchInst :BaseEntity
    {
		#region Constructor

		public MatchInst()
        {
		}

    	#endregion

        protected override int GetIdentityId()
        {
            // Grouping by league means all matches of one league share a single cache group, which
            // is searched by match ID.
            return LeagueInstID;
        }

        public override int GetID()
        {
            return ID;
        }

        /// <summary>
        /// ID and LeagueInstID are both key fields; GetID returns only ID, so IDs are expected to
        /// be distinct inside a league's group.
        /// </summary>
        [EntityField(IsKey = true)]
        [EntityFieldExtend]
        [ProtoMember(1)]
        public int ID { get; set; }

        [EntityFieldExtend]
        [ProtoMember(2)]
        public int TribeInstID { get; set; }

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

        [EntityField(IsKey = true)]
        [ProtoMember(11)]
        public int LeagueInstID { get; set; }

        [ProtoMember(12)]
        public int Round { get; set; }

        /// <summary>
        /// The constructor is empty and no property has an initializer, so TeamList and every other
        /// collection property here is null on a new instance until it is assigned.
        /// </summary>
        [ProtoMember(13)]
        public CacheList<int> TeamList { get; set; }

        [ProtoMember(15)]
        public int Winner { get; set; }

        [ProtoMember(16)]
        public CacheList<int> MVPs { get; set; }

        [ProtoMember(17)]
        public int Day { get; set; }

        [ProtoMember(18)]
        public CacheList<int> PointEco { get; set; }

        [ProtoMember(19)]
        public CacheList<int> PointKill { get; set; }

        [ProtoMember(20)]
        public CacheList<int> PointTower { get; set; }

        [ProtoMember(21)]
        public CacheList<int> DeltaEco { get; set; }

        [ProtoMember(22)]
        public CacheList<int> DeltaKill { get; set; }

        [ProtoMember(23)]
        public CacheList<int> Routes { get; set; }

        [ProtoMember(24)]
        public CacheDictionary<int, int> PlayerKill { get; set; }

        [ProtoMember(25)]
        public CacheList<float> Momentums { get; set; }

        [ProtoMember(26)]
        public float FinalMomentum { get; set; }

        [ProtoMember(27)]
        public int TalkID { get; set; }

        [ProtoMember(28)]
        public int LittleGameCount { get; set; }

        [ProtoMember(29)]
        public int LittleGameTotal { get; set; }

        [ProtoMember(40)]
        public CacheList<int> ProgInstIDList { get; set; }

        [ProtoMember(41)]
        public CacheList<int> AttribPlus { get; set; }

        public GameTypeEnum MyType
        {
            // The cast does not check its value: an integer with no matching GameTypeEnum member
            // passes through as an unnamed enum value.
            get { return (GameTypeEnum)Type; }
        }

        public MatchStateEnum MyState
        {
            // Same unchecked cast, from State to MatchStateEnum.
            get { return (MatchStateEnum)State; }
        }
    }

    [Serializable]
    [ProtoContract]
    public class MatchInstData
    {
        public MatchInstData()
        {
        }
        [ProtoMember(11)]
        public int LeagueInstID { get; set; }

        [ProtoMember(12)]
        public int Round { get; set; }

        /// <summary>
        /// DataList starts null; a filler must assign a list before adding matches.
        /// </summary>
        [ProtoMember(13)]
        public List<MatchInst> DataList { get; set; }
    }
}
