/*
 * Encodes a nullable UIManger.MainUIEnum in a fixed five-byte slot: a flag byte for presence, then
 * the value as a four-byte integer. Deserialize reads the flag first and reads the integer only
 * when it is true. Because null takes the same five bytes, GetLength returns a constant.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableUIManger_MainUIEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIManger.MainUIEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableUIManger_MainUIEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UIManger.MainUIEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null the range through offset + 5 is requested instead of writing an
                // integer, so later fields sit at the same offset either way.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::UIManger.MainUIEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                // Read from offset + 1, past the flag byte; with the slot at offset 0 the value
                // occupies bytes 1 to 4.
                return (global::UIManger.MainUIEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
