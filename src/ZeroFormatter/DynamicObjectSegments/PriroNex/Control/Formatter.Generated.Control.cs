/*
 * Formats two PriroNex.Control enums, MatchProgStepEnum and MoneyEventEnum. Each has a 4-byte
 * plain form and a 5-byte Nullable form. Every formatter reads and writes at the caller's offset
 * through BinaryUtil and reports a fixed byte count that GetLength, Serialize and Deserialize
 * share, so a caller can step past the field by that count without inspecting it.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Control
{
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;

    /// <summary>
    /// Enums as a 4-byte int (nullable: a flag byte, then the int); [Index] classes through the
    /// runtime's object formatter.
    /// </summary>
    public class MatchProgStepEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Control.MatchProgStepEnum> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Stores (int)value at offset. For example, a MatchProgStepEnum of 5 at offset 8 fills
        /// bytes 8 to 11 and returns 4.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Control.MatchProgStepEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        /// <summary>
        /// The int is cast back without checking that it names a member, so unknown numbers pass
        /// through unchanged.
        /// </summary>
        public override global::PriroNex.Control.MatchProgStepEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Control.MatchProgStepEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    /// <summary>
    /// Puts the flag byte at offset and the int at offset + 1, 5 bytes in all whether the value is
    /// present or null.
    /// </summary>
    public class NullableMatchProgStepEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Control.MatchProgStepEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Control.MatchProgStepEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // On null, no int is written and only capacity is ensured, so the slot bytes hold
            // whatever was there before. Deserialize never reads them when the flag is false.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Control.MatchProgStepEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Control.MatchProgStepEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Control.MatchProgStepEnum?)null;
        }
    }

    public class MoneyEventEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Control.MoneyEventEnum> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 4; }
        /// <summary>
        /// Uses the same 4-byte int layout as MatchProgStepEnum. The two formatters have no fields
        /// and do not depend on each other.
        /// </summary>
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Control.MoneyEventEnum value) { return BinaryUtil.WriteInt32(ref bytes, offset, (int)value); }
        public override global::PriroNex.Control.MoneyEventEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize) { byteSize = 4; return (global::PriroNex.Control.MoneyEventEnum)BinaryUtil.ReadInt32(ref bytes, offset); }
    }

    public class NullableMoneyEventEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Control.MoneyEventEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public override int? GetLength() { return 5; }
        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Control.MoneyEventEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // A MoneyEventEnum of 2 at offset 30 writes the flag at 30 and the int at 31 to 34. A
            // null at offset 30 writes only the flag there.
            if (value.HasValue) BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value); else BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            return 5;
        }
        public override global::PriroNex.Control.MoneyEventEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            // (MoneyEventEnum?)null gives the conditional a single result type. byteSize stays 5
            // on both paths.
            return BinaryUtil.ReadBoolean(ref bytes, offset) ? (global::PriroNex.Control.MoneyEventEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1) : (global::PriroNex.Control.MoneyEventEnum?)null;
        }
    }
}
