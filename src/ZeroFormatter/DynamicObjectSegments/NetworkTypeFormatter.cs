/*
 * Stores a NetworkType as its value cast to int in four bytes and reads it back by casting the
 * integer to the enum. GetLength and Deserialize agree on the fixed four-byte width that callers
 * use to step past it.
 */
namespace ZeroFormatter.DynamicObjectSegments
{
    using System.Runtime.CompilerServices;
    using ZeroFormatter;
    using ZeroFormatter.Formatters;
    using ZeroFormatter.Internal;
    using ZeroFormatter.Segments;

    public class NetworkTypeFormatter<TTypeResolver> : Formatter<TTypeResolver, global::NetworkType> where TTypeResolver : ITypeResolver, new()
    {
        public NetworkTypeFormatter()
        {
        }

        public override int? GetLength()
        {
            return 4;
        }

        public override int Serialize(ref byte[] bytes, int offset, global::NetworkType value)
        {
            return BinaryUtil.WriteInt32(ref bytes, offset, (int)value);
        }

        public override global::NetworkType Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            // Constant width: a value at offset 0 is followed by data at offset 4.
            byteSize = 4;
            return (global::NetworkType)BinaryUtil.ReadInt32(ref bytes, offset);
        }
    }
}
