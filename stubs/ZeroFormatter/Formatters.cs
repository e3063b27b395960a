// Stand-in for the ZeroFormatter runtime's formatter slots: one registered formatter per closed
// (resolver, type) pair, as the game's ZeroFormatterInitializer fills them.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using ZeroFormatter.Internal;

namespace ZeroFormatter.Formatters
{
    public interface ITypeResolver
    {
    }

    public class DefaultResolver : ITypeResolver
    {
    }

    public abstract class Formatter<TTypeResolver, T> where TTypeResolver : ITypeResolver, new()
    {
        static Formatter<TTypeResolver, T> registered;

        /// <summary>
        /// The registered formatter; asking for one never registered is an error.
        /// </summary>
        public static Formatter<TTypeResolver, T> Default
        {
            get
            {
                // Only formatters given to Register are found here, so Default of int or string
                // throws in this stub, while the ZeroFormatter runtime has built-in formatters for
                // such types.
                if (registered == null)
                {
                    throw new InvalidOperationException("No formatter registered for " + typeof(T).FullName);
                }
                return registered;
            }
        }

        public static void Register(Formatter<TTypeResolver, T> formatter)
        {
            registered = formatter;
        }

        public abstract int? GetLength();

        public abstract int Serialize(ref byte[] bytes, int offset, T value);

        public abstract T Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize);
    }

    /// <summary>
    /// Formatter of a [ZeroFormattable] class: its [Index] properties in index order, each as the
    /// index (int32) and the value: int32, float32, a bool byte, or a string as an int32 byte count
    /// (-1 for null) and UTF-8. The whole record starts with its field count.
    /// </summary>
    public abstract class ObjectFormatter<TTypeResolver, T> : Formatter<TTypeResolver, T>
        where TTypeResolver : ITypeResolver, new() where T : new()
    {
        static readonly PropertyInfo[] Fields = typeof(T).GetProperties()
            .Where(p => p.IsDefined(typeof(IndexAttribute), true))
            .OrderBy(p => ((IndexAttribute)p.GetCustomAttributes(typeof(IndexAttribute), true)[0]).Index)
            .ToArray();

        public override int? GetLength()
        {
            return null;
        }

        public override int Serialize(ref byte[] bytes, int offset, T value)
        {
            int pos = offset + BinaryUtil.WriteInt32(ref bytes, offset, Fields.Length);
            foreach (PropertyInfo field in Fields)
            {
                IndexAttribute index = (IndexAttribute)field.GetCustomAttributes(typeof(IndexAttribute), true)[0];
                pos += BinaryUtil.WriteInt32(ref bytes, pos, index.Index);
                object v = field.GetValue(value, null);
                if (field.PropertyType == typeof(int))
                {
                    pos += BinaryUtil.WriteInt32(ref bytes, pos, (int)v);
                }
                else if (field.PropertyType == typeof(float))
                {
                    pos += BinaryUtil.WriteInt32(ref bytes, pos, BitConverter.SingleToInt32Bits((float)v));
                }
                else if (field.PropertyType == typeof(bool))
                {
                    BinaryUtil.EnsureCapacity(ref bytes, pos, 1);
                    pos += BinaryUtil.WriteBoolean(ref bytes, pos, (bool)v);
                }
                else if (field.PropertyType == typeof(string))
                {
                    byte[] text = v == null ? null : Encoding.UTF8.GetBytes((string)v);
                    pos += BinaryUtil.WriteInt32(ref bytes, pos, text == null ? -1 : text.Length);
                    if (text != null)
                    {
                        BinaryUtil.EnsureCapacity(ref bytes, pos, text.Length);
                        Buffer.BlockCopy(text, 0, bytes, pos, text.Length);
                        pos += text.Length;
                    }
                }
                else
                {
                    throw new NotSupportedException(typeof(T).Name + "." + field.Name);
                }
            }
            return pos - offset;
        }

        public override T Deserialize(ref byte[] bytes, int offset, DirtyTracker tracker, out int byteSize)
        {
            T value = new T();
            int count = BinaryUtil.ReadInt32(ref bytes, offset);
            int pos = offset + 4;
            for (int i = 0; i < count; i++)
            {
                int index = BinaryUtil.ReadInt32(ref bytes, pos);
                pos += 4;
                PropertyInfo field = Fields.First(p => ((IndexAttribute)p.GetCustomAttributes(typeof(IndexAttribute), true)[0]).Index == index);
                if (field.PropertyType == typeof(int))
                {
                    field.SetValue(value, BinaryUtil.ReadInt32(ref bytes, pos), null);
                    pos += 4;
                }
                else if (field.PropertyType == typeof(float))
                {
                    field.SetValue(value, BitConverter.Int32BitsToSingle(BinaryUtil.ReadInt32(ref bytes, pos)), null);
                    pos += 4;
                }
                else if (field.PropertyType == typeof(bool))
                {
                    field.SetValue(value, BinaryUtil.ReadBoolean(ref bytes, pos), null);
                    pos += 1;
                }
                else if (field.PropertyType == typeof(string))
                {
                    int length = BinaryUtil.ReadInt32(ref bytes, pos);
                    pos += 4;
                    if (length >= 0)
                    {
                        field.SetValue(value, Encoding.UTF8.GetString(bytes, pos, length), null);
                        pos += length;
                    }
                }
                else
                {
                    throw new NotSupportedException(typeof(T).Name + "." + field.Name);
                }
            }
            byteSize = pos - offset;
            return value;
        }
    }
}
