// Stand-in for the server framework's other namespaces: the game's files import them but use no
// type from them, so each holds one empty marker type that lets the import resolve.
namespace ZyGames.Framework.Common.IO { public static class IONamespace { } }
namespace ZyGames.Framework.Common.Log { public static class LogNamespace { } }
namespace ZyGames.Framework.Collection { public static class CollectionNamespace { } }
namespace ZyGames.Framework.Game.Cache { public static class GameCacheNamespace { } }
namespace ZyGames.Framework.Game.Context { public static class ContextNamespace { } }
namespace ZyGames.Framework.Game.Service { public static class ServiceNamespace { } }
namespace ZyGames.Framework.Game.Lang { public static class LangNamespace { } }
namespace ZyGames.Framework.Net { public static class NetNamespace { } }
namespace ZyGames.Framework.RPC.Sockets { public static class SocketsNamespace { } }
