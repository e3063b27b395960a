/*
 * Base for list items in NGUI windows. It has setters for the icon, the background and a 'current'
 * marker, plus the same named submit locks as UIBase. Here, though, each lock taken shows the
 * shared loading popup and each release closes it. Locks older than three seconds are released by
 * the once-per-second tick. Destroying the item clears all locks with a single close of the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using static PriroNex.Common.LocalData;

public class UIItemBase : MonoBehaviour
{
    public UIButton UIBtnIcon;
    public UIButton UIBtnBG;
    public UISprite UISpriteIcon;
    public UISprite UISpriteBG;
    public UISprite UISpriteCurrent;

    public UILabel UILabelName;
    public UILabel UILabelInfo;
    public UILabel UILabelGrade;
    public UILabel UILabelStatus;

    public UIBase MyOwner;

    public PriroNex.Model.TribeInst MyTribe
    {
        get { return AccountInfo.MyTribe; }
    }
    protected virtual void Awake()
    {
        // Items start without the 'current' marker.
        SetCurrent(false);
    }
    protected virtual void OnDestroy()
    {
        ClearSubmits();
    }

    public void SetIcon(string icon)
    {
        // An empty icon name leaves the current icon in place; SetBG has no such check and applies
        // whatever name it is given.
        if (string.IsNullOrEmpty(icon))
        {
            return;
        }
        if (null != UIBtnIcon)
        {
            UIBtnIcon.normalSprite = icon;
        }
        if (null != UISpriteIcon)
        {
            UISpriteIcon.enabled = true;
            UISpriteIcon.spriteName = icon;
            UISpriteIcon.MakePixelPerfect();
        }
    }
    public void SetBG(string bg)
    {
        if (null != UIBtnBG)
        {
            UIBtnBG.normalSprite = bg;
        }
        if (null != UISpriteBG)
        {
            UISpriteBG.spriteName = bg;
            UISpriteBG.MakePixelPerfect();
        }
    }
    public virtual void SetCurrent(bool current)
    {
        if (null != UISpriteCurrent)
        {
            UISpriteCurrent.gameObject.SetActive(current);
        }
    }

    protected float m_last_tick_time;

    protected virtual void Start()
    {
        m_last_tick_time = 0;
    }
    protected virtual void Update()
    {
        m_last_tick_time += Time.deltaTime;
        // Same timer as UIBase: it ticks once per second of accumulated frame time and drops the
        // remainder.
        if (m_last_tick_time >= 1.0f)
        {
            OnUpdateSecond();
            m_last_tick_time = 0;
        }
    }
    protected virtual void OnUpdateSecond()
    {
        List<string> del_names = null;
        foreach (KeyValuePair<string, float> kp in m_submit_durations)
        {
            // Because this runs once per second, a lock lasts between three and about four seconds
            // before its popup is closed.
            if(Time.time - kp.Value >= 3f)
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
            for ( int i=0; i < del_names.Count; ++i)
            {
                // An expired lock closes its loading popup, as FinishSubmit would.
                FinishSubmit(del_names[i]);
            }
        }
    }
    private Dictionary<string, float> m_submit_durations = new Dictionary<string, float>();
    protected bool TryDoSubmit(string submit_name)
    {
        bool ret = false;
        if (!m_submit_durations.ContainsKey(submit_name))
        {
            m_submit_durations[submit_name] = Time.time;
            ret = true;
            UIManger.Instance.ShowPopUILoading();
        }
        return ret;
    }

    public void FinishSubmit(string submit_name)
    {
        if (m_submit_durations.ContainsKey(submit_name))
        {
            m_submit_durations.Remove(submit_name);
            UIManger.Instance.ClosePopUILoading();
        }
    }
    /// <summary>
    /// Closes the loading popup once however many locks are held, and does nothing when none are
    /// held.
    /// </summary>
    protected void ClearSubmits()
    {
        if ( m_submit_durations.Count > 0)
        {
            UIManger.Instance.ClosePopUILoading();
            m_submit_durations.Clear();
        }
    }
}
