/*
 * Stores an AnimationOrTween.Direction as its value cast to int in a fixed four-byte slot and
 * reads it back by casting that integer to the enum. GetLength, Serialize and Deserialize must
 * agree on the four-byte width, because callers place the next data at the offset plus that width.
 */
namespace ZeroFormatter.DynamicObjectSegments.AnimationOrTween
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class DirectionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimationOrTween.Direction> where TTypeResolver : ITypeResolver, new()
    {
        public DirectionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AnimationOrTween.Direction value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::AnimationOrTween.Direction Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // The width is fixed: a value written at offset 8 spans bytes 8 to 11, so the next
            // field starts at 12.
            byteSize = 4;
            return (global::AnimationOrTween.Direction)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
