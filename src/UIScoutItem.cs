/*
 * Shows one running or returned scout. Create stores the tribe and scout IDs, and MyInst looks the
 * scout up again by them on each use. m_local_state is the state captured at Create or at a
 * go-back reply. While that state is Start, Update refreshes the countdown and buttons four times
 * a second. Once it is Back, the found players are listed from the cache or the server, and the
 * scout is finished when no listed player is left.
 */
using System.Collections.Generic;
using UnityEngine;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;

public class UIScoutItem : UIItemBase
{
    public UILabel UILabelMoney = null;

    public UIRemainTime RemainTime = null;

    public UILabel UILabelTotalTime = null;

    public UIButton UIBtnGoBack = null;

    public UIButton UIBtnShowResult = null;

    public UIButton UIBtnFinish = null;

    public GameObject PrefabPlayerItem = null;

    public UIGrid GridRoot = null;

    private int m_instid;
    private int m_personid;

    private float m_remain_time;

    /// <summary>
    /// Only Create and OnGoBack change this copy, so the periodic refresh in Update stops only
    /// after a server reply moves it out of Start.
    /// </summary>
    ScoutStateEnum m_local_state;

    public ScoutInst MyInst
    {
        get { return ScoutInfo.Instance.GetInst(m_personid, m_instid); }
    }

    private ScoutData MyData;
    Dictionary<int, UIPlayerItem> m_items = new Dictionary<int, UIPlayerItem>();

    public void Create(ScoutInst inst)
    {
        m_personid = (inst != null) ? inst.TribeInstID : 0;
        m_instid = (inst != null) ? inst.ID : 0;
        MyData = LocalDataManager.Instance.DataBank.ScoutDB.GetDataByKey(MyInst.ProtoID);

        m_local_state = MyInst.MyState;

        if (null != UILabelName)
        {
            UILabelName.text = MyData.Name;
        }

        if (null != UILabelMoney)
        {
            UILabelMoney.text = CommonLocal.GetCurrencyString(MyData.Money);
        }

        UpdateStatus();
    }

    void UpdateStatus()
    {
        // Remaining time is computed only in the Start state and is 0 otherwise, which hides the
        // countdown.
        m_remain_time = 0;
        if (m_local_state == ScoutStateEnum.Start)
        {
            m_remain_time = CommonManager.Instance.GetRemainTime(MyInst.CreateTime, MyInst.TotalTime);
        }

        if (null != RemainTime)
        {
            RemainTime.gameObject.SetActive(m_remain_time > 0);
            RemainTime.Create(m_remain_time, MyData.TotalTime);
        }

        if (null != UILabelTotalTime)
        {
            UILabelTotalTime.text = CommonLocal.GetTimeStringBySeconds(MyInst.TotalTime, true);
        }

        // At most one button is shown per phase: Go Back while time remains, Show Result once it
        // has run out in Start, and Finish in Back.
        if (null != UIBtnGoBack)
        {
            UIBtnGoBack.gameObject.SetActive(m_local_state == ScoutStateEnum.Start && m_remain_time > 0);
        }

        

        if (null != UIBtnShowResult)
        {
            UIBtnShowResult.gameObject.SetActive(m_local_state == ScoutStateEnum.Start && m_remain_time <= 0);
        }

        if (null != UIBtnFinish)
        {
            UIBtnFinish.gameObject.SetActive(m_local_state == ScoutStateEnum.Back);
        }

        // Player items are destroyed and rebuilt on every call, including each Start tick, but
        // they are only created in Back; because ticking stops there, the Back list is rebuilt
        // only on Create and OnGoBack.
        foreach (KeyValuePair<int, UIPlayerItem> it in m_items)
        {
            Destroy(it.Value.gameObject);
        }
        m_items.Clear();

        if (m_local_state == ScoutStateEnum.Back)
        {
            if (MyInst.PlayerList.Count > 0)
            {
                for (int i =0 ; i < MyInst.PlayerList.Count; i++) 
                {
                    int pid = MyInst.PlayerList[i];
                    // Cached players are added at once; missing ones are requested and added when
                    // their reply arrives.
                    PlayerInst pinst = PlayerInfo.Instance.GetInst(0, pid);
                    if (pinst == null)
                    {
                        PlayerInfoParser.SubmitGetInst(0, pid, OnGetPlayerInst);
                    }
                    else
                    {
                        OnGetPlayerInst(pinst);
                    }
                }

            }
            else
            {
                // A returned scout with no players is finished straight away, and the scout page
                // is reopened.
                ScoutInfoParser.SubmitFinishScount(MyTribe.ID, MyInst.ID, OnFinish);
                UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Scout);
            }
        }
    }

    void OnGetPlayerInst(PlayerInst inst)
    {
        // Players who belong to the tribe's own team are not listed.
        if (PrefabPlayerItem != null && GridRoot != null && inst.TeamInstID != MyTribe.TeamInstID)
        {
            GameObject pitem = CommonLocal.CreateObject(PrefabPlayerItem, GridRoot.gameObject);
            UIPlayerItem ui = pitem.GetComponent<UIPlayerItem>();
            ui.Create(this, MyInst, inst);

            m_items[inst.ID] = ui;

            GridRoot.repositionNow = true;
        }
    }

    /// <summary>
    /// Removes a listed player from the panel and from the scout's player list; removing the last
    /// one finishes the scout, just as a return with no players does. IDs that are not listed are
    /// ignored.
    /// </summary>
    public void RemovePlayerItem(int instid)
    {
        if (m_items.ContainsKey(instid))
        {
            Destroy(m_items[instid].gameObject);
            m_items.Remove(instid);
            GridRoot.repositionNow = true;

            if (MyInst.PlayerList.Contains(instid))
            {
                MyInst.PlayerList.Remove(instid);

                if (MyInst.PlayerList.Count == 0)
                {
                    ScoutInfoParser.SubmitFinishScount(MyTribe.ID, MyInst.ID, OnFinish);
                    UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Scout);
                }
            }
        }
    }

    float m_tick_time;
    protected override void Update()
    {
        base.Update();

        if (MyInst != null && m_local_state == ScoutStateEnum.Start)
        {
            m_tick_time += Time.deltaTime;

            // About 0.25 seconds of frame time is collected per refresh; the counter is reset to 0
            // rather than reduced, so leftover time is dropped.
            if (m_tick_time >= 0.25f)
            {
                UpdateStatus();
                m_tick_time = 0;
            }
        }
    }

    public void OnClickGoBack()
    {
        if (MyInst != null)
        {
            // Refetches the scout from the server; the reply updates the stored IDs and local
            // state, then redraws.
            ScoutInfoParser.SubmitGetInst(AccountInfo.TribeInstID, MyInst.ID, OnGoBack);
        }
    }

    void OnGoBack(ScoutInst inst)
    {
        if (inst != null)
        {
            m_personid = (inst != null) ? inst.TribeInstID : 0;
            m_instid = (inst != null) ? inst.ID : 0;

            m_local_state = MyInst.MyState;
            UpdateStatus();
        }
    }

    public void OnClickFinish()
    {
        // Submission is gated by TryDoSubmit under the key "OnClickFinish", and OnFinish calls
        // FinishSubmit with the same key on every reply, success or not.
        if (m_local_state == ScoutStateEnum.Back && TryDoSubmit("OnClickFinish"))
        {
            ScoutInfoParser.SubmitFinishScount(AccountInfo.TribeInstID, MyInst.ID, OnFinish);
        }
    }

    void OnFinish(bool ret)
    {
        FinishSubmit("OnClickFinish");

        if (ret)
        {
            UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Scout);
        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "SubmitFinishScount Error!");
        }
    }
}
