/*
 * Replays a list of timed match events against a match clock that runs MatchTimeRate times faster
 * than real time. GetNextProgInst keeps the time and index of the next event group. Update fires
 * that group once the rounded-up clock reaches it, and ShowMatchProg puts every event with that
 * time into one tip. When no later event remains, the pending time drops to 0, which stops Update
 * from firing, and the view closes itself three seconds later after raising
 * OnUILittleGameEventClose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PriroNex.Global;
using PriroNex.Model;

public class UILittleGameEvent : UIBase
{
    public DgtOnUILittleGameEventClose OnUILittleGameEventClose;
    [HideInInspector]
    public float MatchTimeRate = 10f;
    [HideInInspector]
    public float MatchInfoShowTime = 1.5f;

    public UILabel UILabelTip;
    public UISprite UISpriteTip;

    /// <summary>
    /// Match clock in seconds. With a rate of 10, one real second moves it 10 match seconds.
    /// </summary>
    private float m_match_time = 0f;
    private MatchInst MyMatch = null;
    private UIMatchMain MyMatchMain = null;
    private MatchProgInstData MyMatchProgInstData = null;
    /// <summary>
    /// Time of the next event group. A value of 0 means nothing is pending, so an event at second 0
    /// is never picked.
    /// </summary>
    private int m_next_progInst_secs = 0;
    private int m_next_matchProgInst_index = 0;
    /// <summary>
    /// Real seconds since the last tip was shown. It starts at 3, so the first group shows whenever
    /// MatchInfoShowTime is at most 3.
    /// </summary>
    private float m_matchinfo_showtime = 3f;

    protected override void Awake()
    {
        base.Awake();
        MyMatch = AccountInfo.CurMatch;
        if (PriroNex.Common.CommonManager.Instance != null && PriroNex.Common.CommonManager.Instance.MyCommonData != null)
        {
            MatchTimeRate = PriroNex.Common.CommonManager.Instance.MyCommonData.MatchProgSpeed;
            MatchInfoShowTime = PriroNex.Common.CommonManager.Instance.MyCommonData.MatchProgDelay;
        }
        if(null != UILabelTip)
        {
            UILabelTip.gameObject.SetActive(false);
        }
    }
    public void Create(UIMatchMain matchMain, MatchProgInstData mgdata)
    {
        m_match_time = matchMain.CurMatchTime;
        MyMatchMain = matchMain;
        OnGetMatchProgList(mgdata);
    }
    protected override void Update()
    {
        base.Update();
        float fdelta = RealTime.deltaTime;
        m_match_time += fdelta * MatchTimeRate;
        m_matchinfo_showtime += fdelta;
        // Rounding up fires a group slightly early: a clock of 4.2 gives 5, which already reaches
        // an event at second 5.
        int ceil_match = Mathf.CeilToInt(m_match_time);
        if(0<m_next_progInst_secs && ceil_match>=m_next_progInst_secs)
        {
            // If the last tip went up less than MatchInfoShowTime real seconds ago, this group's
            // text is not shown, but the steps below still move past it.
            if (m_matchinfo_showtime >= MatchInfoShowTime && null != MyMatchProgInstData && null != MyMatchProgInstData.DataList)
            {
                MatchProgInst mpinst = MyMatchProgInstData.DataList[m_next_matchProgInst_index];
                if (null != mpinst)
                {
                    m_matchinfo_showtime = 0f;
                    ShowMatchProg(mpinst);
                }
            }
            if(null != MyMatchMain)
            {
                MyMatchMain.ShowMatchProgNumber(MyMatchProgInstData, m_next_matchProgInst_index, m_next_progInst_secs);
            }
            // Only one group is handled per frame, so a clock that jumps past several groups
            // catches up over several frames.
            GetNextProgInst();
        }
    }
    private void ShowMatchProg(MatchProgInst inst)
    {
        if (null != MyMatchProgInstData && null != MyMatchProgInstData.DataList)
        {
            string str_show = string.Empty;
            int cnt = MyMatchProgInstData.DataList.Count;
            // Gathers entries from the current index onward while they share the pending time, and
            // stops at the first entry with another time. The list is therefore expected in
            // ascending time order.
            for (int i = m_next_matchProgInst_index; i < cnt; i++)
            {
                if (MyMatchProgInstData.DataList[i].TimeSecs == m_next_progInst_secs)
                {
                    string info = string.Empty;
                    if(null != MyMatchMain)
                    {
                        info = MyMatchMain.GetMatchProInfo(MyMatchProgInstData.DataList[i]);
                        if(null != MyMatchMain.UILabelTime)
                        {
                            MyMatchMain.UILabelTime.text = CommonLocal.GetTimeStringTypeOfClockBySeconds(m_next_progInst_secs, false);
                        }
                        MyMatchMain.CurMatchTime = m_next_progInst_secs;
                    }
                    if (null != UISpriteTip)
                    {
                        int team_inst_id = MyMatchProgInstData.DataList[i].TeamInstID;
                        // The tint is set again for each matching entry, so the group's last entry
                        // decides it: blue for the own team, red for others.
                        if (team_inst_id == MyTeam.ID)
                        {
                            UISpriteTip.color = new Color(92f / 255f, 178f / 255f, 249f / 255f);
                        }
                        else
                        {
                            UISpriteTip.color = new Color(255f / 255f, 66f / 255f, 66f / 255f);
                        }
                    }
                    if (!string.IsNullOrEmpty(info))
                    {
                        if(string.IsNullOrEmpty(str_show))
                        {
                            str_show = info;
                        }
                        else
                        {
                            str_show += "\n" + info;
                        }
                    }
                }
                else
                {
                    break;
                }
            }
            if (null != UILabelTip)
            {
                UILabelTip.gameObject.SetActive(true);
                UILabelTip.text = str_show;
            }
        }
    }
    private MatchProgInst GetNextProgInst()
    {
        MatchProgInst ret_mpinst = null;
        if(null != MyMatchProgInstData && null != MyMatchProgInstData.DataList)
        {
            int cnt = MyMatchProgInstData.DataList.Count;
            // Picks the first entry from the current index whose time is strictly later than the
            // pending time, which skips the rest of the group just shown. With times 5, 5 and 12,
            // successive calls yield 5 at index 0, then 12 at index 2, then nothing.
            for (int i = m_next_matchProgInst_index; i < cnt; i++)
            {
                int stime = MyMatchProgInstData.DataList[i].TimeSecs;
                if (stime > m_next_progInst_secs)
                {
                    m_next_progInst_secs = stime;
                    m_next_matchProgInst_index = i;
                    ret_mpinst = MyMatchProgInstData.DataList[i];
                    break;
                }
            }
        }
        // With no later entry, clearing the pending time stops Update, and the view closes after
        // three seconds.
        if(null == ret_mpinst)
        {
            m_next_progInst_secs = 0;
            StartCoroutine(WaitToClose(3f));
        }
        return ret_mpinst;
    }
    /// <summary>
    /// Orders events by time, then by ID when the times are equal.
    /// </summary>
    private int CompareMatchProgInst(MatchProgInst insta, MatchProgInst instb)
    {
        int ret = insta.TimeSecs.CompareTo(instb.TimeSecs);
        if (ret == 0)
        {
            ret = insta.ID.CompareTo(instb.ID);
        }
        return ret;
    }
    private void OnGetMatchProgList(MatchProgInstData mgdata)
    {
        UpdateMatchProgInfo(mgdata);
    }
    private void UpdateMatchProgInfo(MatchProgInstData mgdata)
    {
        MyMatchProgInstData = mgdata;
        m_next_progInst_secs = 0;
        m_next_matchProgInst_index = 0;
        MatchProgInst fmpinst = GetNextProgInst();
        if (null != fmpinst)
        {
            // The clock jumps to the first event's time, replacing the time Create took from the
            // main view. With an empty list that time is kept and the close starts at once.
            m_match_time = m_next_progInst_secs;
        }
    }
    private IEnumerator WaitToClose(float delay)
    {
        yield return new WaitForSeconds(delay);
        if(OnUILittleGameEventClose!=null)
            OnUILittleGameEventClose(this);
        CloseUI(true);
    }
    public delegate void DgtOnUILittleGameEventClose(UILittleGameEvent ui);
}
