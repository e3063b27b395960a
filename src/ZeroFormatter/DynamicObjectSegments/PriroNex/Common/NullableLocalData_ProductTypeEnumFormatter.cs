/*
 * Writes a nullable LocalData.ProductTypeEnum as a one-byte presence flag followed by a four-byte
 * integer. Deserialize reads the flag first and returns either null or the cast integer from after
 * the flag. Null and non-null values take the same five bytes, which is the fixed size GetLength
 * reports.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Common
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableLocalData_ProductTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Common.LocalData.ProductTypeEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableLocalData_ProductTypeEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Common.LocalData.ProductTypeEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null the buffer range is extended to offset + 5 instead of writing an
                // integer, so the returned size of 5 covers bytes the buffer has.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::PriroNex.Common.LocalData.ProductTypeEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set to 5 before the flag is read, so a null still advances the caller by five bytes;
            // a slot at offset 3 is followed by data at offset 8.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                return (global::PriroNex.Common.LocalData.ProductTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
