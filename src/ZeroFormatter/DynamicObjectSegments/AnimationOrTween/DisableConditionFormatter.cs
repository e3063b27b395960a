/*
 * Writes an AnimationOrTween.DisableCondition as a four-byte integer and reads it back by casting
 * that integer to the enum. The width of 4 from GetLength must match the byteSize set in
 * Deserialize, since callers place the following data at the offset plus that width.
 */
namespace ZeroFormatter.DynamicObjectSegments.AnimationOrTween
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class DisableConditionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimationOrTween.DisableCondition> where TTypeResolver : ITypeResolver, new()
    {
        public DisableConditionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AnimationOrTween.DisableCondition value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::AnimationOrTween.DisableCondition Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast accepts any stored integer, so a number with no matching member comes back
            // unchanged as an enum value.
            return (global::AnimationOrTween.DisableCondition)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
