/*
 * Writes a nullable BGTextureEnum in a fixed five-byte slot: a flag byte for presence, then the
 * value as a four-byte integer. Deserialize tests the flag and returns null without reading the
 * integer when it is false. Null and non-null both take five bytes, matching GetLength.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableBGTextureEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::BGTextureEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableBGTextureEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::BGTextureEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // No integer is written for null, but the range through offset + 5 is requested so
                // the slot width stays five bytes.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::BGTextureEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                // The value starts right after the flag byte: for a slot at offset 6 it is read
                // from bytes 7 to 10.
                return (global::BGTextureEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
