using System;
using UnityEngine;
using cn.sharesdk.unity3d;

/// <summary>
/// Shares a message for the game through the share service and reports whether it went out.
/// One instance lives for the whole run.
/// </summary>
public class ShareManager : MonoBehaviour
{
    public static ShareManager Instance;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The text shared is the localized string named after the reason.
    /// </summary>
    public void DoShare(ShareReasonEnum reason, Action<bool> callback)
    {
        CommonLocal.DebugLog(LogLevel.Log, "ShareManager.DoShare, reason = " + reason);
        ShareSDK.Share(Localization.Get(reason.ToString()), callback);
    }
}
