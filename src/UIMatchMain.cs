/*
 * Drives the in-match screen. It fetches a timed list of match progress entries from the server,
 * plays them back against a scaled clock, and mirrors each entry into scoreboards, momentum bars,
 * tip text and per-player float tips. Playback runs in Update and pauses while a dialog or little
 * game is open, while m_bmsging is set, or once the match is over. A Game entry opens a talk
 * dialog; after a money check this leads to a little game, whose chosen talk is sent to the
 * server, and the reply is a fresh progress list. Home and MomentunWin entries, the end of the
 * list, the skip button or the finish button ask the server to end the match, and the reply opens
 * the end dialog and then the result screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;

public partial class UIMatchMain : UIBase
{
  private enum MatchFinishTypeEnum
  {
    None = -1,
    Normal,
    Win,
    Lose,
  }

  /// <summary>
  /// Threshold in match seconds (the scaled clock, not real time) before skipping is allowed. It
  /// also decides when the skip button turns from black to white. Awake replaces it with
  /// SkipGameTime when common data is loaded.
  /// </summary>
  [HideInInspector]
  public float MatchTimeSkip;
  /// <summary>
  /// Match seconds added per real second. With the default 10, one real second moves the clock by
  /// 10, so an entry at 120 is reached after 12 real seconds. Awake replaces it with
  /// MatchProgSpeed.
  /// </summary>
  [HideInInspector]
  public float MatchTimeRate = 10f;
  /// <summary>
  /// Compared against m_matchinfo_showtime, which counts unscaled real seconds.
  /// </summary>
  [HideInInspector]
  public float MatchInfoShowTime = 1.5f; // MatchInfoShowTime需要大于0.5f，因为比赛完返回了UIMatchMain，第0.5秒时显示了比赛开始的提示，随后受其他系统影响会弹出比赛事件，导致显示顺序不对。

  public GameObject Root = null;
  public List<UISlider> UISliderPointList = new List<UISlider>();
  public List<UILabel> UILabelPointList = new List<UILabel>();
  public List<UISprite> UISpritePointBGList = new List<UISprite>();
  public List<UISprite> UISpriteBarList = new List<UISprite>();
  public List<UISprite> UISpriteNameList = new List<UISprite>();
  public List<UILabel> UILabelTeamNameList = new List<UILabel>();
  public List<UILabel> UILabelEcoList = new List<UILabel>();
  public List<UILabel> UILabelKillList = new List<UILabel>();
  public List<UILabel> UILabelTowerList = new List<UILabel>();

  public List<UIPlayerItem> PlayerItemListLeft = new List<UIPlayerItem>();
  public List<UIPlayerItem> PlayerItemListRight = new List<UIPlayerItem>();

  public UILabel UILabelTip = null;
  public UISprite UISpriteTip = null;
  public UILabel UILabelTime = null;
  public UIButton UIButtonDecision = null;
  public UIButton UIButtonFinishGame = null;
  public UIButton UIButtonSkip = null;

  public GameObject RootCompare = null;
  public GameObject RootContainerDown = null;
  public GameObject RootPlayer = null;

  public GameObject PrefabFloatTip = null;

  private LeagueInst MyLeague = null;
  private LeagueData MyLeagueData = null; // 联赛信息

  private MatchInst MyMatch = null;         // 比赛信息
  private MatchProgInstData MyMatchProgInstData = null;

  private int m_cur_count = 0;            // 进行中小游戏计数
  /// <summary>
  /// Read by OnClickSkip: a value above zero sends skips straight to Home or MomentunWin entries
  /// instead of the next Game entry.
  /// </summary>
  public int CurLittleGamePlayCount
  {
    get { return m_cur_count; }
    set { m_cur_count = value; }
  }

  private float m_match_time = 0f;        // 比赛计时
  /// <summary>
  /// Raw scaled clock. Update shows it rounded up with CeilToInt, and DoSkipGame sets it directly
  /// to an entry's time.
  /// </summary>
  public float CurMatchTime
  {
    get { return m_match_time; }
    set { m_match_time = value; }
  }

  /// <summary>
  /// Zero means no pending entry, either because the list is not loaded yet or because it is used
  /// up. Update fires nothing while it is zero.
  /// </summary>
  private int m_next_progInst_secs = 0;       // 下一事件的时间
  /// <summary>
  /// Index of the first entry at m_next_progInst_secs; set to DataList.Count once no later entry
  /// exists.
  /// </summary>
  private int m_next_matchProgInst_index = 0; // 下一事件编号
  private bool m_bgofinish = false;           // 比赛结束状态
  /// <summary>
  /// Part of Update's pause condition; OnDoReturn clears it.
  /// </summary>
  private bool m_bmsging = false;             // 处理比赛推进状态

  private int m_match_delta_eco = 0;          // 比赛经济差
  private int m_match_delta_kill = 0;         // 比赛击杀差
  private int m_match_delta_tower = 0;        // 比赛推进差

  /// <summary>
  /// Real seconds since the last tip was shown. Starting at 3 lets the first entry show its tip at
  /// once whenever MatchInfoShowTime is 3 or less.
  /// </summary>
  private float m_matchinfo_showtime = 3f;

  /// <summary>
  /// Blue marks the player's own team and red the opponent in names, bars and tips.
  /// </summary>
  private Color m_color_blue = new Color(92f / 255f, 178f / 255f, 249 / 255f);
  private Color m_color_red = new Color(1, 66f / 255f, 66f / 255f);

  /// <summary>
  /// Any non-null dialog here pauses Update. Besides the talk dialog it also holds the
  /// money-shortage dialog and the end-of-match dialog.
  /// </summary>
  private UIConfirmDlg m_confirm_dlg = null;  // 比赛对话确认窗口
  private int m_talk_type = 0;                // 比赛对话类型

  /// <summary>
  /// Open little game window; while non-null, Update is paused.
  /// </summary>
  private UIBase m_ui_little_game = null;     // 小游戏

  /// <summary>
  /// Skip notice dialog; ShowMatchGameTalk and TryToEndGame close it before opening their own
  /// dialog.
  /// </summary>
  private UIConfirmDlg m_confirm_skip_dlg = null;

  /// <summary>
  /// Maps a player instance ID to its on-screen item. ShowPlayerList fills it and
  /// TryShowProgTipEffect uses it to place kill float tips; the first item mapped for an ID is
  /// kept.
  /// </summary>
  private Dictionary<int, UIPlayerItem> m_items = new Dictionary<int, UIPlayerItem>();

  /// <summary>
  /// Unhooks the static open/close event that Awake hooks, so that static event no longer refers to
  /// this destroyed screen.
  /// </summary>
  protected override void OnDestroy()
  {
    base.OnDestroy();
    UIBase.OnUIBaseOpenClose -= OnOtherUIBaseOpenClose;
  }

  /// <summary>
  /// Sets up everything that does not need the server. The current match must come from AccountInfo
  /// before ShowPlayerList reads its team list, and all player items are hidden first so only slots
  /// that receive a player become visible.
  /// </summary>
  protected override void Awake()
  {
    base.Awake();
    UIBase.OnUIBaseOpenClose += OnOtherUIBaseOpenClose;

    CommonLocal.Instance.PlayBgMusic((int)BgMusicEnum.DuringMatch);

    MyMatch = AccountInfo.CurMatch;

    if (CommonManager.Instance != null && CommonManager.Instance.MyCommonData != null)
    {
      MatchTimeRate = CommonManager.Instance.MyCommonData.MatchProgSpeed;
      MatchInfoShowTime = CommonManager.Instance.MyCommonData.MatchProgDelay;
      MatchTimeSkip = CommonManager.Instance.MyCommonData.SkipGameTime;
    }

    for (int i = 0; i < PlayerItemListLeft.Count; i++)
    {
      PlayerItemListLeft[i].gameObject.SetActive(false);
    }
    for (int i = 0; i < PlayerItemListRight.Count; i++)
    {
      PlayerItemListRight[i].gameObject.SetActive(false);
    }

    ShowPlayerList();

    ClearMoments();
  }

  /// <summary>
  /// Fills team names and colours and requests the progress list. Playback of entries cannot begin
  /// until OnGetMatchProgList stores the data, because Update returns early while it is null.
  /// </summary>
  protected override void Start()
  {
    base.Start();

    // Shows the start warning half a second in; see the note on MatchInfoShowTime about ordering.
    StartCoroutine(WaitToShowMatchStart(0.5f));

    if (MyMatch != null)
    {
      MyLeague = LeagueInfo.Instance.GetInst(MyMatch.TribeInstID, MyMatch.LeagueInstID);
      MyLeagueData = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(MyLeague.Grade); 

      MatchInfoParser.SubmitGetMatchProgList(MyMatch.LeagueInstID, MyMatch.ID, OnGetMatchProgList);

      for (int i = 0; i < MyMatch.TeamList.Count; i++)
      {
        int team_id = MyMatch.TeamList[i];
        TeamInst team = TeamInfo.Instance.GetInst(team_id);
        if (null != team)
        {
          // Each per-team list is indexed in TeamList order and is skipped where it has fewer
          // slots than teams.
          if (UILabelTeamNameList.Count > i)
          {
            UILabelTeamNameList[i].text = string.Format(Localization.Get("TeamName"), team.Name);
          }
          if (UISpriteNameList.Count > i)
          {
            UISpriteNameList[i].color = team.ID == MyTribe.TeamInstID ? m_color_blue : m_color_red;
          }
          if (UISpritePointBGList.Count > i)
          {
            UISpritePointBGList[i].color = team.ID == MyTribe.TeamInstID ? m_color_blue : m_color_red;
          }
          if (UISpriteBarList.Count > i)
          {
            UISpriteBarList[i].color = team.ID == MyTribe.TeamInstID ? m_color_blue : m_color_red;
          }
        }
      }
    }

    ResetMatchProgNumber();
  }

  private IEnumerator WaitToShowMatchStart(float delay)
  {
    yield return new WaitForSeconds(delay);
    UIManger.Instance.BeginWarning(Localization.Get("StartMatchCN"));
  }

  /// <summary>
  /// Zeros the economy, kill and tower labels until the first entry supplies values.
  /// </summary>
  private void ResetMatchProgNumber()
  {
    for (int i = 0; i < UILabelEcoList.Count; i++)
    {
      if (null != UILabelEcoList[i])
      {
        UILabelEcoList[i].text = "0";
      }
    }
    for (int i = 0; i < UILabelKillList.Count; i++)
    {
      if (null != UILabelKillList[i])
      {
        UILabelKillList[i].text = "0";
      }
    }
    for (int i = 0; i < UILabelTowerList.Count; i++)
    {
      if (null != UILabelTowerList[i])
      {
        UILabelTowerList[i].text = "0";
      }
    }
  }

  /// <summary>
  /// Toggles the lower container and player area after the delay. Because it goes through
  /// WaitForSeconds inside a coroutine, even a zero delay resumes on a later frame.
  /// </summary>
  private IEnumerator TryShowRootCompareTeams(float delay, bool show)
  {
    yield return new WaitForSeconds(delay);
    if (null != RootContainerDown)
    {
      RootContainerDown.SetActive(show);
    }
    if (null != RootPlayer)
    {
      RootPlayer.SetActive(show);
    }
  }

  /// <summary>
  /// Places each team's players into item slots by list position: MyTeam goes left and every other
  /// team goes right. Players beyond the number of slots get no item and therefore no float tips.
  /// </summary>
  private void ShowPlayerList()
  {
    if (MyMatch != null)
    {
      for (int j = 0; j < MyMatch.TeamList.Count; j++)
      {
        int team_id = MyMatch.TeamList[j];
        PlayerInstData dataList = PlayerInfo.Instance.GetPlayerListByTeam(team_id, true);
        if (dataList != null && dataList.DataList != null)
        {
          for (int i = 0; i < dataList.DataList.Count; i++)
          {
            PlayerInst pinst = dataList.DataList[i];
            UIPlayerItem item = null;
            if (MyTeam.ID == team_id)
            {
              if (PlayerItemListLeft.Count > i)
              {
                PlayerItemListLeft[i].gameObject.SetActive(true);
                PlayerItemListLeft[i].Create(this, pinst);
                item = PlayerItemListLeft[i];
              }
            }
            else
            {
              if (PlayerItemListRight.Count > i)
              {
                PlayerItemListRight[i].gameObject.SetActive(true);
                PlayerItemListRight[i].Create(this, pinst);
                item = PlayerItemListRight[i];
              }
            }
            if (!m_items.ContainsKey(pinst.ID) && (null != item))
            {
              m_items[pinst.ID] = item;
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Advances the clock and fires at most one time group of entries per frame. Numbers and momentum
  /// update for every group, but the tip text only changes when MatchInfoShowTime real seconds have
  /// passed since the last tip, so groups reached in quick succession keep the older tip.
  /// </summary>
  protected override void Update()
  {
    base.Update();
    float td = Time.deltaTime;

    if ((null != m_ui_little_game) || (null != m_confirm_dlg)
      || (m_bgofinish) || (m_bmsging))
    {
      return;
    }

    // Example: at 60 frames per second and rate 10, each frame adds about 0.167 match seconds.
    m_match_time += td * MatchTimeRate;
    m_matchinfo_showtime += td;

    int show_time = Mathf.CeilToInt(m_match_time);

    // The four colours are written only on the frame the state flips, since each branch first
    // checks that the sprite colour differs. The button turns white once the rounded clock exceeds
    // MatchTimeSkip.
    if (null != UIButtonSkip)
    {
      bool binshow = show_time > MatchTimeSkip;
      Color c = UIButtonSkip.GetComponent<UISprite>().color;
      if (binshow && (c != Color.white))
      {
        UIButtonSkip.GetComponent<UISprite>().color = Color.white;
        UIButtonSkip.hover = Color.white;
        UIButtonSkip.pressed = Color.white;
        UIButtonSkip.defaultColor = Color.white;
      }
      else if ((!binshow) && (c != Color.black))
      {
        UIButtonSkip.GetComponent<UISprite>().color = Color.black;
        UIButtonSkip.hover = Color.black;
        UIButtonSkip.pressed = Color.black;
        UIButtonSkip.defaultColor = Color.black;
      }
    }

    if (null != UILabelTime)
    {
      UILabelTime.text = CommonLocal.GetTimeStringTypeOfClockBySeconds(show_time, false);
    }
    // Until the list arrives, only the clock and skip button advance.
    if (MyMatchProgInstData == null || MyMatchProgInstData.DataList == null)
    {
      return;
    }

    // Fires once the rounded clock reaches the pending time; for example, a pending 25 with a
    // clock of 24.3 rounds to 25 and fires. ShowMatchProgNumber runs before GetNextProgInst
    // because it reads the current cursor.
    if (m_next_progInst_secs > 0 && show_time >= m_next_progInst_secs)
    {
      if (m_matchinfo_showtime >= MatchInfoShowTime)
      {
        MatchProgInst inst = MyMatchProgInstData.DataList[m_next_matchProgInst_index];
        m_matchinfo_showtime = 0;
        ShowMatchProg(inst, m_next_matchProgInst_index, m_next_progInst_secs);
      }
      ShowMatchProgNumber(MyMatchProgInstData, m_next_matchProgInst_index, m_next_progInst_secs);
      GetNextProgInst();
    }
  }

  /// <summary>
  /// Moves the cursor to the first entry, from the current index on, whose time is strictly later
  /// than the current pending time, so all entries sharing a time are passed together; this relies
  /// on DataList being ordered by time. Example: times 10, 10, 25 from a fresh cursor give 10 at
  /// index 0, then 25 at index 2. From a fresh cursor an entry at time 0 is never chosen.
  /// </summary>
  private MatchProgInst GetNextProgInst()
  {
    MatchProgInst inst = null;
    if (MyMatchProgInstData != null)
    {
      if (MyMatchProgInstData.DataList != null)
      {
        for (int i = m_next_matchProgInst_index; i < MyMatchProgInstData.DataList.Count; i++)
        {
          int secs = MyMatchProgInstData.DataList[i].TimeSecs;
          if (secs > m_next_progInst_secs)
          {
            m_next_progInst_secs = secs;
            m_next_matchProgInst_index = i;
            inst = MyMatchProgInstData.DataList[i];
            break;
          }
        }
        if (inst == null)  // 比赛结束
        {
          // Zero stops Update from firing, and Count marks the list as used up.
          m_next_progInst_secs = 0;
          m_next_matchProgInst_index = MyMatchProgInstData.DataList.Count;
          // While a dialog or little game is open, finishing is left to the code that closes it.
          // Home and MomentunWin are excluded because ShowMatchProgNumber already called
          // DoFinishGame for them.
          if ((null == m_ui_little_game) && (null == m_confirm_dlg))
          {
            MatchProgInst last_inst = MyMatchProgInstData.DataList[m_next_matchProgInst_index - 1];
            if ((last_inst.MyType != MatchProgTypeEnum.Home) && (last_inst.MyType != MatchProgTypeEnum.MomentunWin))
            {
              DoFinishGame();
            }
          }
        }
      }
      else
      {
        DoFinishGame();
      }
    }
    return inst;
  }

  /// <summary>
  /// Writes the tip for the entry at next_index. The loop breaks after its first pass either way,
  /// so only that entry's text and team colour are used, and a time mismatch leaves the label empty
  /// but still visible.
  /// </summary>
  private void ShowMatchProg(MatchProgInst inst, int next_index, int next_time)
  {
    if (MyMatchProgInstData != null)
    {
      if (MyMatchProgInstData.DataList != null)
      {
        string show_info = string.Empty;
        for (int i = next_index; i < MyMatchProgInstData.DataList.Count; i++)
        {
          if (MyMatchProgInstData.DataList[i].TimeSecs == next_time)
          {
            string info = GetMatchProInfo(MyMatchProgInstData.DataList[i]);
            if (null != UISpriteTip)
            {
              int team_id = MyMatchProgInstData.DataList[i].TeamInstID;
              if (team_id == MyTeam.ID)
              {
                UISpriteTip.color = m_color_blue;
              }
              else
              {
                UISpriteTip.color = m_color_red;
              }
            }
            if (!string.IsNullOrEmpty(info))
            {
              if (string.IsNullOrEmpty(show_info))
              {
                show_info = info;
              }
              else
              {
                show_info = show_info + "\n" + info;
              }
            }
            break;
          }
          else
            break;
        }
        if (null != UILabelTip)
        {
          UILabelTip.gameObject.SetActive(true);
          UILabelTip.text = show_info;
        }
      }
    }
    return;
  }

  /// <summary>
  /// Applies every consecutive entry from next_index whose time is next_time, stopping at the first
  /// other time. Label values are set rather than added, so the last entry applied decides what
  /// they show. After the group, a Home or MomentunWin entry ends the match; otherwise a Game entry
  /// opens the talk dialog. Returns true only when the group ended the match or the data is null.
  /// </summary>
  public bool ShowMatchProgNumber(MatchProgInstData mgdata, int next_index, int next_time)
  {
    bool bgofinish = false;
    if (mgdata != null)
    {
      bool bshowhome = false;
      bool bshowmomentum = false;
      if (mgdata.DataList != null)
      {
        bool bshowgame = false;
        for (int i = next_index; i < mgdata.DataList.Count; i++)
        {
          if (mgdata.DataList[i].TimeSecs == next_time)
          {
            MatchProgInst inst = mgdata.DataList[i];
            if (inst != null)
            {
              for (int j = 0; j < inst.PointEco.Count; j++)
              {
                int eco_num = inst.PointEco[j];
                if ((UILabelEcoList.Count > j) && (null != UILabelEcoList[j]))
                {
                  // Values above 1000 show in thousands with two decimals, so 2500 shows as 2.50K;
                  // exactly 1000 stays 1000.
                  if (eco_num > 1000)
                  {
                    float show_eco = eco_num / 1000f;
                    UILabelEcoList[j].text = show_eco.ToString("f2") + "K";
                  }
                  else
                  {
                    UILabelEcoList[j].text = eco_num.ToString();
                  }
                }
              }
              for (int j = 0; j < inst.PointKill.Count; j++)
              {
                int kill_num = inst.PointKill[j];
                if ((UILabelKillList.Count > j) && (null != UILabelKillList[j]))
                {
                  UILabelKillList[j].text = kill_num.ToString();
                }
              }
              for (int j = 0; j < inst.PointTower.Count; j++)
              {
                int tower_num = inst.PointTower[j];
                if ((UILabelTowerList.Count > j) && (null != UILabelTowerList[j]))
                {
                  UILabelTowerList[j].text = tower_num.ToString();
                }
              }

              TryShowProgTipEffect(inst);

              UpdateMomentums(inst.FinalMomentum);

              if ((!bshowgame) && (inst.MyType == MatchProgTypeEnum.Game))
              {
                bshowgame = true;
              }
              // Home and MomentunWin re-show the tip for their own entry, which can replace the
              // tip Update just wrote for the group's first entry.
              if ((!bshowhome) && (inst.MyType == MatchProgTypeEnum.Home))
              {
                bshowhome = true;
                ShowMatchProg(inst, i, next_time);
              }
              if ((!bshowmomentum) && (inst.MyType == MatchProgTypeEnum.MomentunWin))
              {
                bshowmomentum = true;
                ShowMatchProg(inst, i, next_time);
              }
            }
          }
          else
            break;
        }
        if (bshowhome)
        {
          DoFinishGame();
        }
        else if (bshowmomentum)
        {
          DoFinishGame();
        }
        else if (bshowgame)
        {
          if (null != m_ui_little_game)
          {
            Debug.Log("Little game already opened.");
          }
          ShowMatchGameTalk();
        }
      }
      bgofinish = bshowhome || bshowmomentum;
    }
    else
      bgofinish = true;
    return bgofinish;
  }

  /// <summary>
  /// Only Kill entries whose acting player has an on-screen item get a float tip. The side's kill
  /// label serves only to mark that the entry is a kill. The item's own kill count updates 0.3
  /// seconds later through WaitToChangeKillNum.
  /// </summary>
  private void TryShowProgTipEffect(MatchProgInst inst)
  {
    PlayerInst pinst = PlayerInfo.Instance.GetInst(inst.TeamInstID, inst.PlayerInstID);
    if ((null != pinst) && m_items.ContainsKey(pinst.ID))
    {
      UIPlayerItem item = m_items[pinst.ID];
      int side = (inst.TeamInstID == MyTeam.ID) ? 0 : 1;
      UILabel kill_label = null;
      switch (inst.MyType)
      {
        case MatchProgTypeEnum.Kill:
          kill_label = UILabelKillList[side];
          break;
        default:
          break;
      }

      if (null != kill_label)
      {
        UIMatchProgTip tip = CreateFloatFlyTip(item.gameObject);
        if (null != tip)
        {
          tip.Create(inst, item, true);
        }

        StartCoroutine(WaitToChangeKillNum(0.3f, item));
      }
    }
  }

  private IEnumerator WaitToChangeKillNum(float delay, UIPlayerItem item)
  {
    yield return new WaitForSeconds(delay);
    if (null != item)
    {
      item.UpdataKillNum();
    }
  }

  /// <summary>
  /// Instantiates the float-tip prefab under root and returns its UIMatchProgTip, or null when the
  /// prefab or root is missing.
  /// </summary>
  private UIMatchProgTip CreateFloatFlyTip(GameObject root)
  {
    UIMatchProgTip tip = null;
    if ((null != PrefabFloatTip) && (null != root))
    {
      GameObject go = CommonLocal.CreateObject(PrefabFloatTip, root.gameObject);
      tip = go.GetComponent<UIMatchProgTip>();
    }
    return tip;
  }

  /// <summary>
  /// Resets both momentum bars to an even 50% split before any entry arrives.
  /// </summary>
  private void ClearMoments()
  {
    for (int i = 0; i < UILabelPointList.Count; i++)
    {
      UILabelPointList[i].text = "50%";
    }
    for (int i = 0; i < UISliderPointList.Count; i++)
    {
      UISliderPointList[i].value = 0.5f;
    }
  }

  /// <summary>
  /// pvalue is the own team's share from 0 to 1, and the slider index follows that team's position
  /// in MyMatch.TeamList. The own label rounds up and the other rounds down so the two add up to
  /// 100: pvalue 0.634 gives 64% and 36%. With fewer than two sliders or labels, that part is left
  /// alone.
  /// </summary>
  private void UpdateMomentums(float pvalue)
  {
    int my_team = MyMatch.TeamList[0] == MyTeam.ID ? 0 : 1;
    int other_team = my_team == 0 ? 1 : 0;
    if (UISliderPointList.Count > 1)
    {
      UISliderPointList[my_team].value = pvalue;
      UISliderPointList[other_team].value = 1.0f - pvalue;
    }
    if (UILabelPointList.Count > 1)
    {
      UILabelPointList[my_team].text = Math.Ceiling(pvalue * 100f).ToString() + "%";
      UILabelPointList[other_team].text = Math.Floor((1.0f - pvalue) * 100f).ToString() + "%";
    }
  }

  /// <summary>
  /// Fills the event template from MatchEventDB: {0} is the acting team, {1} the acting player, {2}
  /// the first other team in the match and {3} the target player. Names are wrapped in colour tags,
  /// with a localised position in full-width brackets when Position is above 0. If any team or
  /// player lookup fails, the raw template is returned with its placeholders, which TryToEndGame
  /// later detects.
  /// </summary>
  public string GetMatchProInfo(MatchProgInst inst)
  {
    string show_info = string.Empty;
    if (inst != null)
    {
      MatchEventData eventData = LocalDataManager.Instance.DataBank.MatchEventDB.GetDataByKey(inst.ProtoID);
      if (null != eventData)
      {
        show_info = eventData.Info;
        TeamInst team1 = null, team2 = null;
        PlayerInst player1 = null, player2 = null;

        if (inst.TeamInstID == MyTeam.ID)
        {
          team1 = MyTeam;
        }
        else
        {
          team1 = TeamInfo.Instance.GetInst(inst.TeamInstID);
        }

        for (int i = 0; i < MyMatch.TeamList.Count; i++)
        {
          int team_id = MyMatch.TeamList[i];
          if (inst.TeamInstID != team_id)
          {
            team2 = TeamInfo.Instance.GetInst(team_id);
            break;
          }
        }

        if (team1 != null)
        {
          player1 = PlayerInfo.Instance.GetInst(team1.ID, inst.PlayerInstID);
        }
        if (team2 != null)
        {
          player2 = PlayerInfo.Instance.GetInst(team2.ID, inst.TarPlayerInstID);
        }

        if (team1 != null && team2 != null && player1 != null && player2 != null)
        {
          string pos1 = player1.Position > 0 ? Localization.Get("Position" + player1.Position.ToString()) : string.Empty;
          string pos2 = player2.Position > 0 ? Localization.Get("Position" + player2.Position.ToString()) : string.Empty;
          if (!string.IsNullOrEmpty(pos1))
          {
            pos1 = "（" + pos1 + "）";
          }
          if (!string.IsNullOrEmpty(pos2))
          {
            pos2 = "（" + pos2 + "）";
          }

          string info1 = "[00ff00]" + player1.Name + "[-]";
          string info2 = "[00ff00]" + player2.Name + "[-]";
          show_info = show_info.Replace("{0}", team1.Name);
          show_info = show_info.Replace("{1}", info1 + pos1);
          show_info = show_info.Replace("{2}", team2.Name);
          show_info = show_info.Replace("{3}", info2 + pos2);
        }
      }
    }
    return show_info;
  }

  /// <summary>
  /// Orders entries by time, then by ID for equal times; it has the Comparison&lt;MatchProgInst&gt;
  /// shape that List.Sort accepts.
  /// </summary>
  private int CompareMatchProgInst(MatchProgInst insta, MatchProgInst instb)
  {
    int i = insta.TimeSecs.CompareTo(instb.TimeSecs);
    if (i == 0)
    {
      i = insta.ID.CompareTo(instb.ID);
    }
    return i;
  }

  /// <summary>
  /// Swaps in a progress list, restarts the cursor at its start and moves it to the first timed
  /// entry. The clock is not reset, so entries already behind it fire on the following unpaused
  /// frames, one time group per frame.
  /// </summary>
  private void UpdateMatchProgInfo(MatchProgInstData mgdata)
  {
    MyMatchProgInstData = mgdata;
    m_next_progInst_secs = 0;
    m_next_matchProgInst_index = 0;

    GetNextProgInst();
  }

  private void OnGetMatchProgList(MatchProgInstData mgdata)
  {
    // 更新比赛进程显示
    UpdateMatchProgInfo(mgdata);
  }

  /// <summary>
  /// Reports the chosen talk to the server, and the reply arrives in OnDoReturn with a new progress
  /// list. OnNotEnoughProductDlg also calls it with a null window and talk 0.
  /// </summary>
  private void OnUILittleGameTalkReturn(UILittleGameTalk ui, int talk_id)
  {
    if (null != ui)
      ui.OnUILittleGameTalkReturn = null;
    if (MyMatch != null)
    {
      MatchInfoParser.SubmitEndMatchTalk(MyMatch.LeagueInstID, MyMatch.ID, MyTeam.ID, talk_id, OnDoReturn);
    }
  }

  /// <summary>
  /// Continues after logging even when the data is empty. It clears m_bmsging, loads the list,
  /// closes the little game, and restores the skip button and team panels.
  /// </summary>
  private void OnDoReturn(MatchProgInstData mgdata)
  {
    if (mgdata == null || mgdata.DataList == null || mgdata.DataList.Count <= 0)
    {
      Debug.Log("SubmitEndMatchGame call back,  MatchProgInstData or DataList error.");
    }

    m_bmsging = false;


    UpdateMatchProgInfo(mgdata);

    if (null != m_ui_little_game)
    {
      m_ui_little_game.CloseUI(true);
      m_ui_little_game = null;
    }

    SetButtonStatus(UIButtonSkip, true);
    StartCoroutine(TryShowRootCompareTeams(0, true));
  }

  /// <summary>
  /// Opens the talk choice dialog, which pauses Update through m_confirm_dlg, and switches the skip
  /// button off via SetButtonStatus until OnDoReturn turns it back on.
  /// </summary>
  public void ShowMatchGameTalk()
  {
    if (null != m_confirm_skip_dlg)
    {
      m_confirm_skip_dlg.CloseUI(true);
    }

    m_confirm_dlg = UIManger.Instance.ShowConfirmOneMatchGameDlg(string.Empty, Localization.Get("PlayLittleGameTip"), MyLeagueData);
    m_confirm_dlg.OnUIConfirmMatchGameDlgClose = OnUIConfirmOneMatchGameDlgClose;

    SetButtonStatus(UIButtonSkip, false);
  }

  /// <summary>
  /// Declining keeps talk type 0, while confirming uses the type picked in the dialog; the money
  /// check follows either way.
  /// </summary>
  private void OnUIConfirmOneMatchGameDlgClose(UIConfirmMatchGameDlg ui, bool confirm, int type)
  {
    ui.OnUIConfirmMatchGameDlgClose = null;
    m_confirm_dlg = null;
    m_talk_type = 0;
    if (confirm)
    {
      m_talk_type = type;
    }
    CheckToShowLittleGame(ProductTypeEnum.Money);
  }

  /// <summary>
  /// The cost for each talk type comes from the league data: type 0 uses TalkGame1, type 1 uses
  /// TalkGame2 and any other type uses TalkGame3. The check always compares tribe money; ptype is
  /// passed only to the shortage dialog. Example: type 1 with TalkGame2 of 300 and money of 250
  /// opens the shortage dialog.
  /// </summary>
  private void CheckToShowLittleGame(ProductTypeEnum ptype)
  {
    int need_num = 0;
    if (m_talk_type == 0)
    {
      need_num = MyLeagueData.TalkGame1;
    }
    else if (m_talk_type == 1)
    {
      need_num = MyLeagueData.TalkGame2;
    }
    else
    {
      need_num = MyLeagueData.TalkGame3;
    }
    
    if (MyTribe.Money >= need_num)
    {
      ShowLittleGame();
    }
    else
    {
      m_confirm_dlg = UIManger.Instance.ShowNotEnoughtProduct(ptype, false);
      m_confirm_dlg.OnUIConfirmDlgClose += OnNotEnoughProductDlg;
    }
  }

  /// <summary>
  /// After a shortage, type 0 ends the talk with ID 0 at once. A higher type falls back to type 0
  /// and is checked again.
  /// </summary>
  private void OnNotEnoughProductDlg(UIConfirmDlg ui, bool confirm)
  {
    ui.OnUIConfirmDlgClose -= OnNotEnoughProductDlg;
    if (m_talk_type == 0)
    {
      OnUILittleGameTalkReturn(null, 0);
    }
    else
    {
      m_talk_type = 0;
      CheckToShowLittleGame(ProductTypeEnum.Money);
    }
  }

  /// <summary>
  /// Reruns the money check with the current m_talk_type whenever a UIBuyGoods window closes;
  /// opening one does nothing.
  /// </summary>
  private void OnOtherUIBaseOpenClose(UIBase ui, bool isopen)
  {
    if (ui is UIBuyGoods)
    {
      if (!isopen)
      {
        CheckToShowLittleGame(ProductTypeEnum.Money);
      }
    }
  }

  /// <summary>
  /// Clears the dialog and turns the skip button back on. A pending time of 0 means the list was
  /// used up while the dialog was open, so the finish skipped by GetNextProgInst happens here.
  /// </summary>
  private void OnUIConfirmDlgCancelClose(UIConfirmDlg ui, bool confirm)
  {
    ui.OnUIConfirmDlgClose = null;
    m_confirm_dlg = null;
    SetButtonStatus(UIButtonSkip, true);
    if (m_next_progInst_secs <= 0)
    {
      DoFinishGame();
    }
  }

  /// <summary>
  /// The little game window is taken as UILittleGameTalk and set up with the talk type, and the
  /// team panels are hidden while it is open.
  /// </summary>
  private void ShowLittleGame()
  {
    m_ui_little_game = UIManger.Instance.ShowLittleGame();
    if (null != m_ui_little_game)
    {
      UILittleGameTalk ui_talk = m_ui_little_game as UILittleGameTalk;
      ui_talk.Create(m_talk_type);
      ui_talk.OnUILittleGameTalkReturn = OnUILittleGameTalkReturn;
    }

    StartCoroutine(TryShowRootCompareTeams(0, false));
  }

  /// <summary>
  /// Stops playback for good through m_bgofinish and builds the end dialog, whose title is the
  /// winner's name and whose text is the last tip.
  /// </summary>
  private void TryToEndGame()
  {
    m_bgofinish = true;
    string desc = string.Empty;
    if (MyMatch.Winner == MyTeam.ID)
    {
      desc = MyTeam.Name;
    }
    else
    {
      for (int i = 0; i < MyMatch.TeamList.Count; i++)
      {
        int team_id = MyMatch.TeamList[i];
        TeamInst team = TeamInfo.Instance.GetInst(team_id);
        if ((team != null) && (MyTribe.TeamInstID != team.ID))
        {
          desc = team.Name;
          break;
        }
      }
    }
    // An unreplaced {1} or {3} means GetMatchProInfo could not resolve the players. In that case,
    // if the winner was behind on the momentum bars, the tip becomes the ReverseGame text with the
    // winner's name. Example: own bar 0.4, other bar 0.6 and a win for the own team gives the own
    // team's name; a winner who was ahead or level keeps the raw text.
    string show_info = UILabelTip.text;
    if (show_info.Contains("{1}") || show_info.Contains("{3}"))
    {
      if (UISliderPointList.Count > 1)
      {
        int my_team = MyMatch.TeamList[0] == MyTeam.ID ? 0 : 1;
        int other_team = my_team == 0 ? 1 : 0;
        float my_point = UISliderPointList[my_team].value;
        float other_point = UISliderPointList[other_team].value;
        string tip_str = string.Empty;
        if (my_point < other_point && MyMatch.Winner == MyMatch.TeamList[my_team])
        {
          tip_str = MyTeam.Name;
        }
        if (my_point > other_point && MyMatch.Winner == MyMatch.TeamList[other_team])
        {
          TeamInst team = TeamInfo.Instance.GetInst(MyMatch.TeamList[other_team]);
          tip_str = team.Name;
        }
        if (!string.IsNullOrEmpty(tip_str))
        {
          show_info = string.Format(Localization.Get("ReverseGame"), tip_str);
        }
      }
    }

    CommonLocal.DebugLog(LogLevel.Log, "TryToFinishGame, win = " + (MyMatch.Winner == MyTeam.ID).ToString());

    if (null != m_confirm_skip_dlg)
    {
      m_confirm_skip_dlg.CloseUI(true);
    }

    // Closing this dialog runs DoEndMatch, which opens the result screen.
    m_confirm_dlg = UIManger.Instance.ShowConfirmOneDlg(desc, show_info, MyMatch.Winner == MyTeam.ID);
    m_confirm_dlg.OnUIConfirmDlgClose = DoEndMatch;

    if (null != Root)
    {
      Root.SetActive(false);
    }
    SetButtonStatus(UIButtonSkip, false);
  }

  private void OnUIConfirmSkipDlgClose(UIConfirmDlg ui, bool confirm)
  {
    ui.OnUIConfirmDlgClose = null;
  }

  #region skip

  /// <summary>
  /// Before MatchTimeSkip match seconds, only a notice appears, giving the limit in minutes (300
  /// shows as 5). After a little game, or once Winner is above 0, it jumps to the next Home entry,
  /// then the next MomentunWin, else ends the match. Otherwise, with no little game open, it first
  /// tries the next Game entry so the talk still happens. With a little game open and neither
  /// condition met, the click does nothing.
  /// </summary>
  public void OnClickSkip()
  {
    if (m_match_time < MatchTimeSkip)
    {
      m_confirm_skip_dlg = UIManger.Instance.ShowConfirmOneDlg(string.Empty, String.Format(Localization.Get("SkipMatchTip"), MatchTimeSkip / 60f));
      m_confirm_skip_dlg.OnUIConfirmDlgClose = OnUIConfirmSkipDlgClose;
    }
    else if (CurLittleGamePlayCount > 0 || MyMatch.Winner > 0)
    {
      MatchProgInst found = DoSkipGame(MatchProgTypeEnum.Home);
      if (found == null)
      {
        found = DoSkipGame(MatchProgTypeEnum.MomentunWin);
      }
      if (found == null)
      {
        DoFinishGame();
      }
    }
    else if (null == m_ui_little_game)
    {
      MatchProgInst found = DoSkipGame(MatchProgTypeEnum.Game);
      if (found == null)
      {
        found = DoSkipGame(MatchProgTypeEnum.Home);
      }
      if (found == null)
      {
        found = DoSkipGame(MatchProgTypeEnum.MomentunWin);
      }
      if (found == null)
      {
        //* Finish
        DoFinishGame();
      }
    }
  }

  /// <summary>
  /// Finds the first later entry of the given type, moves the cursor and the raw clock to its time,
  /// and applies its time group at once. Entries in between are not applied, but since labels are
  /// set rather than added they show the values of the entry jumped to. Returns null and changes
  /// nothing when no such entry exists.
  /// </summary>
  private MatchProgInst DoSkipGame(MatchProgTypeEnum matchProgType)
  {
    MatchProgInst findInst = null;
    if (MyMatchProgInstData != null && MyMatchProgInstData.DataList != null)
    {
      for (int i = m_next_matchProgInst_index; i < MyMatchProgInstData.DataList.Count; i++)
      {
        int secs = MyMatchProgInstData.DataList[i].TimeSecs;
        if (secs > m_next_progInst_secs && MyMatchProgInstData.DataList[i].MyType == matchProgType)
        {
          m_next_progInst_secs = secs;
          m_next_matchProgInst_index = i;
          findInst = MyMatchProgInstData.DataList[i];
          break;
        }
      }
    }

    if (findInst != null)
    {
      m_match_time = m_next_progInst_secs;
      //Change MonitorTime
      if (null != UILabelTime)
      {
        UILabelTime.text = CommonLocal.GetTimeStringTypeOfClockBySeconds(m_next_progInst_secs, false);
      }
      ShowMatchProgNumber(MyMatchProgInstData, m_next_matchProgInst_index, m_next_progInst_secs);
    }

    return findInst;
  }

  #endregion

  /// <summary>
  /// Ends the match through the server without playing the remaining entries.
  /// </summary>
  public void OnClickFinishMatch()
  {
    DoFinishGame();
  }

  /// <summary>
  /// Asks the server to end the match; OnEndMatch receives the final match with its winner.
  /// </summary>
  private void DoFinishGame()
  {
    MatchInfoParser.SubmitEndMatch(MyTribe.LeagueInstID, MyMatch.ID, OnEndMatch);
  }

  /// <summary>
  /// A null reply only logs and leaves the screen as it was. Otherwise the reply replaces MyMatch
  /// before TryToEndGame reads Winner. The level key joins grade and round with a dot, so grade 3
  /// and round 5 give 3.5.
  /// </summary>
  private void OnEndMatch(MatchInst inst)
  {
    if (inst != null)
    {
      MyMatch = inst;
      TryToEndGame();

      // only for DataCenter.
      LeagueInst league = LeagueInfo.Instance.GetInst(MyTribe.ID, MyTribe.LeagueInstID);
      if (null != league)
      {
        DCLevels.complete(league.Grade + "." + MyMatch.Round.ToString()); 
      }
    }
    else
    {
      CommonLocal.DebugLog(LogLevel.Log, "OnEndMatch Error!!!");
    }
  }

  /// <summary>
  /// Closing the end dialog, whether confirmed or not, clears it and opens the match result screen.
  /// </summary>
  private void DoEndMatch(UIConfirmDlg ui, bool confirm)
  {
    ui.OnUIConfirmDlgClose = null;
    m_confirm_dlg = null;
    CommonLocal.DebugLog(LogLevel.Log, "OnEndMatch, win = " + (MyMatch.Winner == MyTeam.ID).ToString());
    UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIMatchResult);
  }
}
