// Stand-in for the social share service's SDK: the service is not rebuilt. A share is taken as
// posted: it is logged and reported as done.
using System;

namespace cn.sharesdk.unity3d
{
    public static class ShareSDK
    {
        public static void Share(string content, Action<bool> onResult)
        {
            Console.WriteLine("ShareSDK.Share: " + content);
            onResult(true);
        }
    }
}
