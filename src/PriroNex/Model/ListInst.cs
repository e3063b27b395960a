/*
 * Holds a single listing record, shared across users through ShareEntity and cached as a
 * standalone entity in Redis, linking a team instance to a price and a creation time.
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
    public class ListInst :ShareEntity
    {
		#region Constructor

		public ListInst()
        {
		}

		#endregion

        public override int GetID()
        {
            return ID;
        }

        [EntityField(IsKey = true)]
        [EntityFieldExtend]
        [ProtoMember(1)]
        public int ID { get; set; }

        /// <summary>
        /// TeamInstID is marked as not a key, so lookups go by ID alone and nothing here stops
        /// several listings from naming the same team.
        /// </summary>
        [EntityField(IsKey = false)]
        [EntityFieldExtend]
        [ProtoMember(2)]
        public int TeamInstID { get; set; }

        
        [EntityFieldExtend]
        [ProtoMember(5)]
        public double CreateTimeOA { get; set; }

        public DateTime CreateTime
        {
            get
            {
                // An unset CreateTimeOA of 0 converts to the OLE base date, not to an error.
                return DateTime.FromOADate(this.CreateTimeOA);
            }
        }

        [ProtoMember(6)]
        public int Price { get; set; }
    }
}
