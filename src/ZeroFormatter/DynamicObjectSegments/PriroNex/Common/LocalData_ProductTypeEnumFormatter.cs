/*
 * Stores a LocalData.ProductTypeEnum as a four-byte integer and restores it by casting that
 * integer back to the enum. The fixed width from GetLength must match the byteSize from
 * Deserialize, because callers step past the value by that amount.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Common
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class LocalData_ProductTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Common.LocalData.ProductTypeEnum> where TTypeResolver : ITypeResolver, new()
    {
        public LocalData_ProductTypeEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Common.LocalData.ProductTypeEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::PriroNex.Common.LocalData.ProductTypeEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Always 4, whatever the value: a field at offset 40 is followed by data at offset 44.
            byteSize = 4;
            return (global::PriroNex.Common.LocalData.ProductTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
