/*
 * Writes a ResponseContentType as its value cast to int in a fixed four-byte slot and reads it
 * back by casting the integer to the enum. GetLength and Deserialize both report 4, the width
 * callers use to step past the value.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class ResponseContentTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::ResponseContentType> where TTypeResolver : ITypeResolver, new()
    {
        public ResponseContentTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::ResponseContentType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::ResponseContentType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Fixed width: a value at offset 8 spans bytes 8 to 11, and stored numbers with no
            // named member return unchanged.
            byteSize = 4;
            return (global::ResponseContentType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
