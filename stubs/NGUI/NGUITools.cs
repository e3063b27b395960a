// Stand-in for NGUI's NGUITools: the sound volume setting (kept as state; nothing plays here) and
// RandomRange, an integer random number with both ends included.
using UnityEngine;

public static class NGUITools
{
    private static float mVolume = 1f;

    public static float soundVolume { get { return mVolume; } set { mVolume = value; } }

    public static int RandomRange(int min, int max)
    {
        if (min >= max) return min;
        return UnityEngine.Random.Range(min, max + 1);
    }
}
