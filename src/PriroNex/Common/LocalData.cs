/*
 * Holds the row types for the game's data tables, all ZeroFormatter-serializable subclasses of
 * ObjectData, each paired with a property that returns the shared DataCache<T>.Instance for that
 * type. Because these properties read a static per-type instance, every LocalData object sees the
 * same caches. A few helpers filter those caches: by a property name passed as a string, such as
 * "Type", "Slot" or "StoryID", and sometimes by a second field. Properties marked IgnoreFormat
 * turn stored int fields into enums and are not serialized. AutoID draws new IDs from the DataID
 * counter on LocalDataManager.Instance.DataBank.
 */
using UnityEngine;
using System.Collections.Generic;
using ZeroFormatter;
using PriroNex.Model;

namespace PriroNex.Common
{
	public class LocalData
	{

		/// <summary>
		/// GetID reads the stored ID, while AutoID assigns a fresh ID from the shared counter and
		/// returns it.
		/// </summary>
		public interface IObjectData
		{
			int GetID();
			int AutoID();
		}

		[ZeroFormattable]
		public class ObjectData : IObjectData
		{
			/// <summary>
			/// The base-class indexes sit at 100 and up, so subclass indexes starting at 0 or 1
			/// stay distinct within one hierarchy. ZeroFormatter requires these properties to be
			/// virtual.
			/// </summary>
			[Index(100)]
			public virtual int ID{get; set;}
			/// <summary>
			/// Type is the key that GetProductsByType and GetGoodsDataByTypeAndCount query by the
			/// string "Type", so renaming it would break those lookups.
			/// </summary>
			[Index(101), ObjectKey(KeyOfList=true)]
			public virtual int Type {get; set;}
			[Index(102)]
			public virtual string Name {get; set;}
			[Index(103)]
			public virtual string Icon {get; set;}
			[Index(104)]
			public virtual string Info {get; set;}

			public ObjectData()
			{
			}

			public int GetID()
			{
				return ID;
			}

			/// <summary>
			/// Interlocked.Increment bumps DataID atomically, so concurrent callers get distinct
			/// values. Starting from DataID 0, the first call sets ID to 1 and the second to 2.
			/// Reading LocalDataManager.Instance creates the manager if it does not exist yet, and
			/// the prior ID is overwritten.
			/// </summary>
			public int AutoID()
			{
				ID = System.Threading.Interlocked.Increment (ref LocalDataManager.Instance.DataBank.DataID);
				return ID;
			}
		}

		[ZeroFormattable]
		public class CommonData:ObjectData
		{
			[Index(0)]
			public virtual int MatchProgSecs{ get; set; }
			[Index(1)]
			public virtual float MatchProgSpeed{ get; set; }
			[Index(2)]
			public virtual float MatchProgDelay{ get; set; }
			[Index(3)]
			public virtual float EcoGrowRate{ get; set; }
			[Index(4)]
			public virtual float EcoReactionRate{ get; set; }
			[Index(5)]
			public virtual float EcoIntelRate{ get; set; }
			[Index(6)]
			public virtual float EcoKillRate{ get; set; }
			[Index(7)]
			public virtual float EcoTimeRate{ get; set; }
			[Index(8)]
			public virtual float KillReacRate{ get; set; }
			[Index(9)]
			public virtual float KillIntelRate{ get; set; }
			[Index(10)]
			public virtual float KillTeamRate{ get; set; }
			[Index(11)]
			public virtual float KillEcoRate{ get; set; }
			[Index(12)]
			public virtual float TowIntelRate{ get; set; }
			[Index(13)]
			public virtual float TowReacRate{ get; set; }
			[Index(14)]
			public virtual float TowTeamRate{ get; set; }
			[Index(15)]
			public virtual float TowKillRate{ get; set; }
			[Index(16)]
			public virtual int MaxPlayerAttribs{ get; set; }
			[Index(17)]
			public virtual float AddPowerPerSecs{ get; set; }
			[Index(18)]
			public virtual int LittleGameMax{ get; set; }
			[Index(19)]
			public virtual float GameCursurSpeed{ get; set; }
			[Index(20)]
			public virtual int InitialMoney{ get; set; }
			[Index(21)]
			public virtual int InitialDiamond{ get; set; }
			[Index(22)]
			public virtual int InitialPower{ get; set; }
			[Index(23)]
			public virtual float SkipGameTime{ get; set; }
		}
		/// <summary>
		/// Private, so callers reach common settings only through GetCommonData.
		/// </summary>
		DataCache<CommonData> CommonDB
		{
			get{ return DataCache<CommonData>.Instance;}
		}
		/// <summary>
		/// Returns the first CommonData row, or null when the table has no rows, so callers must
		/// handle null.
		/// </summary>
		public CommonData GetCommonData()
		{
			CommonData data = null;
			if (CommonDB.DataList.Count > 0) {
				data = CommonDB.DataList [0];
			}
			return data;
		}

		#region "Product

		/// <summary>
		/// The values are not contiguous, because Type ints are cast straight to this enum.
		/// </summary>
		public enum ProductTypeEnum
		{
			None = 0,
			Diamond = 1,
			Power = 2,
			Money = 4,
			Fans = 5,
			AddPlayer = 6,
			RemovePlayer = 7,
			RunTable = 8,
			TalkGame = 9,
			SlotGame = 10,
			Equip = 90,
			RMB = 100,
		}

		[ZeroFormattable]
		public class ProductData:ObjectData
		{
			[Index(0)]
			public virtual int Money{ get; set; }
			[IgnoreFormat]
			public ProductTypeEnum MyType{
				get {
					return (ProductTypeEnum)this.Type;
				}
			}
		}
		public DataCache<ProductData> ProductDB
		{
			get{ return DataCache<ProductData>.Instance;}
		}

		public ProductData GetProductData(int id)
		{
			return ProductDB.GetDataByKey (id);
		}

		public List<ProductData> GetProductsByType(ProductTypeEnum ptype)
		{
			// Fetches every product whose Type matches the enum's int value, for example 2 for
			// Power.
			return ProductDB.GetDataListByKey ("Type", (int)ptype);
		}
		#endregion

		#region "Diamond"
		[ZeroFormattable]
		public class DiamondByTimeData:ObjectData
		{
			/// <summary>
			/// TimeSecond is the key for this table. Its indexes start at 1, and 0 is not used.
			/// </summary>
			[ObjectKey(PrimaryKey=true)]
			[Index(1)]
			public virtual int TimeSecond{ get; set; }
			[Index(2)]
			public virtual int Diamond{ get; set; }
		}
		public DataCache<DiamondByTimeData> DiamondByTimeDB
		{
			get{ return DataCache<DiamondByTimeData>.Instance;}
		}
		#endregion

		#region "Player and Team"
		[ZeroFormattable]
		public class TeamData:ObjectData
		{
			/// <summary>
			/// League is a list key, and Type, inherited, is another.
			/// </summary>
			[Index(0), ObjectKey(KeyOfList=true)]
			public virtual int League{ get; set; }
			[IgnoreFormat]
			public GameTypeEnum MyType{
				get {
					return (GameTypeEnum)this.Type;
				}
				// The setter writes through to Type, which is the serialized field, so setting
				// MyType changes what gets saved.
				set{ this.Type = (int)value;}
			}
		}
		public DataCache<TeamData> TeamDB
		{
			get{ return DataCache<TeamData>.Instance;}
		}
		[ZeroFormattable]
		public class PlayerData:ObjectData
		{
			/// <summary>
			/// Players can be listed by League or by TeamID through the cache's list-key lookups.
			/// </summary>
			[Index(0), ObjectKey(KeyOfList=true)]
			public virtual int League{ get; set; }
			[Index(1), ObjectKey(KeyOfList=true)]
			public virtual int TeamID{ get; set; }
			[Index(2)]
			public virtual int Position{ get; set; }
			[Index(3)]
			public virtual int Age{ get; set; }
			[Index(4)]
			public virtual int Sex{ get; set; }
			[Index(5)]
			public virtual int Star{ get; set; }
			[Index(6)]
			public virtual int Total{ get; set; }
			[Index(7)]
			public virtual int Wins{ get; set; }
			[Index(8)]
			public virtual int MVP{ get; set; }
			[Index(9)]
			public virtual int AttIntel {get; set;}
			[Index(10)]
			public virtual int AttReaction {get; set;}
			[Index(11)]
			public virtual int AttGrowth {get; set;}
			[Index(12)]
			public virtual int AttTeamwork {get; set;}
			[Index(13)]
			public virtual bool IsStar{ get; set; }
			[IgnoreFormat]
			public GameTypeEnum MyType{
				get {
					return (GameTypeEnum)this.Type;
				}
				set{ this.Type = (int)value;}
			}
		}
		public DataCache<PlayerData> PlayerDB
		{
			get{ return DataCache<PlayerData>.Instance;}
		}
		#endregion

		#region "Mine"
		[ZeroFormattable]
		public class TribeGradeGrowthData:ObjectData
		{
			[Index(0),ObjectKey(PrimaryKey=true)]
			public virtual int Grade{ get; set; }
			[Index(1)]
			public virtual int NeedFans{ get; set; }
			[Index(2)]
			public virtual int NeedMoney{ get; set; }
			[Index(3)]
			public virtual int MaxPower{ get; set; }
		}
		public DataCache<TribeGradeGrowthData> TribeGradeGrowthDB
		{
			get{ return DataCache<TribeGradeGrowthData>.Instance;}
		}
		#endregion

		#region "League"
		[ZeroFormattable]
		public class LeagueData:ObjectData
		{
			[Index(0)]
			public virtual int WinMoney{ get; set; }
			[Index(1)]
			public virtual int WinFans{ get; set; }
			[Index(2)]
			public virtual int LoseFans{ get; set; }
			[Index(3)]
			public virtual int TotalFans{ get; set; }
			[Index(5)]
			public virtual int Top1Money{ get; set; }
			[Index(6)]
			public virtual int Top2Money{ get; set; }
			[Index(7)]
			public virtual int Top3Money{ get; set; }
			[Index(8)]
			public virtual int Top4Money{ get; set; }
			[Index(9)]
			public virtual int Top5Money{ get; set; }
			[Index(10)]
			public virtual int Top6Money{ get; set; }
			[Index(11)]
			public virtual int Top7Money{ get; set; }
			[Index(12)]
			public virtual int Top8Money{ get; set; }
			[Index(13)]
			public virtual int Top9Money{ get; set; }
			[Index(14)]
			public virtual int Top10Money{ get; set; }
			[Index(15)]
			public virtual int SlotGame{ get; set; }
			[Index(16)]
			public virtual int TalkGame1{ get; set; }
			[Index(17)]
			public virtual int TalkGame2{ get; set; }
			[Index(18)]
			public virtual int TalkGame3{ get; set; }
			/// <summary>
			/// This is not marked with Index, so it is never serialized. It exists only as the
			/// cache behind TopMoneyList.
			/// </summary>
			List<int> m_topmoney;

			/// <summary>
			/// Built once on first read, in rank order, so index 0 is Top1Money and index 9 is
			/// Top10Money. Values assigned to TopNMoney afterwards do not show up, and every caller
			/// gets the same mutable list.
			/// </summary>
			[IgnoreFormat]
			public List<int> TopMoneyList{
				get{
					if (m_topmoney == null) {
						m_topmoney = new List<int> ();
						m_topmoney.Add (Top1Money);
						m_topmoney.Add (Top2Money);
						m_topmoney.Add (Top3Money);
						m_topmoney.Add (Top4Money);
						m_topmoney.Add (Top5Money);
						m_topmoney.Add (Top6Money);
						m_topmoney.Add (Top7Money);
						m_topmoney.Add (Top8Money);
						m_topmoney.Add (Top9Money);
						m_topmoney.Add (Top10Money);
					}
					return m_topmoney;
				}
			}


		}

		public DataCache<LeagueData> LeagueDB
		{
			get{ return DataCache<LeagueData>.Instance;}
		}
		#endregion

		#region "Bussiness"
		[ZeroFormattable]
		public class BussinessData:ObjectData
		{
			[Index(0)]
			public virtual int Grade{ get; set; }
			[Index(1)]
			public virtual int Money{ get; set; }
			[Index(2)]
			public virtual int Fans{ get; set; }
			[Index(3)]
			public virtual int TotalTime{ get; set; }
			[Index(4)]
			public virtual int Power{ get; set; }
		}
		public DataCache<BussinessData> BussinessDB
		{
			get{ return DataCache<BussinessData>.Instance;}
		}
		#endregion

		#region "Scout"
		[ZeroFormattable]
		public class ScoutData:ObjectData
		{
			[Index(0)]
			public virtual int Grade{ get; set; }
			[Index(1)]
			public virtual int StarMin{ get; set; }
			[Index(2)]
			public virtual int StarMax{ get; set; }
			[Index(3)]
			public virtual int Money{ get; set; }
			[Index(4)]
			public virtual int TotalTime{ get; set; }
			[Index(5)]
			public virtual int TotalMin{ get; set; }
			[Index(6)]
			public virtual int TotalMax{ get; set; }
			[Index(7)]
			public virtual int WinMin{ get; set; }
			[Index(8)]
			public virtual int WinMax{ get; set; }
			[Index(9)]
			public virtual float CellStarOdds{ get; set; }
			[Index(10)]
			public virtual int Power{ get; set; }
		}
		public DataCache<ScoutData> ScoutDB
		{
			get{ return DataCache<ScoutData>.Instance;}
		}
		[ZeroFormattable]
		public class PlayerStarData:ObjectData
		{
			/// <summary>
			/// Star is the key, and index 1 is not used in this type.
			/// </summary>
			[Index(0),ObjectKey(PrimaryKey=true)]
			public virtual int Star{ get; set; }
			[Index(2)]
			public virtual int AttMin{ get; set; }
			[Index(3)]
			public virtual int AttMax{ get; set; }

		}
		public DataCache<PlayerStarData> PlayerStarDB
		{
			get{ return DataCache<PlayerStarData>.Instance;}
		}
		#endregion

		#region "Match"
		[ZeroFormattable]
		public class MatchEventData:ObjectData
		{
			[Index(0)]
			public virtual int Need{ get; set; }
			/// <summary>
			/// Converts the inherited Type to MatchProgTypeEnum with an unchecked cast.
			/// </summary>
			[IgnoreFormat]
			public MatchProgTypeEnum MyType{
				get {
					return (MatchProgTypeEnum)this.Type;
				}
			}
		}
		public DataCache<MatchEventData> MatchEventDB
		{
			get{ return DataCache<MatchEventData>.Instance;}
		}
		#endregion

		#region "Slot"
		[ZeroFormattable]
		public class ItemsBySlotData:ObjectData
		{
			/// <summary>
			/// Slot is the list key that GetItemsBySlot queries by the string "Slot".
			/// </summary>
			[Index(1), ObjectKey(KeyOfList=true)]
			public virtual int Slot{ get; set; }
			[Index(2)]
			public virtual int ItemID{ get; set; }
			[Index(3)]
			public virtual int ItemCount{ get; set; }
			[Index(4)]
			public virtual float Speed{ get; set; }
			[Index(5)]
			public virtual bool IsChance{ get; set; }
		}
		public DataCache<ItemsBySlotData> ItemsBySlotDB
		{
			get{ return DataCache<ItemsBySlotData>.Instance;}
		}
		/// <summary>
		/// Filters the rows for one slot by their IsChance flag into a new list. For example, if
		/// slot 2 has rows with IsChance true, false and true, passing true returns the first and
		/// third rows. If no row matches, the result is empty.
		/// </summary>
		public List<ItemsBySlotData> GetItemsBySlot(int slot, bool ischarce)
		{
			var rlist = new List<ItemsBySlotData> ();
			var dlist = ItemsBySlotDB.GetDataListByKey ("Slot", slot);
			for (int i = 0; i < dlist.Count; i++) {
				var data = dlist [i];
				if (data.IsChance == ischarce) {
					rlist.Add (data);
				}
			}
			return rlist;
		}

		/// <summary>
		/// Carries only the inherited ID, Type, Name, Icon and Info fields.
		/// </summary>
		[ZeroFormattable]
		public class SlotsItemData:ObjectData
		{

		}
		public DataCache<SlotsItemData> SlotsItemDB
		{
			get{ return DataCache<SlotsItemData>.Instance;}
		}

		public enum AttribTypeEnum
		{
			AttIntel = 0,
			AttReaction = 1,
			AttGrowth = 2,
			AttTeamwork = 3,
			All = 4,
			WeakPoint = 5,
		}

		[ZeroFormattable]
		public class SlotsGroupData:ObjectData
		{
			/// <summary>
			/// Reads EventType as an AttribTypeEnum, where 4 (All) and 5 (WeakPoint) fall outside
			/// the four single attributes.
			/// </summary>
			[IgnoreFormat]
			public AttribTypeEnum MyEventType{
				get {
					return (AttribTypeEnum)this.EventType;
				}
			}
			[Index(2)]
			public virtual int EventType{ get; set; }
			[Index(3)]
			public virtual int EventPoint{ get; set; }
			[Index(4)]
			public virtual int Item1{ get; set; }
			[Index(5)]
			public virtual int Item2{ get; set; }
			[Index(6)]
			public virtual int Item3{ get; set; }
			List<int> m_items;
			/// <summary>
			/// Same caching as TopMoneyList: Item1 to Item3 are captured on first read, in order,
			/// and later changes to those fields are not reflected.
			/// </summary>
			[IgnoreFormat]
			public List<int> ItemList{
				get{
					if (m_items == null) {
						m_items = new List<int> ();
						m_items.Add (Item1);
						m_items.Add (Item2);
						m_items.Add (Item3);
					}
					return m_items;
				}
			}
		}
		public DataCache<SlotsGroupData> SlotsGroupDB
		{
			get{ return DataCache<SlotsGroupData>.Instance;}
		}
		#endregion

		#region "Story"
		public enum StoryTriggerEnum
		{
			LeagueRank = 0,
			TotalDay = 1,
			TotalFans = 2,
			TribeGrade = 3,
			TotalMoney = 4,
			LeagueStart = 5,
		}
		public enum StoryResultEnum
		{
			None = 0,
			Money = 1,
			Diamond = 2,
			Power = 3,
			RemovePlayer = 4,
			AddPlayer = 5,
			AttIntel = 6,
			AttReaction = 7,
			AttGrowth = 8,
			AttTeamwork = 9,
			Fans = 10,
		}
		[ZeroFormattable]
		public class StoryData:ObjectData
		{
			[Index(0)]
			public virtual int TriggerValue{ get; set; }
			[Index(1)]
			public virtual int TriggerValue2{ get; set; }
			[Index(2)]
			public virtual int ResultType{ get; set; }
			[Index(3)]
			public virtual int ResultValue{ get; set; }
			[Index(4)]
			public virtual int ResultDays{ get; set; }
			[Index(5)]
			public virtual string BGTexture{ get; set; }
			[Index(6)]
			public virtual int ParentID{ get; set; }
			/// <summary>
			/// The trigger kind comes from the inherited Type, while the result kind comes from
			/// ResultType, so the two enums read different fields.
			/// </summary>
			[IgnoreFormat]
			public StoryTriggerEnum MyType{
				get {
					return (StoryTriggerEnum)this.Type;
				}
			}
			[IgnoreFormat]
			public StoryResultEnum MyResult{
				get {
					return (StoryResultEnum)this.ResultType;
				}
			}
		}
		public DataCache<StoryData> StoryDB
		{
			get{ return DataCache<StoryData>.Instance;}
		}
		[ZeroFormattable]
		public class DialogData:ObjectData
		{
			/// <summary>
			/// StoryID is the list key that GetDialogDataList queries by the string "StoryID".
			/// </summary>
			[Index(1), ObjectKey(KeyOfList=true)]
			public virtual int StoryID{ get; set; }
			[Index(2)]
			public virtual int AvatarID{ get; set; }
			[Index(3)]
			public virtual int Animation{ get; set; }
			[Index(4)]
			public virtual string Words{ get; set; }
			[Index(5)]
			public virtual float Speed{ get; set; }
			[Index(6)]
			public virtual bool IsSkip{ get; set; }
			[Index(7)]
			public virtual string Picture{ get; set; }
		}
		public DataCache<DialogData> DialogDB
		{
			get{ return DataCache<DialogData>.Instance;}
		}
		/// <summary>
		/// Returns all dialog rows for one story, in whatever order the cache's list holds them.
		/// </summary>
		public List<DialogData> GetDialogDataList(int storyid){
			return DialogDB.GetDataListByKey ("StoryID", storyid);
		}
		#endregion

		#region "商店"
		[ZeroFormattable]
		public class GoodsData:ObjectData
		{
			[Index(0)]
			public virtual int Count{ get; set; }
			[Index(1)]
			public virtual int PriceType{ get; set; }
			[Index(2)]
			public virtual int Price{ get; set; }
			/// <summary>
			/// Type names the item being sold, and PriceType names the currency, both through the
			/// same ProductTypeEnum.
			/// </summary>
			[IgnoreFormat]
			public ProductTypeEnum MyType{
				get {
					return (ProductTypeEnum)this.Type;
				}
			}
			[IgnoreFormat]
			public ProductTypeEnum MyPriceType{
				get {
					return (ProductTypeEnum)this.PriceType;
				}
			}
		}
		public DataCache<GoodsData> GoodsDB
		{
			get{ return DataCache<GoodsData>.Instance;}
		}
		/// <summary>
		/// Returns the first goods row of the given type whose Count equals count, or null when
		/// there is none or the list is null. For example, Diamond rows with Count 10 and 50,
		/// queried with 50, return the second row.
		/// </summary>
		public GoodsData GetGoodsDataByTypeAndCount(ProductTypeEnum ptype, int count)
		{
			GoodsData data = null;
			var glist = GoodsDB.GetDataListByKey ("Type", (int)ptype);
			if (glist != null) {
				for (int i = 0; i < glist.Count; i++) {
					if (glist [i].Count == count) {
						data = glist [i];
						break;
					}
				}
			}
			return data;
		}
		#endregion

		#region "Trading"
		[ZeroFormattable]
		public class TableItemData:ObjectData
		{
			[Index(1)]
			public virtual int ItemID{ get; set; }
			[Index(2)]
			public virtual int ItemCount{ get; set; }
			[Index(3)]
			public virtual int Weight{ get; set; }
		}
		public DataCache<TableItemData> TableItemDB
		{
			get{ return DataCache<TableItemData>.Instance;}
		}
		#endregion

		#region "Match Attributes"
		[ZeroFormattable]
		public class PositionAttribData:ObjectData
		{
			[Index(0),ObjectKey(PrimaryKey=true)]
			public virtual int Position{ get; set; }
			[Index(1)]
			public virtual float AttIntel{ get; set; }
			[Index(2)]
			public virtual float AttReaction{ get; set; }
			[Index(3)]
			public virtual float AttGrowth{ get; set; }
			[Index(4)]
			public virtual float AttTeamwork{ get; set; }
		}
		public DataCache<PositionAttribData> PositionAttribDB
		{
			get{ return DataCache<PositionAttribData>.Instance;}
		}
		[ZeroFormattable]
		public class MatchTalkData:ObjectData
		{
			[Index(0)]
			public virtual int Width{ get; set; }
			[Index(1)]
			public virtual float Rate{ get; set; }
			[Index(2)]
			public virtual int ColorR{ get; set; }
			[Index(3)]
			public virtual int ColorG{ get; set; }
			[Index(4)]
			public virtual int ColorB{ get; set; }
		}
		public DataCache<MatchTalkData> MatchTalkDB
		{
			get{ return DataCache<MatchTalkData>.Instance;}
		}
		[ZeroFormattable]
		public class MatchMoraleData:ObjectData
		{
			[Index(0)]
			public virtual float ReducePerSec{ get; set; }
			[Index(1)]
			public virtual int TowerPoint{ get; set; }
			[Index(2)]
			public virtual int KillPoint{ get; set; }
			[Index(3)]
			public virtual int ByEco{ get; set; }
			[Index(4)]
			public virtual int InitPoint{ get; set; }
		}
		public DataCache<MatchMoraleData> MatchMoraleDB
		{
			get{ return DataCache<MatchMoraleData>.Instance;}
		}
		/// <summary>
		/// Holds the resolved morale row once found, or a default row.
		/// </summary>
		MatchMoraleData m_morale_data;
		/// <summary>
		/// Takes the first MatchMoraleDB row through the manager's DataBank. If the table is empty,
		/// it falls back to a new MatchMoraleData whose numeric fields are all zero. Once either
		/// value is stored it is never looked up again, so a table loaded later will not replace a
		/// fallback already created.
		/// </summary>
		public MatchMoraleData MyMoraleData{
			get{ 
				if (m_morale_data == null && LocalDataManager.Instance != null && LocalDataManager.Instance.DataBank != null 
					&& LocalDataManager.Instance.DataBank.MatchMoraleDB.DataList.Count > 0) {
					m_morale_data = LocalDataManager.Instance.DataBank.MatchMoraleDB.DataList [0];
				}
				if (m_morale_data == null) {
					m_morale_data = new MatchMoraleData ();
				}
				return m_morale_data;
			}
		}
		#endregion

		#region "Work"
		[ZeroFormattable]
		public class WorkData:ObjectData
		{
			[Index(0)]
			public virtual int Grade{ get; set; }
			[Index(1)]
			public virtual int Money{ get; set; }
			[Index(2)]
			public virtual int Fans{ get; set; }
			[Index(3)]
			public virtual int TotalTime{ get; set; }
			[Index(4)]
			public virtual int PlayerCount{ get; set; }
			/// <summary>
			/// Indexes 5 to 9 are not used in this type.
			/// </summary>
			[Index(10)]
			public virtual int Power{ get; set; }
			[Index(11)]
			public virtual int AttIntel {get; set;}
			[Index(12)]
			public virtual int AttReaction {get; set;}
			[Index(13)]
			public virtual int AttGrowth {get; set;}
			[Index(14)]
			public virtual int AttTeamwork {get; set;}
		}
		public DataCache<WorkData> WorkDB
		{
			get{ return DataCache<WorkData>.Instance;}
		}
		#endregion

		/// <summary>
		/// This is the counter behind ObjectData.AutoID. It is a public field, not a property,
		/// because Interlocked.Increment needs a ref to it.
		/// </summary>
		public int DataID = 0;

		public LocalData ()
		{
		}

	}
}
