// Stand-in for the engine's Resources and TextAsset. Resources.Load(path) reads the folder
// Engine.ResourcesPath (default: AppContext.BaseDirectory/Resources): the file whose path relative
// to that folder, without its extension, equals `path` (any extension; .meta files ignored). Image
// files come back as a Texture and sound files as an AudioClip (both carry only their name), any
// other file as a TextAsset with its bytes; a missing file gives null.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Find(path);
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".bmp": case ".psd": case ".gif":
                    return new Texture { name = name };
                case ".wav": case ".mp3": case ".ogg": case ".aif": case ".aiff":
                    return new AudioClip { name = name };
            }

            return new TextAsset(File.ReadAllBytes(file)) { name = name };
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        private static string Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string root = Engine.ResourcesPath;
            string rel = path.Replace('\\', '/').TrimStart('/');
            string dir = Path.Combine(root, Path.GetDirectoryName(rel) ?? string.Empty);
            string stem = Path.GetFileName(rel);
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (var f in files)
            {
                if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                if (Path.GetFileNameWithoutExtension(f) == stem) return f;
            }

            return null;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
        }

        /// <summary>The raw bytes of the file.</summary>
        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        /// <summary>The bytes read as UTF-8 (a leading byte-order mark is dropped).</summary>
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
