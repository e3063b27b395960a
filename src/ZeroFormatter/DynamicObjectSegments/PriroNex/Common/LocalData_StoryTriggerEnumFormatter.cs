/*
 * Encodes a LocalData.StoryTriggerEnum as its value cast to int in four bytes and decodes it with
 * the reverse cast. GetLength and Deserialize agree on that fixed four-byte width, which callers
 * use to find the data following the value.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Common
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class LocalData_StoryTriggerEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Common.LocalData.StoryTriggerEnum> where TTypeResolver : ITypeResolver, new()
    {
        public LocalData_StoryTriggerEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Common.LocalData.StoryTriggerEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::PriroNex.Common.LocalData.StoryTriggerEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // Any integer is cast without checking, so unnamed numbers come back as they were
            // stored.
            return (global::PriroNex.Common.LocalData.StoryTriggerEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
