/*
 * Holds a player record grouped per team in the Redis dictionary cache, the money and fan figures
 * derived from its fields, and a container that carries a team's players. The fee methods build on
 * GetBaseSalary, which combines Star with GetBaseBP, the sum of the four attribute fields. Sign
 * fee, listing price, fire fee and share-transfer reward are each a multiple of that salary, and
 * the listing price also has LastTransferPrice as a floor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class PlayerInst :BaseEntity
    {
		#region Constructor

		public PlayerInst()
        {
		}

		#endregion

        protected override int GetIdentityId()
        {
            // Players are grouped under their team, with ID as the key inside that group.
            return TeamInstID;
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

        [ProtoMember(10)]
        public int Position { get; set; }

        [ProtoMember(11)]
        public int Salary { get; set; }

        [ProtoMember(12)]
        public int ContractStart { get; set; }

        [ProtoMember(13)]
        public int ContractTotal { get; set; }

        [ProtoMember(14)]
        public int Star { get; set; }

        [ProtoMember(15)]
        public int Grade { get; set; }

        [ProtoMember(16)]
        public string Name { get; set; }

        [ProtoMember(17)]
        public int Sex { get; set; }

        [ProtoMember(18)]
        public int Age { get; set; }

        [ProtoMember(21)]
        public int AttIntel { get; set; }

        [ProtoMember(22)]
        public int AttReaction { get; set; }

        [ProtoMember(23)]
        public int AttGrowth { get; set; }

        [ProtoMember(24)]
        public int AttTeamwork { get; set; }

        [ProtoMember(30)]
        public int Total { get; set; }

        [ProtoMember(31)]
        public int Wins { get; set; }

        [ProtoMember(32)]
        public int MVPs { get; set; }

        [EntityField(IsKey = true)]
        [ProtoMember(33)]
        public int TeamInstID { get; set; }

        [ProtoMember(34)]
        public bool IsStar { get; set; }

        [ProtoMember(35)]
        public int ProtoID { get; set; }

        [ProtoMember(36)]
        public int LastTransferPrice { get; set; }

        /// <summary>
        /// TotalAttribsWithPos and WorkID have no ProtoMember attribute, so they are not part of
        /// the protobuf contract and start at 0 after construction.
        /// </summary>
        public int TotalAttribsWithPos
        {
            get; set;
        }

        public int WorkID
        {
            get; set;
        }

        public GameTypeEnum MyType
        {
            // The enum accessors here cast without range checks, so unknown integers come through
            // as unnamed enum values.
            get { return (GameTypeEnum)Type; }
        }

        public PositionTypeEnum MyPosition
        {
            get { return (PositionTypeEnum)Position; }
        }

        public PlayerStateEnum MyState
        {
            get { return (PlayerStateEnum)State; }
        }

        public PlayerSexEnum MySex
        {
            get { return (PlayerSexEnum)Sex; }
        }

        public int GetBaseSignFee()
        {
            // A star player costs three times the base salary to sign, any other player twice; a
            // salary of 2000 gives 6000 or 4000.
            var quoto = IsStar ? 3 : 2;
            var fee = GetBaseSalary() * quoto;
            return fee;
        }

        public int GetBaseListingPrice()
        {
            // The listing price is ten times the base salary for a star and six times otherwise,
            // raised to LastTransferPrice when that is higher; a non-star on 2000 gives 12000, or
            // 15000 if the last transfer was 15000.
            var quoto = IsStar ? 10 : 6;
            var fee = GetBaseSalary() * quoto;
            return Math.Max(fee, LastTransferPrice);
        }

        public int GetBaseSalary()
        {
            // The divisor is 8 minus Star, so a higher Star shrinks it: Star 0 divides by 8, Star
            // 7 by 1.
            int div = 7 - Star + 1;
            // Math.Pow yields a double, so the numerator is computed in floating point and the
            // result is rounded up. Worked example: Star 2 with attributes summing to 100 gives
            // (243*20 + 100*20)/6 = 6860/6 ≈ 1143.33, rounded up to 1144.
            int salary = (int)Math.Ceiling((Math.Pow(Star + 1, 5.0) * 20 + GetBaseBP(false) * 20)/div);
            return salary;
        }

        public int GetFireFee()
        {
            // The fire fee is three base salaries, so it moves with Star and the attributes, not
            // with the Salary field.
            int fee = GetBaseSalary() * 3;
            return fee;
        }

        public int GetShareTransferReward()
        {
            // The share-transfer reward equals one base salary.
            int fee = GetBaseSalary();
            return fee;
        }

        public int GetBaseFans()
        {
            // Fans scale with Star squared and with win rate, where the added 1 in the denominator
            // keeps it nonzero when Total is 0. For example, Star 3, Wins 1 and Total 3 gives 9 *
            // (1 + 1/4) * 800 = 9000.
            var fans = (int)Math.Ceiling(Math.Pow(this.Star, 2) * (1 + (double)this.Wins / (1 + this.Total))* 800);
            return fans;
        }

        public int GetBaseBP(bool mvp)
        {
            // The result is the plain sum of the four attribute values.
            int score = AttGrowth + AttReaction + AttTeamwork + AttIntel;
            return score;
        }
    }

    [Serializable]
    [ProtoContract]
    public class PlayerInstData
    {
        public PlayerInstData()
        {
        }
        /// <summary>
        /// TeamInstID names the team whose players DataList carries; DataList starts null.
        /// </summary>
        [ProtoMember(31)]
        public int TeamInstID { get; set; }

        [ProtoMember(32)]
        public List<PlayerInst> DataList { get; set; }
    }
}
