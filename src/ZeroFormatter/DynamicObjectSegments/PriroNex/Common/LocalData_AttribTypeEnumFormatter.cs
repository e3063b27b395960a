/*
 * Writes a LocalData.AttribTypeEnum as its value cast to int in a fixed four-byte slot and reads
 * it back by casting the integer to the enum. GetLength and the byteSize from Deserialize both
 * give 4, and callers rely on that agreement to place the data that follows.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Common
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class LocalData_AttribTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Common.LocalData.AttribTypeEnum> where TTypeResolver : ITypeResolver, new()
    {
        public LocalData_AttribTypeEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Common.LocalData.AttribTypeEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::PriroNex.Common.LocalData.AttribTypeEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast takes any stored integer, so a number with no named member returns
            // unchanged; a value at offset 16 is read from bytes 16 to 19.
            return (global::PriroNex.Common.LocalData.AttribTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
