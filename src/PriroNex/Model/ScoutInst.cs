/*
 * Holds one scouting record grouped by TribeInstID in the Redis-backed dictionary cache and keyed
 * by ID inside that group. It stores a ProtoID, a float TotalTime and a list of player IDs, with
 * State read through ScoutStateEnum.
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
    public class ScoutInst :BaseEntity
    {
		#region Constructor

		public ScoutInst()
        {
		}

		#endregion

        protected override int GetIdentityId()
        {
            // Grouping by tribe puts all of one tribe's scouting records in a single cache group.
            return TribeInstID;
        }

        public override int GetID()
        {
            return ID;
        }

        [EntityField(IsKey = true)]
        [EntityFieldExtend]
        [ProtoMember(1)]
        public int ID { get; set; }

        /// <summary>
        /// TribeInstID is a key field alongside ID, so the pair is the composite key.
        /// </summary>
        [EntityField(IsKey = true)]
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
                // An unset CreateTimeOA of 0 converts to the OLE base date instead of failing.
                return DateTime.FromOADate(this.CreateTimeOA);
            }
        }

        [ProtoMember(12)]
        public float TotalTime { get; set; }

        [ProtoMember(13)]
        public int ProtoID { get; set; }

        /// <summary>
        /// PlayerList has no initializer, so it is null on a new record until assigned.
        /// </summary>
        [ProtoMember(20)]
        public CacheList<int> PlayerList { get; set; }

        public ScoutStateEnum MyState
        {
            // Unchecked cast: an unknown State integer comes back as an unnamed ScoutStateEnum
            // value.
            get { return (ScoutStateEnum)State; }
        }
    }
}
