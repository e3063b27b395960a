// Stand-in for NGUI's NGUIMath: only SpringLerp, the frame-rate independent ease towards a target
// (as if stepping 1 ms at a time, each step closing 0.001 * strength of the gap; at most 1 s).
using UnityEngine;

public static class NGUIMath
{
    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
    {
        float t = SpringLerp(strength, deltaTime);
        return new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t,
            from.z + (to.z - from.z) * t);
    }

    private static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = (int)System.Math.Round(deltaTime * 1000f, System.MidpointRounding.ToEven);
        if (ms <= 0) return 0f;
        double step = 0.001 * strength;
        if (step <= 0.0) return 0f;
        if (step >= 1.0) return 1f;
        return (float)(1.0 - System.Math.Pow(1.0 - step, ms));
    }
}
