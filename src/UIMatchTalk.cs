/*
 * Runs the pre-match talk screen. It shows a preparation panel, asks the server to start the match
 * if it is still preparing, fills both teams' names, colours and attribute bars, and then fades to
 * the talk panel. Each one-arm-bandit result is sent to the server. Each non-null reply recomputes
 * the bars and then either re-enables the bandit or, once the match's little-game count reaches
 * its total, opens a dialog. Closing that dialog ends the match by the same path as the Skip
 * button, whose reply opens the match main UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;

public class UIMatchTalk : UIBase
{
    /// <summary>
    /// Index 0 is the own team and index 1 the opponent, as in the point, background and bar lists;
    /// Start and UpdateAttri skip any index a list is too short for.
    /// </summary>
    public List<UILabel> UILabelTeamNameList;
    
    public List<UISlider> UISliderPointList;

    public List<UILabel> UILabelPointList;

    public List<UISprite> UISpritePointBGList;

    public List<UISprite> UISpriteBarList;

    /// <summary>
    /// Entry j of a name list shows the localized name of AttribTypeEnum value j; the value lists
    /// show that team's share of attribute j.
    /// </summary>
    public List<UILabel> UILabelTeamAttribListNameMine;

    public List<UISlider> UILabelTeamAttribListValueMine;

    public List<UILabel> UILabelTeamAttribListNameOther;

    public List<UISlider> UILabelTeamAttribListValueOther;

    /// <summary>
    /// Indexed by a slot group's EventType: the result handler writes "+N%" into the label at that
    /// index and plays the tween at the same index.
    /// </summary>
    public List<UILabel> UILabelResultList;

    public List<UITweener> UITweenResultList;

    public UIOneArmBandit MyOneArmBandit;

    public GameObject RootPre;

    public GameObject RootTalk;
    public UIButton UIButtonSkip;

    Color m_color_blue = new Color(0.3607843f, 0.6980392f, 0.9764706f);
    Color m_color_red = new Color(1f, 0.2588235f, 0.2588235f);

    /// <summary>
    /// Fetched from MatchInfo on each access rather than cached.
    /// </summary>
    MatchInst MyMatch { get { return MatchInfo.Instance.GetInst(MyTribe.LeagueInstID, AccountInfo.CurMatchInstID); } }
   
    protected override void Awake()
    {
        base.Awake();

        CommonLocal.Instance.PlayBgMusic(1);

        if (null != RootPre)
        {
            RootPre.SetActive(true);
        }

        if (null != RootTalk)
        {
            RootTalk.SetActive(false);
        }

        // Skip stays disabled until OnStartMatch receives a match.
        SetButtonStatus(UIButtonSkip, false);
        if (null != MyOneArmBandit)
        {
            SetButtonStatus(MyOneArmBandit.UIButtonStart, false);
        }

        for (int i = 0; i < UITweenResultList.Count; i++)
        {
            UITweenResultList[i].gameObject.SetActive(false);
        }

        if (null != MyOneArmBandit)
        {
            MyOneArmBandit.Create(this);
            MyOneArmBandit.OnUIOneArmBanditResult = this.OnUIOneArmBanditResult;
        }

        // A match still in Prepare is started on the server, and OnStartMatch runs on the reply;
        // any other state is handled at once.
        if (MyMatch.MyState == MatchStateEnum.Prepare)
        {
            MatchInfoParser.SubmitStartMatch(MyMatch.LeagueInstID, MyMatch.ID, MyTeam.ID, false, OnStartMatch);
        }
        else
        {
            OnStartMatch(MyMatch);
        }
    }

    protected override void Start()
    {
        base.Start();

        if (MyMatch != null)
        {
            // For example, TeamList [7, 3] with MyTeam.ID 3 puts team 3 in slot 0 and team 7 in
            // slot 1.
            for (int i = 0; i < MyMatch.TeamList.Count; i++)
            {
                int team_id = MyMatch.TeamList[i];
                int index = (MyTeam.ID == team_id) ? 0 : 1;
                TeamInst team = TeamInfo.Instance.GetInst(team_id);
                if (team != null)
                {
                    if (UILabelTeamNameList.Count > index)
                    {
                        UILabelTeamNameList[index].text = string.Format(Localization.Get("TeamName"), team.Name);
                    }

                    if (UISpritePointBGList.Count > index)
                    {
                        UISpritePointBGList[index].color = (team.ID == MyTribe.TeamInstID ? m_color_blue : m_color_red);
                    }

                    if (UISpriteBarList.Count > index)
                    {
                        UISpriteBarList[index].color = (team.ID == MyTribe.TeamInstID ? m_color_blue : m_color_red);
                    }
                }
            }
        }

        UpdateAttri();

        StartCoroutine(WaitToShowRootTalk(1.5f));
    }

    void UpdateAttri()
    {
        if (MyMatch != null)
        {
            List<int> PointList = new List<int>();
            List<Dictionary<int, int>> AttribList = new List<Dictionary<int, int>>();
            List<float[]> ValueList = new List<float[]>();

            for (int i = 0; i < MyMatch.TeamList.Count; i++)
            {
                int team_id = MyMatch.TeamList[i];

                List<UILabel> name_labels = null;

                name_labels = (MyTeam.ID == team_id) ? UILabelTeamAttribListNameMine : UILabelTeamAttribListNameOther;
                if (null != name_labels)
                {
                    string nameStr = string.Empty;
                    for (int j = 0; j < name_labels.Count; j++)
                    {
                        AttribTypeEnum enName = ((AttribTypeEnum)j);
                        name_labels[j].text = Localization.Get(enName.ToString());
                    }
                }

                // Only the own team passes the match's AttribPlus values to GetTeamAttribs.
                int[] plus = (MyTeam.ID == team_id) ? MyMatch.AttribPlus.ToArray() : null;
                Dictionary<int, int> attribs = TeamInfo.Instance.GetTeamAttribs(team_id, 1, plus);

                AttribList.Add(attribs);
                ValueList.Add(new float[4]);

                // A team's points are the sum of all its attribute values.
                int point = 0;
                foreach (KeyValuePair<int, int> it in attribs)
                {
                    point += it.Value;
                }
                PointList.Add(point);
            }

            if (MyMatch.TeamList.Count > 0)
            {
                // AttribList and PointList follow TeamList order, so with the own team listed
                // second, indexTrue is 1 and indexFalse is 0.
                int indexTrue = (MyTeam.ID == MyMatch.TeamList[0]) ? 0 : 1;
                int indexFalse = (0 == indexTrue) ? 1 : 0;

                for (int i = 0; i < 4; i++)
                {
                    // Each of the first four attribute keys becomes a pair of shares that sum to
                    // 1: own 30 against other 10 gives 0.75 and 0.25.
                    float share = AttribList[indexTrue][i] / (float)(AttribList[indexFalse][i] + AttribList[indexTrue][i]);
                    ValueList[indexTrue][i] = share;
                    ValueList[indexFalse][i] = 1 - share;
                }

                for (int i = 0; i < UILabelTeamAttribListValueMine.Count; i++)
                {
                    if (ValueList[indexTrue].Length > i)
                    {
                        UILabelTeamAttribListValueMine[i].value = ValueList[indexTrue][i];
                    }
                }

                for (int i = 0; i < UILabelTeamAttribListValueOther.Count; i++)
                {
                    if (ValueList[indexFalse].Length > i)
                    {
                        UILabelTeamAttribListValueOther[i].value = ValueList[indexFalse][i];
                    }
                }

                // For example, 50 own points against 30 gives 0.625.
                float my_share = (float)PointList[indexTrue] / (PointList[indexTrue] + PointList[indexFalse]);


                if (UILabelPointList.Count > 1)
                {
                    // The own percentage rounds up and the other's rounds down, so 0.625 reads 63%
                    // and 37%, while 0.5 reads 50% and 50%.
                    UILabelPointList[0].text = (System.Math.Ceiling(my_share * 100)).ToString() + "%";
                    UILabelPointList[1].text = (System.Math.Floor((1 - my_share) * 100)).ToString() + "%";
                }

                if (UISliderPointList.Count > 1)
                {
                    UISliderPointList[0].value = my_share;
                    UISliderPointList[1].value = (1 - my_share);
                }
            }
        }
    }

    IEnumerator WaitToShowRootTalk(float delay)
    {
        // After the delay, RootPre fades from alpha 1 to 0.2 over 0.4 seconds; the switch to the
        // talk panel waits for that tween's finish event.
        yield return new WaitForSeconds(delay);

        if (null != RootPre)
        {
            TweenAlpha ta = UITweener.Begin<TweenAlpha>(RootPre, 0.4f);
            if (null != ta)
            {
                ta.from = 1;
                ta.to = 0.2f;
                EventDelegate.Add(ta.onFinished, OnRootPreTweenAlphaFinish);
            }
        }
    }

    void OnRootPreTweenAlphaFinish()
    {
        if (null != RootTalk)
        {
            RootTalk.SetActive(true);
        }

        if (null != RootPre)
        {
            RootPre.SetActive(false);
        }
    }

    #region OneArmBandit
    
    /// <summary>
    /// Skip is turned off here and back on in OnDoMatchGame, so the match cannot be ended while
    /// this result waits for its reply.
    /// </summary>
    void OnUIOneArmBanditResult(UIOneArmBandit ui, UIOneArmBanditdecisionItem item)
    {
        if(null != UIButtonSkip)
        {
            UIButtonSkip.enabled = false;
        }

        // ret stays 0 when no slot group was hit; that 0 is still submitted, but only a positive
        // ID flashes the bandit background.
        int ret = 0;
        if ((null != item) && (null != item.MySlotGroupData))
        {
            ret = item.MySlotGroupData.ID;
           
            int etype = item.MySlotGroupData.EventType;
            if (UILabelResultList.Count > etype)
            {
                UILabelResultList[etype].text = "+" + item.MySlotGroupData.EventPoint.ToString() + "%";

                if(UITweenResultList.Count > etype)
                {
                    UITweenResultList[etype].gameObject.SetActive(true);
                    UITweenResultList[etype].ResetToBeginning();
                    UITweenResultList[etype].PlayForward();
                    EventDelegate.Add(UITweenResultList[etype].onFinished, OnTweenResultFinish); 
                }
            }
            else if (item.MySlotGroupData.MyEventType == AttribTypeEnum.WeakPoint)
            {

            }
        }

        SubmitLittleGameResult(0, ret);
    }

    void OnTweenResultFinish()
    {
        // UITweener.current is the tweener whose finish event is being raised, so this one handler
        // hides whichever result tween just ended.
        UITweener tw = UITweener.current;
        tw.gameObject.SetActive(false);
    }
    #endregion

    #region Submit OneArmBandit Result
    public void SubmitLittleGameResult(int secs, int id)
    {
        MatchInfoParser.SubmitDoMatchGame(MyMatch.LeagueInstID, MyMatch.ID, MyTeam.ID, id, OnDoMatchGame);

        if (id > 0 && null != MyOneArmBandit)
        {
            MyOneArmBandit.FlashBG();
        }

        DCEvent.onEvent("老虎机结果", id.ToString());
    }

    /// <summary>
    /// Re-enables Skip and redraws the bars from the updated match. While fewer than
    /// LittleGameTotal games have been played, the bandit buttons come back; after the last game a
    /// dialog opens, and closing it, confirmed or not, ends the match. A null reply is only logged
    /// and does not re-enable the bandit buttons.
    /// </summary>
    void OnDoMatchGame(MatchInst inst)
    {
        if (null != UIButtonSkip)
        {
            UIButtonSkip.enabled = true;
        }

        if (inst != null)
        {
            if (inst.FinalMomentum >= 0.991f)
            {
            }
  
            UpdateAttri();

            if (MyMatch.LittleGameCount < MyMatch.LittleGameTotal)
            {
                SetLittleGameBtnStatus();
            }
            else
            {
                UIConfirmDlg ui = UIManger.Instance.ShowConfirmOneDlg(Localization.Get("LittleGameMax"), Localization.Get("LittleGameMaxContent"));
                ui.OnUIConfirmDlgClose = OnConfirmFinish;
            }
        }
        else
        {
            UnityEngine.Debug.Log("SubmitLittleGameResult call back,  MatchProgInstData.DataList error.");
        }
    }

    void OnConfirmFinish(UIConfirmDlg ui, bool confirm)
    {
        OnClickSkipTalk();
    }

    void SetLittleGameBtnStatus()
    {
        if(null != MyOneArmBandit)
        {
            MyOneArmBandit.EnableBtns();
        }
    }
    #endregion

    #region Submit SubmitEndMatchGame
    public void OnClickSkipTalk()
    {
        // Both buttons are turned off first, so neither can be used while the end request is
        // outstanding.
        SetButtonStatus(UIButtonSkip, false);
        if (null != MyOneArmBandit)
        {
            SetButtonStatus(MyOneArmBandit.UIButtonStart, false);
        }

        MatchInfoParser.SubmitEndMatchGame(MyMatch.LeagueInstID, MyMatch.ID, MyTeam.ID, OnDoReturn);
    }

     void OnDoReturn(MatchProgInstData mgdata)
     {
         // The match main UI opens whatever the reply held; a bad reply is only logged.
         if (null == mgdata || null == mgdata.DataList || mgdata.DataList.Count <= 0)
         {
             UnityEngine.Debug.Log("SubmitEndMatchGame call back,  MatchProgInstData or DataList error.");
         }

         UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIMatchMain);
     }

    /// <summary>
    /// Skip becomes available once the server answers the start, or at once for a match already
    /// running; with no match it stays disabled.
    /// </summary>
    void OnStartMatch(MatchInst inst)
    {
        if (inst != null)
        {
            LeagueInst league = LeagueInfo.Instance.GetInst(MyTribe.ID, MyTribe.LeagueInstID);
            if (null != league)
            {
                // Grade 3 and round 2 give the analytics level name "3.2".
                DCLevels.begin(league.Grade + "." + inst.Round);
            }

            SetButtonStatus(UIButtonSkip, true);

        }
        else
        {
            CommonLocal.DebugLog(LogLevel.Log, "OnStartMatch, Error!!!");
        }
    }
    #endregion
}
