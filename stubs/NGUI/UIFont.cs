// Stand-in for NGUI's UIFont: a bitmap font, referenced by the code but never read; no art here.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
