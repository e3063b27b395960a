/*
 * Stores a nullable Login.LoginStateEnum as a one-byte presence flag followed by the value cast to
 * int, five bytes in all. Deserialize reads the flag first and only reads the integer when it is
 * true. The width does not depend on nullness, so GetLength can return a fixed 5.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NullableLogin_LoginStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Login.LoginStateEnum?> where TTypeResolver : ITypeResolver, new()
    {
        public NullableLogin_LoginStateEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 5;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Login.LoginStateEnum? value)
        {
            BinaryUtil.WriteBoolean(ref bytes, offset, value != null);
            if (value != null)
            {
                BinaryUtil.WriteInt32(ref bytes, offset + 1, (int)value.Value);
            }
            else
            {
                // For null the buffer range is extended to offset + 5 instead of writing an
                // integer, so the reported size of 5 covers bytes in the buffer.
                BinaryUtil.EnsureCapacity(ref bytes, offset, offset + (1 + 4));
            }
            return 5;
        }

        public override global::Login.LoginStateEnum? Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Set to 5 before the flag is checked, so a null still moves the caller five bytes
            // ahead; a slot at offset 2 is followed by data at 7.
            byteSize = 5;
            var hasValue = BinaryUtil.ReadBoolean(ref bytes, offset);

            if (!hasValue)
            {
                return null;
            }
            else
            {
                return (global::Login.LoginStateEnum)BinaryUtil.ReadInt32(ref bytes, offset + 1);
            }
        }
    }
}
