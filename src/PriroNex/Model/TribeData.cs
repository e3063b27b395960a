///-------------------------------------------------------------------------------------------------
// file:	Model\TribeData.cs
//
// summary:	Implements the business and league data classes
///-------------------------------------------------------------------------------------------------

namespace PriroNex.Model
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;
    using ZyGames.Framework.Cache.Generic;
    using ZyGames.Framework.Model;

    /// <summary>
    /// Bussiness
    /// Train 训练
    /// Stroll 遛达
    /// Hot 现在好火爆，排队喽。
    /// </summary>
    [Serializable]
    [ProtoContract]
    [EntityTable(ZyGames.Framework.Model.CacheType.Dictionary, StorageType = StorageType.ReadWriteRedis)]
    public class BussinessInst : BaseEntity
    {
        /// <summary>
        /// The parameterless constructor is needed so the serializer and cache can create empty
        /// instances.
        /// </summary>
        public BussinessInst()
            : base()
        {
        }

        /// <summary>
        /// The identity comes from the owning tribe, not from ID, so every business of one tribe
        /// shares it.
        /// </summary>
        protected override int GetIdentityId()
        {
            return this.TribeInstID;
        }

        public override int GetID()
        {
            return this.ID;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [EntityField(true)]
        [EntityFieldExtend]
        [ProtoMember(1)]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the owning tribe.
        /// </summary>
        /// <value>The identifier of the owning tribe.</value>
        [EntityField(true)]
        [EntityFieldExtend]
        [ProtoMember(2)]
        public int TribeInstID { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [EntityFieldExtend]
        [ProtoMember(3)]
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        [EntityFieldExtend]
        [ProtoMember(4)]
        public int State { get; set; }

        /// <summary>
        /// Gets or sets the create time oa.
        /// </summary>
        /// <value>The create time oa.</value>
        [EntityFieldExtend]
        [ProtoMember(5)]
        public double CreateTimeOA { get; set; }

        /// <summary>
        /// Gets the create time.
        /// </summary>
        /// <value>The create time.</value>
        public DateTime CreateTime
        {
            get
            {
                // The stored value is an OLE Automation date: days since 1899-12-30, with the
                // fraction giving the time of day. For example, 1.5 is 1899-12-31 12:00.
                // FromOADate throws for values outside its range.
                return DateTime.FromOADate(this.CreateTimeOA);
            }
        }


        /// <summary>
        /// Gets or sets the total time.
        /// </summary>
        /// <value>The total time.</value>
        [ProtoMember(12)]
        public float TotalTime { get; set; }

        /// <summary>
        /// Gets or sets the proto identifier.
        /// </summary>
        /// <value>The identifier of the proto.</value>
        [ProtoMember(13)]
        public int ProtoID { get; set; }

        public BussinessStateEnum MyState
        {
            get
            {
                // Any stored int is cast without a range check; an unknown value gives an
                // undefined enum member rather than an error.
                return (BussinessStateEnum)State;
            }
        }

    
    }

    /// <summary>
    /// 随机对象
    /// </summary>
    public struct RndRateData
    {
        /// <summary>
        /// The identifier of the team instance.
        /// </summary>
        public int TeamInstID;

        /// <summary>
        /// Because this is a struct, changes made to a copy do not reach the original stored in a
        /// list or field.
        /// </summary>
        public int InstID;


        /// <summary>
        /// Gets or sets the minimum rate.
        /// </summary>
        /// <value>The minimum rate.</value>
        public int MinRate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the maximum rate.
        /// </summary>
        /// <value>The maximum rate.</value>
        public int MaxRate
        {
            get;
            set;
        }
    }

  



    /// <summary>
    /// ProtoMember numbers form the wire and storage layout; changing or reusing one breaks reading
    /// of existing data.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [EntityTable(ZyGames.Framework.Model.CacheType.Dictionary, StorageType = StorageType.ReadWriteRedis)]
    public class LeagueInst : BaseEntity
    {
        /// <summary>
        /// The lock object has no ProtoMember, so it is not serialized. Every deserialized instance
        /// gets a fresh one.
        /// </summary>
        public object LockMe = new object();
        public LeagueInst()
            : base()
        {
        }

        /// <summary>
        /// As with business records, the identity is the owning tribe rather than the league's own
        /// ID.
        /// </summary>
        protected override int GetIdentityId()
        {
            return this.TribeInstID;
        }

        public override int GetID()
        {
            return this.ID;
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [EntityField(true)]
        [ProtoMember(1)]
        public int ID { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the owning tribe.
        /// </summary>
        /// <value>The identifier of the owning tribe.</value>
        [EntityField(true)]
        [ProtoMember(2)]
        public int TribeInstID { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [ProtoMember(3)]
        public int Type { get; set; }


        /// <summary>
        /// Gets My Type.
        /// </summary>
        /// <value>My Type.</value>
        public GameTypeEnum MyType
        {
            get
            {
                // The int is cast unchecked, so unknown codes become undefined enum members.
                return (GameTypeEnum)Type;
            }
        }


        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        [ProtoMember(4)]
        public int State { get; set; }

        /// <summary>
        /// Gets my State.
        /// </summary>
        /// <value>My State.</value>
        public LeagueStateEnum MyState
        {
            get
            {
                return (LeagueStateEnum)State;
            }
        }


  

        /// <summary>
        /// Gets or sets the create time oa.
        /// </summary>
        /// <value>The create time oa.</value>
        [ProtoMember(5)]
        public double CreateTimeOA { get; set; }

        /// <summary>
        /// Gets the create time.
        /// </summary>
        /// <value>The create time.</value>
        public DateTime CreateTime
        {
            get
            {
                return DateTime.FromOADate(this.CreateTimeOA);
            }
        }



        /// <summary>
        /// Gets or sets the grade.
        /// </summary>
        /// <value>The grade.</value>
        [ProtoMember(11)]
        public int Grade { get; set; }

        [ProtoMember(12)]
        public string Name { get; set; }

        /// <summary>
        /// Members may be null after deserializing a record that lacks the field; check before use.
        /// </summary>
        [ProtoMember(13)]
        public CacheList<int> Members { get; set; }

        [ProtoMember(14)]
        public int StartDay { get; set; }

        [ProtoMember(15)]
        public int Rounds { get; set; }

        /// <summary>
        /// CurRound is not tied to Rounds here; nothing in this class keeps it within range.
        /// </summary>
        [ProtoMember(16)]
        public int CurRound { get; set; }

        [ProtoMember(17)]
        public CacheList<int> Matches { get; set; }
    }
}
