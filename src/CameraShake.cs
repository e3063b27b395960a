/*
 * Shakes a set of root objects by copying this object's TweenPosition, which is disabled in Awake
 * and used only as a template, onto each root with its from and to values offset by that root's
 * saved position. When the first copied tween finishes, the shake object destroys itself, and
 * OnDestroy puts every root back at its saved local position before raising OnCameraShakeFinished.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("Game/Effects/Camera Shake")]
public class CameraShake : MonoBehaviour
{
    [HideInInspector]
    public Camera MainCamera;

    public delegate void DgtOnCameraShakeFinished();
    public static DgtOnCameraShakeFinished OnCameraShakeFinished;

    TweenPosition m_tw_position = null;
    List<TweenPosition> m_cam_tw_list = null;
    List<GameObject> m_root_list = null;
    List<Vector3> m_root_pos_list = null;

    void Awake()
    {
        m_root_list = new List<GameObject>();
        m_cam_tw_list = new List<TweenPosition>();
        m_root_pos_list = new List<Vector3>();

        m_tw_position = gameObject.GetComponent<TweenPosition>();
        if (m_tw_position != null)
        {
            m_tw_position.enabled = false;
        }
    }


    void Start()
    {
        if (m_tw_position != null)
        {
            for (int i = 0; i < m_root_list.Count; i++)
            {
                GameObject root = m_root_list[i];
                if (root != null)
                {
                    Vector3 v3Pos = m_root_pos_list[i];
                    TweenPosition tw_position = root.GetComponent<TweenPosition>();
                    if (tw_position == null)
                    {
                        tw_position = root.AddComponent<TweenPosition>();
                    }
                    tw_position.ResetToBeginning();
                    tw_position.animationCurve = m_tw_position.animationCurve;
                    // The template's from and to are offsets: with from (0,0.1,0), to (0,-0.1,0)
                    // and a saved position (5,0,0), the root moves from (5,0.1,0) to (5,-0.1,0).
                    tw_position.from = m_tw_position.from + v3Pos;
                    tw_position.to = m_tw_position.to + v3Pos;
                    tw_position.duration = m_tw_position.duration;
                    tw_position.PlayForward();
                    m_cam_tw_list.Add(tw_position);
                }
            }
            if (m_cam_tw_list.Count > 0)
            {
                // Only the first tween gets the callback, registered as one-shot; all copies share
                // the template's duration.
                EventDelegate.Add(m_cam_tw_list[0].onFinished, new EventDelegate.Callback(OnTwFinished), true);
            }
        }
    }

    void OnTwFinished()
    {
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        for (int i = 0; i < m_root_list.Count; i++)
        {
            if (null != m_root_list[i])
            {
                // Restores positions even when the object is destroyed mid-shake, so the roots are
                // not left offset.
                m_root_list[i].transform.localPosition = m_root_pos_list[i];
            }
        }

        if (null != OnCameraShakeFinished)
        {
            OnCameraShakeFinished();
        }
    }
}
