// Stand-in for the engine's Screen and Input: a fixed 720x1280 portrait screen; its orientation,
// autorotation and sleep settings are taken and dropped; no key is ever pressed.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height }; }
        }

        public static ScreenOrientation orientation { set { } }
        public static bool autorotateToLandscapeLeft { set { } }
        public static bool autorotateToLandscapeRight { set { } }
        public static bool autorotateToPortrait { set { } }
        public static bool autorotateToPortraitUpsideDown { set { } }
        public static int sleepTimeout { set { } }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }
}
