/*
 * Encodes a nullable NetworkType as a presence flag byte plus a four-byte integer, always five
 * bytes. Deserialize returns null when the flag is false and otherwise casts the integer after the
 * flag. That fixed width is what GetLength reports.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableNetworkTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::NetworkType?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableNetworkTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::NetworkType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null leaves the four value bytes unwritten but still requests them, so the slot
                // is as wide as a filled one.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::NetworkType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            // A false flag yields null and the following four bytes are not read.
            if (!hasValue)
            {
                return null;
            }
            else
            {
                return (global::NetworkType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
