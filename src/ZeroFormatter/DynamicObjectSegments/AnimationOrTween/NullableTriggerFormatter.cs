/*
 * Writes a nullable Trigger as a one-byte presence flag followed by a four-byte integer, and reads
 * it back by testing the flag before casting the integer to the enum. The size is always 5 bytes,
 * matching GetLength, so null and non-null values occupy the same slot.
 */
namespace ZeroFormatter.DynamicObjectSegments.AnimationOrTween
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableTriggerFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimationOrTween.Trigger?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableTriggerFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AnimationOrTween.Trigger? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes no integer but still asks for capacity up to offset + 5, keeping the
                // null slot as wide as a filled one.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::AnimationOrTween.Trigger? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                // Read at offset + 1 because the flag takes the first byte; with the slot at
                // offset 4 the integer is read from bytes 5 to 8.
                return (global::AnimationOrTween.Trigger)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
