// Stand-in for NGUI's UIAtlas: a sprite atlas, referenced by the code but never read; no art here.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
