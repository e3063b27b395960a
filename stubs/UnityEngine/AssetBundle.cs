// Stand-in for the engine's AssetBundle. The engine's bundle format is not rebuilt; a bundle here
// is this plain container (all integers little-endian):
//   int32 count
//   count times: int32 nameLength, nameLength bytes of UTF-8 name, int32 dataLength, dataLength bytes
// LoadFromMemory returns null for bytes that do not parse exactly (too short, negative lengths, or
// bytes left over); LoadAllAssets gives each asset as a TextAsset with that name and those bytes.
// No list of loaded bundles is kept, so Unload has nothing to release.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly Object[] m_Assets;

        private AssetBundle(Object[] assets)
        {
            m_Assets = assets;
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null) return null;
            try
            {
                using (var reader = new BinaryReader(new MemoryStream(binary, false)))
                {
                    int count = reader.ReadInt32();
                    if (count < 0) return null;
                    var assets = new Object[count];
                    for (int i = 0; i < count; i++)
                    {
                        string name = Encoding.UTF8.GetString(ReadBlock(reader));
                        assets[i] = new TextAsset(ReadBlock(reader)) { name = name };
                    }

                    if (reader.BaseStream.Position != binary.Length) return null;
                    return new AssetBundle(assets);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public Object[] LoadAllAssets()
        {
            return (Object[])m_Assets.Clone();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }

        private static byte[] ReadBlock(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            if (length < 0 || length > reader.BaseStream.Length - reader.BaseStream.Position)
                throw new InvalidDataException("bad length");
            return reader.ReadBytes(length);
        }
    }
}
