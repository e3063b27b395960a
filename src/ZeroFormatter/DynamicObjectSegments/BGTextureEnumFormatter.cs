/*
 * Writes a BGTextureEnum as its value cast to int in a fixed four-byte slot and reads it back by
 * casting that integer to the enum. GetLength and Deserialize both report 4, so callers can place
 * the next field at the offset plus 4.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class BGTextureEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::BGTextureEnum> where TTypeResolver : ITypeResolver, new()
    {
        public BGTextureEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::BGTextureEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::BGTextureEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed regardless of value: a value at offset 12 spans bytes 12 to 15.
            byteSize = 4;
            return (global::BGTextureEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
