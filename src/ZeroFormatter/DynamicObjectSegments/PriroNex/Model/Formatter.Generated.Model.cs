/*
 * Gives each of nine PriroNex.Model enums two fixed-size formatters, one for the enum and one for
 * its Nullable form, all built on BinaryUtil reads and writes at a caller-supplied offset.
 * Serialize writes at offset and returns the bytes it used, and Deserialize reads at the same
 * offset and reports that count through byteSize. GetLength announces the count up front, and the
 * three must agree or later fields in the buffer are read from the wrong place. The pairs are
 * independent of one another and declare no fields.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Model
{
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;

    /// <summary>
    /// Enums as a 4-byte int (nullable: a flag byte, then the int); [Index] classes through the
    /// runtime's object formatter.
    /// </summary>
    public class BussinessStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.BussinessStateEnum> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Returns 4, the exact count that Serialize writes and Deserialize consumes for
        /// BussinessStateEnum.
        /// </summary>
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Writes the int value of the enum at offset. For example, a value of 2 at offset 0 fills
        /// bytes 0 to 3 and returns 4, so the next field goes at offset 4.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.BussinessStateEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// Casts the stored int back to BussinessStateEnum. The cast never checks for a defined
        /// member, so a stored 99 comes back as (BussinessStateEnum)99.
        /// </summary>
        public override global::PriroNex.Model.BussinessStateEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.BussinessStateEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// The Nullable BussinessStateEnum takes one byte more than the plain form, because the flag
    /// byte comes before the four int bytes.
    /// </summary>
    public class NullableBussinessStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.BussinessStateEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.BussinessStateEnum? value)
        {
            // The flag is written before the branch, so the reader can decide from that first byte
            // alone whether the next four carry data.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // Value is touched only under the HasValue guard, where it cannot throw. For null, the
            // int slot is left as it is and only the buffer size is ensured, which keeps the fixed
            // 5-byte length true.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Model.BussinessStateEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // Both branches of the conditional need one type, hence (BussinessStateEnum?)null; the
            // enum branch converts to the nullable type implicitly. With a false flag, the four
            // bytes after it are never read.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.BussinessStateEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.BussinessStateEnum?)null;
        }
    }

    public class LeagueStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.LeagueStateEnum> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Fixed at 4. Any change to how LeagueStateEnum is written must change this number too, or
        /// readers would misplace every field that follows.
        /// </summary>
        public override int? GetLength() { return 4; }
        /// <summary>
        /// A negative member round-trips unchanged, since the same int goes in through WriteInt32
        /// and comes out through ReadInt32. For example, -1 at offset 12 fills bytes 12 to 15.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.LeagueStateEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// Reads the four bytes that Serialize wrote at the same offset, which must point at the
        /// start of this field. Unlike the nullable form, there is no flag byte to skip.
        /// </summary>
        public override global::PriroNex.Model.LeagueStateEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.LeagueStateEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableLeagueStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.LeagueStateEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.LeagueStateEnum? value)
        {
            // Writes true or false at offset for HasValue, and this byte alone decides how
            // Deserialize treats the field.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // For example, a value of 3 at offset 20 puts the flag at 20 and the int at 21 to 24.
            // A null at the same offset writes only the flag at 20.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            // Both branches return 5, so a caller's cursor advances by the same amount for null
            // and non-null values.
            return 5;
        }
        public override global::PriroNex.Model.LeagueStateEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A true flag is followed by ReadInt32 at offset + 1, which skips the flag byte. A
            // false flag yields null, with byteSize still 5.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.LeagueStateEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.LeagueStateEnum?)null;
        }
    }

    /// <summary>
    /// Plain formatter for MatchStateEnum: the enum travels as its int value in four bytes, with no
    /// header.
    /// </summary>
    public class MatchStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.MatchStateEnum> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.MatchStateEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// For bytes holding 7 at offset 40, it returns (MatchStateEnum)7 and sets byteSize to 4,
        /// so the caller resumes at offset 44.
        /// </summary>
        public override global::PriroNex.Model.MatchStateEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.MatchStateEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// The Nullable MatchStateEnum uses the same flag-then-int layout as the other nullable
    /// formatters in this file, at a fixed 5 bytes.
    /// </summary>
    public class NullableMatchStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.MatchStateEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.MatchStateEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // In the null case, EnsureCapacity takes the place of the int write, so the array
            // still reaches past the field's last byte even though nothing is stored there.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Model.MatchStateEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // byteSize is 5 even when the flag is false, matching the 5 bytes that Serialize
            // accounts for when writing null.
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.MatchStateEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.MatchStateEnum?)null;
        }
    }

    public class MatchProgTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.MatchProgTypeEnum> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Only the numeric value is stored. Renaming a member keeps old bytes readable, but
        /// changing a member's number changes what old bytes mean.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.MatchProgTypeEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::PriroNex.Model.MatchProgTypeEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.MatchProgTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Wraps MatchProgTypeEnum? so that a missing value can be told apart from every member,
    /// including one whose value is 0.
    /// </summary>
    public class NullableMatchProgTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.MatchProgTypeEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.MatchProgTypeEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Model.MatchProgTypeEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // Reads the flag at offset. Only a true flag leads to the int read at offset + 1 and
            // the cast to MatchProgTypeEnum.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.MatchProgTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.MatchProgTypeEnum?)null;
        }
    }

    public class PayTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.PayTypeEnum> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Returns 4 for PayTypeEnum, the same size that Serialize and Deserialize below use.
        /// </summary>
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.PayTypeEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// Mirrors Serialize: the offset Serialize wrote to is the offset to read from, and the
        /// four bytes there become the PayTypeEnum value.
        /// </summary>
        public override global::PriroNex.Model.PayTypeEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.PayTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullablePayTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.PayTypeEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.PayTypeEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // For a null PayTypeEnum? at offset 0, byte 0 holds false and bytes 1 to 4 are only
            // made to exist. Their contents do not matter, because Deserialize skips them.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Model.PayTypeEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed at 5 so a caller can step over the field without knowing whether it held a
            // value.
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.PayTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.PayTypeEnum?)null;
        }
    }

    /// <summary>
    /// Writes no flag, so it cannot represent a missing value, and a default PositionTypeEnum is
    /// written as 0.
    /// </summary>
    public class PositionTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.PositionTypeEnum> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Returns what WriteInt32 reports, which is the 4 bytes that GetLength promises.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.PositionTypeEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::PriroNex.Model.PositionTypeEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.PositionTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullablePositionTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.PositionTypeEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.PositionTypeEnum? value)
        {
            // The flag sits at offset itself, so the int for a present value starts one byte
            // later.
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Model.PositionTypeEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // Null comes back as (PositionTypeEnum?)null, not as the member with value 0, because
            // the flag is checked before anything else is read.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.PositionTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.PositionTypeEnum?)null;
        }
    }

    public class PlayerStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.PlayerStateEnum> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.PlayerStateEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// For an offset of 100, it reads bytes 100 to 103 and reports byteSize 4. Any int found
        /// there, whether a defined member or not, becomes the result.
        /// </summary>
        public override global::PriroNex.Model.PlayerStateEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.PlayerStateEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullablePlayerStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.PlayerStateEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.PlayerStateEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // A present PlayerStateEnum is written at offset + 1. A null only ensures capacity and
            // leaves whatever was already in those four bytes.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Model.PlayerStateEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // A false flag returns null without calling ReadInt32, so offset + 1 onward is not
            // read on that path.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.PlayerStateEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.PlayerStateEnum?)null;
        }
    }

    public class PlayerSexEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.PlayerSexEnum> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// The int value of PlayerSexEnum goes into four bytes at offset. For example, 1 at offset
        /// 50 occupies 50 to 53 and returns 4.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.PlayerSexEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::PriroNex.Model.PlayerSexEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.PlayerSexEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullablePlayerSexEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.PlayerSexEnum?> where TTypeResolver : ITypeResolver, new()
    {
        /// <summary>
        /// Five bytes: one flag plus four for the int value of PlayerSexEnum.
        /// </summary>
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.PlayerSexEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Model.PlayerSexEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // The bool read at offset picks the branch. For example, true at 60 reads the int at
            // 61 to 64, and the caller continues at 65 either way.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.PlayerSexEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.PlayerSexEnum?)null;
        }
    }

    public class GameTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.GameTypeEnum> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// GameTypeEnum is stored like the other enums here: a 4-byte int at offset, with 4
        /// returned.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.GameTypeEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::PriroNex.Model.GameTypeEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Model.GameTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableGameTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Model.GameTypeEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Model.GameTypeEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // As in the other nullable formatters, the int is written only when HasValue is true,
            // and 5 is returned either way.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Model.GameTypeEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // Returns null when the flag byte reads false. Otherwise it casts the int from offset
            // + 1 to GameTypeEnum, unchecked against its members.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Model.GameTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Model.GameTypeEnum?)null;
        }
    }
}
