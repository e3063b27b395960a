/*
 * Stores a UIManger.MainUIEnum as a four-byte integer and restores it by casting that integer back
 * to the enum. The width of 4 from GetLength must equal the byteSize set in Deserialize, because
 * callers place following data by it.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class UIManger_MainUIEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::UIManger.MainUIEnum> where TTypeResolver : ITypeResolver, new()
    {
        public UIManger_MainUIEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::UIManger.MainUIEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::UIManger.MainUIEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Always 4, whatever the value: a field at offset 100 is followed by data at offset
            // 104.
            byteSize = 4;
            return (global::UIManger.MainUIEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
