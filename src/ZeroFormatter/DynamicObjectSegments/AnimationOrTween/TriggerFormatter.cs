/*
 * Stores an AnimationOrTween.Trigger as its value cast to int in four bytes and restores it by
 * casting the integer back. The fixed width of 4 from GetLength matches the byteSize from
 * Deserialize, which is how callers step past the value.
 */
namespace ZeroFormatter.DynamicObjectSegments.AnimationOrTween
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class TriggerFormatter<TTypeResolver> : Formatter<TTypeResolver, global::AnimationOrTween.Trigger> where TTypeResolver : ITypeResolver, new()
    {
        public TriggerFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::AnimationOrTween.Trigger value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::AnimationOrTween.Trigger Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any integer read is cast as-is, so stored numbers outside the enum's named members
            // are returned unchanged.
            return (global::AnimationOrTween.Trigger)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
