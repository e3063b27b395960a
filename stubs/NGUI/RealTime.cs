// Stand-in for NGUI's RealTime: the frame's time step. Game time is not scaled here, so it is
// Time.deltaTime.
using UnityEngine;

public class RealTime : MonoBehaviour
{
    public static float deltaTime { get { return Time.deltaTime; } }
}
