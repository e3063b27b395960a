// Stand-in for the server framework's protobuf helper; the work is handed on to protobuf-net.
using System.IO;

namespace ZyGames.Framework.Common.Serialization
{
    public static class ProtoBufUtils
    {
        public static T Deserialize<T>(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return ProtoBuf.Serializer.Deserialize<T>(stream);
            }
        }
    }
}
