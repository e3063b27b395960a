/*
 * Stores a nullable ShareReasonEnum as a presence flag byte followed by a four-byte integer.
 * Deserialize tests the flag and returns either null or the integer cast to the enum. Serialize,
 * Deserialize and GetLength all use a width of five bytes, whether or not the value is null.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableShareReasonEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ShareReasonEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableShareReasonEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ShareReasonEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No integer is written for null, but capacity through offset + 5 is requested to
                // keep the null slot five bytes wide.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::ShareReasonEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported as 5 even for null, so a slot at offset 5 is followed by data at offset 10.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                return (global::ShareReasonEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
