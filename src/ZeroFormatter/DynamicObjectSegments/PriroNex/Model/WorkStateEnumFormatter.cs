/*
 * Encodes WorkStateEnum as a four-byte Int32 of its numeric value, and WorkStateEnum? as a
 * one-byte HasValue flag followed by that Int32 at offset + 1. The nullable form is always five
 * bytes wide. Every width is a constant, so GetLength, the byteSize output and the nullable
 * Serialize's return value never vary with the input.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Model
{
    using global::PriroNex.Model;
    
    public class WorkStateEnumFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, WorkStateEnum>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public WorkStateEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, WorkStateEnum value)
        {
            // This returns whatever count WriteInt32 gives back, rather than the literal 4 that
            // GetLength reports.
            return ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override WorkStateEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            return (WorkStateEnum)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }

    public class NullableWorkStateEnumFormatter<TTypeResolver> : ZeroFormatter.Formatters.Formatter<TTypeResolver, WorkStateEnum?>
        where TTypeResolver : ZeroFormatter.Formatters.ITypeResolver, new()
    {
        public NullableWorkStateEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, WorkStateEnum? value)
        {
            ZeroFormatter.Internal.BinaryUtil.WriteBoolean(ref bytes, offset, value.HasValue);
            // value.Value is reached only after the null test passes, so it cannot throw for a
            // missing value.
            if (value != null)
            {
                ZeroFormatter.Internal.BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // A null value writes only the false flag. EnsureCapacity is the sole other call
                // before the shared return of 5.
                ZeroFormatter.Internal.BinaryUtil.EnsureCapacity(ref bytes, offset, offset + 5);
            }

            return 5;
        }

        public override WorkStateEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            bool hasValue = ZeroFormatter.Internal.BinaryUtil.ReadBoolean(ref bytes, offset);
            // A false flag returns null and leaves bytes offset + 1 to offset + 4 unread. byteSize
            // has already been set to 5.
            if (!hasValue)
            {
                return null;
            }

            return (WorkStateEnum)ZeroFormatter.Internal.BinaryUtil.ReadInt32(ref bytes, offset + 1);
        }
    }
}
