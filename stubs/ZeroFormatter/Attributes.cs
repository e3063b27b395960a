// Stand-in for the ZeroFormatter runtime's attributes and serializer entry point. Only the same
// code writes and reads this data, so the layout is the stand-in's own (see ObjectFormatter).
using System;
using ZeroFormatter.Formatters;

namespace ZeroFormatter
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class ZeroFormattableAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IndexAttribute : Attribute
    {
        public IndexAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreFormatAttribute : Attribute
    {
    }

    /// <summary>
    /// Tracks changes of deserialized objects in the real runtime; here it is only passed along.
    /// </summary>
    public class DirtyTracker
    {
    }

    public static class ZeroFormatterSerializer
    {
        /// <summary>
        /// Uses the formatter registered for T under the default resolver.
        /// </summary>
        public static byte[] Serialize<T>(T obj)
        {
            byte[] bytes = new byte[0];
            int size = Formatter<DefaultResolver, T>.Default.Serialize(ref bytes, 0, obj);
            Array.Resize(ref bytes, size);
            return bytes;
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            int size;
            return Formatter<DefaultResolver, T>.Default.Deserialize(ref bytes, 0, new DirtyTracker(), out size);
        }
    }
}

namespace ZeroFormatter.Segments
{
    /// <summary>
    /// Marker: the generated formatters import this namespace without using a type from it.
    /// </summary>
    public static class SegmentsNamespace
    {
    }
}
