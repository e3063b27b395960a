/*
 * Stores a nullable LocalData.AttribTypeEnum in a fixed five-byte slot: a flag byte for presence,
 * then the value as a four-byte integer. Deserialize checks the flag and returns null without
 * reading the integer when it is false. The five-byte width is the same for null and non-null, so
 * GetLength returns a constant.
 */
namespace ZeroFormatter.DynamicObjectSegments.PriroNex.Common
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableLocalData_AttribTypeEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::PriroNex.Common.LocalData.AttribTypeEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableLocalData_AttribTypeEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::PriroNex.Common.LocalData.AttribTypeEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // With no value, no integer is written, but the range through offset + 5 is
                // requested so the slot still counts as five bytes in the buffer.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::PriroNex.Common.LocalData.AttribTypeEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                // The integer starts one byte past the flag: a slot at offset 10 has its flag at
                // byte 10 and the value at bytes 11 to 14.
                return (global::PriroNex.Common.LocalData.AttribTypeEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
