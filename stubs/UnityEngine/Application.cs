// Stand-in for the engine's Application and SystemInfo. The platform is this machine's own player
// (LinuxPlayer), never an editor value, so no purchase step is skipped as in the editor. The system
// language is fixed to Chinese, as on a Chinese device. Frame rate and background settings are
// taken and dropped; Quit is kept as state (Engine.QuitRequested tells the host).
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Chinese = 6
    }

    public enum ThreadPriority
    {
        Low = 0
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.Chinese; }
        }

        /// <summary>A writable folder (Engine.PersistentDataPath), made if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Engine.PersistentDataPath;
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>AppContext.BaseDirectory/StreamingAssets.</summary>
        public static string streamingAssetsPath
        {
            get { return Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static int targetFrameRate { set { } }
        public static bool runInBackground { set { } }
        public static ThreadPriority backgroundLoadingPriority { set { } }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class SystemInfo
    {
        /// <summary>Stable on one machine; Engine.DeviceUniqueIdentifier overrides it.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Engine.DeviceUniqueIdentifier; }
        }
    }
}
