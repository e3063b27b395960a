/*
 * Encodes a nullable LocalData.StoryTriggerEnum as a presence flag byte plus the value cast to
 * int, five bytes in all. Deserialize returns null when the flag is false and otherwise casts the
 * integer that follows it. Since both cases take the same width, GetLength can report a fixed 5.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Common
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableLocalData_StoryTriggerEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Common.LocalData.StoryTriggerEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableLocalData_StoryTriggerEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Common.LocalData.StoryTriggerEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // Null writes only the false flag, then requests the range through offset + 5 so
                // the slot is as wide as one holding a value.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::PriroNex.Common.LocalData.StoryTriggerEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            // A false flag yields null and the four bytes after it are not read, so their contents
            // do not matter.
            if (!hasValue)
            {
                return null;
            }
            else
            {
                return (global::PriroNex.Common.LocalData.StoryTriggerEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
