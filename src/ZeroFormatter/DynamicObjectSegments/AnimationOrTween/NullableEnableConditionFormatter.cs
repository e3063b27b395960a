/*
 * Encodes a nullable EnableCondition in five bytes: a flag byte for presence, then the value cast
 * to int. Deserialize checks the flag and returns null without reading the integer when it is
 * false. Because both cases take five bytes, GetLength can report a fixed size.
 */
namespace ZeroFormatter.DynamicObjectSegments.AnimationOrTween
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableEnableConditionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimationOrTween.EnableCondition?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableEnableConditionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AnimationOrTween.EnableCondition? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Nothing is written after the false flag; the call only makes the range through
                // offset + 5 part of the buffer so the slot width matches the returned 5.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::AnimationOrTween.EnableCondition? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            // A false flag means null; the four bytes after it are then not read, whatever they
            // hold.
            if (!hasValue)
            {
                return null;
            }
            else
            {
                return (global::AnimationOrTween.EnableCondition)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
