// Stand-in for NGUI's UICenterOnChild: CenterOn is taken and dropped; nothing scrolls.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public void CenterOn(Transform target)
    {
    }
}
