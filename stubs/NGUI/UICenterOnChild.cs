// Stand-in for NGUI's UICenterOnChild: remembers the child it was asked to centre on; nothing
// scrolls.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    private GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    public void CenterOn(Transform target)
    {
        mCenteredObject = target != null ? target.gameObject : null;
    }
}
