// Stand-in for the ZeroFormatter runtime's byte helpers: little-endian, growing the array as needed.
using System;

namespace ZeroFormatter.Internal
{
    public static class BinaryUtil
    {
        /// <summary>
        /// Leaves room for at least appendLength bytes after offset.
        /// </summary>
        public static void EnsureCapacity(ref byte[] bytes, int offset, int appendLength)
        {
            int needed = offset + appendLength;
            if (bytes == null)
            {
                bytes = new byte[needed];
            }
            else if (bytes.Length < needed)
            {
                Array.Resize(ref bytes, Math.Max(needed, bytes.Length * 2));
            }
        }

        public static int WriteInt32(ref byte[] bytes, int offset, int value)
        {
            EnsureCapacity(ref bytes, offset, 4);
            bytes[offset] = (byte)value;
            bytes[offset + 1] = (byte)(value >> 8);
            bytes[offset + 2] = (byte)(value >> 16);
            bytes[offset + 3] = (byte)(value >> 24);
            return 4;
        }

        public static int ReadInt32(ref byte[] bytes, int offset)
        {
            return bytes[offset] | (bytes[offset + 1] << 8) | (bytes[offset + 2] << 16) | (bytes[offset + 3] << 24);
        }

        public static int WriteBoolean(ref byte[] bytes, int offset, bool value)
        {
            EnsureCapacity(ref bytes, offset, 1);
            bytes[offset] = (byte)(value ? 1 : 0);
            return 1;
        }

        public static bool ReadBoolean(ref byte[] bytes, int offset)
        {
            return bytes[offset] != 0;
        }
    }
}
