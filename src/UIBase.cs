/*
 * Base behaviour for NGUI windows: it runs an open sequence when the window starts, a two-step
 * close sequence when asked to close, and a once-per-second tick that expires short submit locks.
 * Start plays the opening sound and waits for the first tweener in TweenOpenCloseList before it
 * starts the loop audio and raises the open events; with no tweener it does this at once.
 * WaitToClose plays the tweeners in reverse and then reaches CloseUI, which destroys the object
 * and raises the close events. OnDestroy also calls CloseUI, so a window destroyed directly still
 * reports its closing.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Common;

public class UIBase : MonoBehaviour
{
    /// <summary>
    /// Gates the awake, open and close events; within this class WaitToClose and CloseUI can only
    /// lower it from true to false, never raise it.
    /// </summary>
    public bool DoEvent = true;

    public delegate void DgtOnUIBaseAwake( UIBase ui );
    /// <summary>
    /// Raised from Awake for every window with DoEvent set, before Start runs the open sequence.
    /// </summary>
    public static DgtOnUIBaseAwake OnUIBaseAwake;

    public delegate void DgtOnUIBaseOpenClose( UIBase ui, bool is_open);
    /// <summary>
    /// The static event hears the opening and closing of every window, the instance event below
    /// only this one's; both get true after the open tween and false from CloseUI.
    /// </summary>
    public static DgtOnUIBaseOpenClose OnUIBaseOpenClose;
    public DgtOnUIBaseOpenClose OnTheUIBaseOpenClose;

    public string PrefabName = string.Empty;

    public UIPanel MyUIPanel;
    /// <summary>
    /// Only the first entry's onFinished drives the open and close callbacks, but on close every
    /// entry is played in reverse.
    /// </summary>
    public List<UITweener> TweenOpenCloseList;

    public UIButton UIBtnClose;

    public bool ShowMask;
    public bool FullScreen;
    public bool NoTop;
    public bool HideTribeInfo;
    public bool HideTribeMenu;

    public AudioClip AudioOpen;
    public AudioClip AudioLoop;
    public AudioClip AudioClose;

    [HideInInspector]
    public UIBase MyOwner;
    [HideInInspector]
    public int ID;

    /// <summary>
    /// Seconds gathered since the last OnUpdateSecond; it is reset to zero rather than reduced, so
    /// 1.3 s of frames gives one tick and drops the extra 0.3 s.
    /// </summary>
    protected float m_last_tick_time;

    /// <summary>
    /// These two flags guard WaitToClose and CloseUI, so repeated calls run their bodies only once.
    /// </summary>
    protected bool m_is_to_close;
    protected bool m_is_to_destroy;
    private AudioSource m_audio_source;

    public PriroNex.Model.TribeInst MyTribe
    {
        get { return AccountInfo.MyTribe; }
    }
    public PriroNex.Model.TeamInst MyTeam
    {
        get { return AccountInfo.MyTeam; }
    }
    protected virtual void Awake()
    {
        if (null == MyUIPanel)
        {
            MyUIPanel = GetComponent<UIPanel>();
        }

        // With no tweeners assigned, a tweener on the root object becomes the open and close
        // animation.
        if (null == TweenOpenCloseList || 0 == TweenOpenCloseList.Count)
        {
            //默认给根节点添加的动画组件
            UITweener comp = GetComponent<UITweener>();
            if (null != comp)
            {
                TweenOpenCloseList.Add(comp);
            }
        }

        if (DoEvent && null != OnUIBaseAwake)
        {
            OnUIBaseAwake(this);
        }
    }
    protected virtual void OnDestroy()
    {
        if (null != m_audio_source)
        {
            m_audio_source.Stop();
            m_audio_source = null;
        }
        // Passing true keeps the current DoEvent, so a window destroyed without CloseUI still
        // raises its close events; after a normal close, m_is_to_destroy makes this a no-op.
        CloseUI(true);
    }
    public virtual void Create(UIBase owner)
    {
        MyOwner = owner;
    }
    protected virtual void Start()
    {
        m_is_to_close = false;
        m_is_to_destroy = false;

        if ( null != AudioOpen )
        {
            CommonLocal.Instance.PlaySound(AudioOpen, false);
        }

        // The final true registers OnOpenTweenFinish as a one-shot callback on the first tweener;
        // without tweeners the window counts as opened immediately.
        if (null != TweenOpenCloseList && TweenOpenCloseList.Count > 0 )
        {
            // 添加动画开启完回调
            EventDelegate.Add(TweenOpenCloseList[0].onFinished, OnOpenTweenFinish ,true);

        }
        else
        {
            OnOpenTweenFinish();
        }

        m_last_tick_time = 0;
    }
    protected virtual void Update()
    {
        m_last_tick_time += Time.deltaTime;
        if (m_last_tick_time >= 1.0f)
        {
            OnUpdateSecond();
            m_last_tick_time = 0;
        }
    }
    /// <summary>
    /// Drops submit locks older than three seconds. The check runs once per second, so a lock lives
    /// between three and about four seconds. Keys are collected first because a Dictionary cannot
    /// be changed while it is being enumerated.
    /// </summary>
    protected virtual void OnUpdateSecond()
    {
        List<string> del_names = null;
        foreach (KeyValuePair<string, float> kp in m_submit_durations)
        {
            if (Time.time - kp.Value >= 3f)
            {
                if (null == del_names)
                {
                    del_names = new List<string>();
                }
                del_names.Add(kp.Key);
            }
        }
        if (null != del_names)
        {
            for (int i = 0; i < del_names.Count; ++i)
            {
                m_submit_durations.Remove(del_names[i]);
            }
        }
    }
    /// <summary>
    /// Returns true and records the time only when no lock of this name is held, so a repeat call
    /// within the lock's life returns false.
    /// </summary>
    protected bool TryDoSubmit(string submit_name)
    {
        bool ret = false;
        if (!m_submit_durations.ContainsKey(submit_name))
        {
            m_submit_durations[submit_name] = Time.time;
            ret = true;
        }
        return ret;
    }
    protected void FinishSubmit( string submit_name)
    {
        if (m_submit_durations.ContainsKey(submit_name))
        {
            m_submit_durations.Remove(submit_name);
        }
    }
    protected Dictionary<string, float> m_submit_durations = new Dictionary<string, float>();
    protected virtual void OnOpenTweenFinish()
    {
        if (null != TweenOpenCloseList && TweenOpenCloseList.Count > 0)
        {
            // Clears the first tweener's callbacks, so the open handler does not run again when
            // the same tweener finishes its reverse play on close.
            TweenOpenCloseList[0].onFinished.Clear();
        }

        // The null check keeps a second call from starting another looping source.
        if (null != AudioLoop && null == m_audio_source)
        {
            m_audio_source = CommonLocal.Instance.PlaySound(AudioLoop, true);
        }

        if (DoEvent && null != OnUIBaseOpenClose)
        {
            OnUIBaseOpenClose(this, true);
        }

        if ( DoEvent && null != OnTheUIBaseOpenClose )
        {
            OnTheUIBaseOpenClose(this, true);
        }
    }
    public virtual void OnClickClose()
    {
        WaitToClose(true);
    }
    public virtual void OnClickReturn()
    {
        UIManger.Instance.ReturnPrevUI();
    }
    /// <summary>
    /// Passing false silences the close events, and passing true keeps DoEvent as it is. The first
    /// tweener's finish calls OnCloseTweenFinish, which destroys the window.
    /// </summary>
    public virtual void WaitToClose(bool do_event)
    {
        if (!m_is_to_close)
        {
            m_is_to_close = true;
            if (DoEvent)
            {
                DoEvent = do_event;
            }
            if (null != TweenOpenCloseList && TweenOpenCloseList.Count > 0)
            {
                for (int i = 0; i < TweenOpenCloseList.Count; i++)
                {
                    TweenOpenCloseList[i].PlayReverse();
                }
                EventDelegate.Add(TweenOpenCloseList[0].onFinished, OnCloseTweenFinish, true);
            }
            else
            {
                OnCloseTweenFinish();
            }
        }
    }

    protected virtual void OnCloseTweenFinish()
    {
        CloseUI(DoEvent);
    }

    public void CloseUI()
    {
        CloseUI(DoEvent);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the sound and events below still run with
    /// this object intact.
    /// </summary>
    public virtual void CloseUI(bool do_event)
    {
        if (!m_is_to_destroy)
        {
            m_is_to_destroy = true;
            Destroy(gameObject);
            if (DoEvent)
            {
                DoEvent = do_event;
            }
            if (null != CommonLocal.Instance)
            {
                CommonLocal.Instance.PlaySound(AudioClose, false);
            }
            if (DoEvent && null != OnUIBaseOpenClose)
            {
                OnUIBaseOpenClose(this, false);
            }
            if (DoEvent && null != OnTheUIBaseOpenClose)
            {
                OnTheUIBaseOpenClose(this, false);
            }
        }
    }

    /// <summary>
    /// Shows or hides the button's whole object rather than only turning off its input.
    /// </summary>
    protected void SetButtonStatus(UIButton button, bool enable)
    {
        if (null != button)
        {
            button.gameObject.SetActive(enable);
        }
    }

}
