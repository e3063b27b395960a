/*
 * Writes a nullable DisableCondition as a presence flag byte followed by a four-byte integer, and
 * reads the flag first to decide between null and the cast integer. Every call uses the same
 * five-byte width, so null and non-null values take identical space.
 */
namespace ZeroFormatter.DynamicObjectSegments.AnimationOrTween
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableDisableConditionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimationOrTween.DisableCondition?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableDisableConditionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AnimationOrTween.DisableCondition? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null, the buffer range is extended to offset + 5 instead of writing an
                // integer, so the reported size of 5 still covers bytes the buffer actually has.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::AnimationOrTween.DisableCondition? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set to 5 before the flag is read, so even a null advances the caller by five bytes;
            // a slot at offset 0 is followed by data at offset 5.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                return (global::AnimationOrTween.DisableCondition)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
