/*
 * Stores a nullable Direction in a fixed five-byte slot: one flag byte saying whether a value is
 * present, then the value as a four-byte integer. The slot is five bytes whether or not the value
 * is null, so GetLength, the Serialize return value and the byteSize from Deserialize are all 5.
 */
namespace ZeroFormatter.DynamicObjectSegments.AnimationOrTween
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableDirectionFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimationOrTween.Direction?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableDirectionFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AnimationOrTween.Direction? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value, only the range up to offset + 5 is requested and no integer is
                // written, yet the slot still counts as five bytes so the layout of later fields
                // does not depend on nullness.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::AnimationOrTween.Direction? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                // The integer starts one byte after the flag: a slot at offset 10 holds the flag
                // at byte 10 and the value at bytes 11 to 14.
                return (global::AnimationOrTween.Direction)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
