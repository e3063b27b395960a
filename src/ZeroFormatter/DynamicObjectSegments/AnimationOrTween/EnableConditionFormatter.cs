/*
 * Encodes an AnimationOrTween.EnableCondition as its value cast to int in four bytes and decodes
 * it with the reverse cast. GetLength and Deserialize both report 4, and that shared fixed width
 * is what callers use to find the data that follows.
 */
namespace ZeroFormatter.DynamicObjectSegments.AnimationOrTween
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class EnableConditionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimationOrTween.EnableCondition> where TTypeResolver : ITypeResolver, new()
    {
        public EnableConditionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AnimationOrTween.EnableCondition value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::AnimationOrTween.EnableCondition Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Reported as 4 whatever the value, so a field at offset 20 is followed by data at
            // offset 24.
            byteSize = 4;
            return (global::AnimationOrTween.EnableCondition)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
