/*
 * Encodes a Login.LoginStateEnum as a four-byte integer and decodes it with the reverse cast. The
 * four-byte width returned by GetLength must equal the byteSize set in Deserialize, since callers
 * use it to find the data that follows.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class Login_LoginStateEnumFormatter<TTypeResolver> : Formatter<TTypeResolver, global::Login.LoginStateEnum> where TTypeResolver : ITypeResolver, new()
    {
        public Login_LoginStateEnumFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::Login.LoginStateEnum value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::Login.LoginStateEnum Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            byteSize = 4;
            // The cast takes any stored integer, so an unnamed number returns unchanged rather
            // than failing.
            return (global::Login.LoginStateEnum)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
