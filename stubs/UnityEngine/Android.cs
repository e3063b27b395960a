// Stand-in for the engine's Android Java bridge. Its calls (Call, GetStatic, Dispose) are only
// reached on Android; this machine is not, so making one throws PlatformNotSupportedException.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException("AndroidJavaObject.Call: the Android bridge exists only on Android.");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new PlatformNotSupportedException("AndroidJavaObject.GetStatic: the Android bridge exists only on Android.");
        }

        public void Dispose()
        {
            throw new PlatformNotSupportedException("AndroidJavaObject.Dispose: the Android bridge exists only on Android.");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new PlatformNotSupportedException("AndroidJavaClass(" + className + "): the Android bridge exists only on Android.");
        }
    }
}
