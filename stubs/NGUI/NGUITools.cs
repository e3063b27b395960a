// Stand-in for NGUI's NGUITools: the sound volume setting (taken and dropped; nothing plays here)
// and RandomRange, an integer random number with both ends included.
using UnityEngine;

public static class NGUITools
{
    public static float soundVolume { set { } }

    public static int RandomRange(int min, int max)
    {
        if (min >= max) return min;
        return UnityEngine.Random.Range(min, max + 1);
    }
}
