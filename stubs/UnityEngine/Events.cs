// Stand-in for the engine's UnityEngine.Events: the delegate type of SceneManager.sceneLoaded.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
