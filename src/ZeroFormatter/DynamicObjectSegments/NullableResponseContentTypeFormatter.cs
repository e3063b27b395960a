/*
 * Writes a nullable ResponseContentType in five bytes: one flag byte for presence, then the value
 * cast to int. Deserialize reads the flag and returns null when it is false, otherwise the integer
 * after it cast back to the enum. Both cases take five bytes, so GetLength returns a fixed 5.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableResponseContentTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ResponseContentType?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableResponseContentTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ResponseContentType? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes no integer; the call only covers the range through offset + 5 so the
                // returned size of 5 holds for the buffer.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::ResponseContentType? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                // The integer sits one byte past the flag: a slot at offset 30 holds the flag at
                // 30 and the value at bytes 31 to 34.
                return (global::ResponseContentType)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
