/*
 * Holds a team record as a standalone shared entity cached in Redis and identified by ID. It
 * carries the team's name, grade, a list of player IDs and win and total counts. Unlike the
 * dictionary-cached models, none of its fields are marked EntityFieldExtend, and only ID is a key.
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
    public class TeamInst :ShareEntity
    {
		#region Constructor

		public TeamInst()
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
        /// TribeInstID is not a key, so a team is found by ID alone.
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

        [ProtoMember(17)]
        public string Name { get; set; }

        [ProtoMember(18)]
        public int Grade { get; set; }

        /// <summary>
        /// PlayerList has no initializer and stays null until assigned.
        /// </summary>
        [ProtoMember(20)]
        public CacheList<int> PlayerList { get; set; }

        /// <summary>
        /// Total and Wins are stored as given; nothing here derives a win rate from them.
        /// </summary>
        [ProtoMember(30)]
        public int Total { get; set; }

        [ProtoMember(31)]
        public int Wins { get; set; }

        public GameTypeEnum MyType
        {
            // Unchecked cast from Type, so an unknown integer comes through as an unnamed
            // GameTypeEnum value.
            get { return (GameTypeEnum)Type; }
        }
    }
}
