/*
 * Binds the PriroNex.Common.LocalData types to binary formatters. StoryResultEnum gets a plain
 * formatter and a Nullable formatter, both fixed-size. Each of the twenty-three other types gets
 * an empty subclass of ObjectFormatter that inherits all of its behavior. The enum formatters read
 * and write at the offset they are given through BinaryUtil and report how many bytes they used,
 * so a caller moves its own cursor by the returned count or by byteSize. None of these classes
 * declares a field, and TTypeResolver only passes through to the base classes.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Common
{
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;

    /// <summary>
    /// Enums as a 4-byte int (nullable: a flag byte, then the int); [Index] classes through the
    /// runtime's object formatter.
    /// </summary>
    public class LocalData_StoryResultEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Common.LocalData.StoryResultEnum> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Returns a fixed 4. This must stay equal to what Serialize returns and to byteSize in
        /// Deserialize, or every field after this one would be read from the wrong place.
        /// </summary>
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Casts the enum to its int value, writes it at offset and returns the count that
        /// WriteInt32 reports. The array is passed by ref, so a buffer that BinaryUtil replaces
        /// while growing it reaches the caller.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Common.LocalData.StoryResultEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// Reads the four bytes at offset and casts them back to the enum. The cast does not check
        /// for a defined member, so a stored 99 comes back as (StoryResultEnum)99 rather than
        /// failing.
        /// </summary>
        public override global::PriroNex.Common.LocalData.StoryResultEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Common.LocalData.StoryResultEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Nullable layout: byte 0 holds the HasValue flag and bytes 1 to 4 hold the int. All 5 bytes
    /// count whether or not a value is present.
    /// </summary>
    public class NullableLocalData_StoryResultEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Common.LocalData.StoryResultEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Common.LocalData.StoryResultEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // Value is read only under the HasValue guard. For null the int slot is not written,
            // and EnsureCapacity is called instead so the array still covers the field.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            // Returns 5 on both branches. For example, a null written at offset 10 still spans 10
            // to 14, and the next field starts at 15.
            return 5;
        }
        public override global::PriroNex.Common.LocalData.StoryResultEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The int at offset + 1 is read only when the flag is true, so the four slot bytes of
            // a null are never interpreted.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Common.LocalData.StoryResultEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Common.LocalData.StoryResultEnum?)null;
        }
    }

    /// <summary>
    /// Has no body: it only closes ObjectFormatter over ObjectData, and all reading and writing
    /// come from the base. The same holds for every class below it in this file.
    /// </summary>
    public class LocalData_ObjectDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.ObjectData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_CommonDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.CommonData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_ProductDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.ProductData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_DiamondByTimeDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.DiamondByTimeData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_TeamDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.TeamData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_PlayerDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.PlayerData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_TribeGradeGrowthDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.TribeGradeGrowthData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_LeagueDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.LeagueData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_BussinessDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.BussinessData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_ScoutDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.ScoutData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_PlayerStarDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.PlayerStarData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_MatchEventDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.MatchEventData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_ItemsBySlotDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.ItemsBySlotData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_SlotsItemDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.SlotsItemData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_SlotsGroupDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.SlotsGroupData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_StoryDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.StoryData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_DialogDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.DialogData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_GoodsDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.GoodsData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_TableItemDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.TableItemData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_PositionAttribDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.PositionAttribData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_MatchTalkDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.MatchTalkData> where TTypeResolver : ITypeResolver, new() { }

    public class LocalData_MatchMoraleDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.MatchMoraleData> where TTypeResolver : ITypeResolver, new() { }

    /// <summary>
    /// How WorkData is written cannot be changed here, because this line only fixes the generic
    /// arguments.
    /// </summary>
    public class LocalData_WorkDataFormatter<TTypeResolver> : ObjectFormatter<TTypeResolver, global::PriroNex.Common.LocalData.WorkData> where TTypeResolver : ITypeResolver, new() { }
}
