/*
 * Runs a cheering mini-game screen where a cursor sweeps back and forth across a row of colored
 * bars built from match talk data of the chosen type. Stopping it picks the bar under the cursor,
 * shows that bar's info text and a signed percentage, and reports the bar's ID through
 * OnUILittleGameTalkReturn when the info scale tween finishes. CreateItemBars runs in Start and
 * reads m_talk_type_id, so Create must be called before then for the type to apply. A second phase
 * uses a draggable bar handle whose position, split into thirds, picks one of three spine
 * animations. Releasing the handle tweens it back to zero and registers the drag handlers again
 * when that tween ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PriroNex.Model;
using PriroNex.Common;
using static PriroNex.Common.LocalData;

public class UILittleGameTalk : UIBase
{
    /// <summary>
    /// Invoked with this screen and the selected item's ID once the info scale tween finishes.
    /// </summary>
    public delegate void DgtOnUILittleGameTalkReturn(UILittleGameTalk ui, int talk_id);
    public DgtOnUILittleGameTalkReturn OnUILittleGameTalkReturn;
    public UILabel UILabelTitle;
    public UILabel UILabelPlus;
    public UITweener UITweenerPlus;

    //动画标识
    public string AnimatinonName1 = "lf_animation";
    public string AnimatinonName2 = "lf_animation2";
    public string AnimatinonName3 = "lf_animation3";

    public UISprite UISpriteCursor;
    public GameObject PrefabItem;

    public UISprite RootItemSprite;
    public TweenScale TweenScaleInfo;

    public UIButton UIButtonStartStop;
    public UIButton UIButtonReturn;

    public GameObject RootSpine;
    public GameObject PrefabSpineLafeng;
    public UIProgressBar UIProgressBarParent;
    public GameObject ObjDragBar;
    public UILabel UILabelSpineAniTip;


    private List<UILittleGameTalkItem> m_item_list = new List<UILittleGameTalkItem>();
    /// <summary>
    /// Starts true so the cursor moves from the first frame unless Start pauses it.
    /// </summary>
    private bool m_b_is_talking = true;
    /// <summary>
    /// Only x changes after Awake; Update adds the speed to it each frame.
    /// </summary>
    private Vector3 m_cursor_pos = Vector3.one;

    private AvatarSpineController MySpineCtl;
    private MatchInst MyMatch;
    /// <summary>
    /// Units added to the cursor x per frame; the sign flips at each edge of the bar row.
    /// </summary>
    private float m_cursor_speed;    //光标移动速度
    /// <summary>
    /// Width of the progress bar sprite, set in ShowSpine; it clamps the handle and divides its
    /// position.
    /// </summary>
    private int m_bar_max_pos;       //进度条最大拖动位置
    /// <summary>
    /// Extra distance beyond the two-thirds mark needed for the final animation. With a width of
    /// 300, Random.Range(0, 100) gives 0 to 99, so the threshold falls between 200 and 299.
    /// </summary>
    private int m_drag_end_delta;    //进度条力度
    private int m_talk_type_id;
    private UILittleGameTalkItem m_cur_selectitem = null;

    protected override void Awake()
    {
        base.Awake();

        CommonLocal.Instance.PlayBgMusic(1);

        MyMatch = AccountInfo.CurMatch;

        if (UITweenerPlus != null)
        {
            UITweenerPlus.gameObject.SetActive(false);
        }

        if (null != UISpriteCursor)
        {
            m_cursor_pos = UISpriteCursor.transform.localPosition;
        }

        if (null != TweenScaleInfo)
        {
            TweenScaleInfo.gameObject.SetActive(false);
        }

        if (null != RootSpine)
        {
            RootSpine.SetActive(false);
        }

        // Moves the cursor to x = 0 so the sweep starts at the left edge, keeping y and z.
        if (null != UISpriteCursor)
        {
            Vector3 pos = UISpriteCursor.transform.localPosition;
            m_cursor_pos = new Vector3(0, pos.y, pos.z);
            UISpriteCursor.transform.localPosition = m_cursor_pos;
        }

        // If the common data is missing the speed stays 0 and the cursor never moves.
        if (CommonManager.Instance != null && CommonManager.Instance.MyCommonData != null)
        {
            m_cursor_speed = CommonManager.Instance.MyCommonData.GameCursurSpeed;
        }    

        ResetBtnLabel();
    }

    protected override void Start()
    {
        base.Start();

        // With a team total of zero or less, the cursor and both buttons stay paused until dialog
        // 124 is closed; with no dialog data the resume runs immediately.
        if (MyTeam != null && MyTeam.Total <= 0)
        {
            m_b_is_talking = false;
            SetButtonStatus(UIButtonStartStop, false);
            SetButtonStatus(UIButtonReturn, false);

            var datas = LocalDataManager.Instance.DataBank.GetDialogDataList(124);
            if (datas != null && datas.Count > 0)
            {
                var data = datas[0];
                UIConfirmDlg dlg = UIManger.Instance.ShowConfirmOneDlg(string.Empty, data.Words);
                dlg.OnUIConfirmDlgClose = OnUIConfirmOneDlgClose;
            }
            else
            {
                OnUIConfirmOneDlgClose(null, false);
            }
        }

        CreateItemBars();
    }

    public void Create(int id)
    {

        m_talk_type_id = id;

        if (null != UILabelTitle)
        {
            // Only ids 0, 1 and 2 set a title; any other id leaves the label unchanged.
            if (id == 0)
            {
                UILabelTitle.text = Localization.Get("Normal") + Localization.Get("Encourage");
            }
            else if (id == 1)
            {
                UILabelTitle.text = Localization.Get("Effort") + Localization.Get("Encourage");
            }
            else if (id == 2)
            {
                UILabelTitle.text = Localization.Get("Crazy") + Localization.Get("Encourage");
            }
        }
    }

    void OnUIConfirmOneDlgClose(UIConfirmDlg ui, bool confirm)
    {
        if (null != ui)
        {
            // Detaches the handler so the dialog does not call back here again.
            ui.OnUIConfirmDlgClose = null;
        }
        m_b_is_talking = true;
        SetButtonStatus(UIButtonStartStop, true);
        SetButtonStatus(UIButtonReturn, true);

    }

    protected override void Update()
    {
        base.Update();

        // Bounces between 0 and the row width. With width 400 and speed 5, x goes 395 to 400, is
        // clamped to 400 and the speed becomes -5, so the next frames move left until x reaches 0.
        if (m_b_is_talking && null != UISpriteCursor && RootItemSprite)
        {
            m_cursor_pos.x += m_cursor_speed;
            UISpriteCursor.transform.localPosition = m_cursor_pos;

            if (UISpriteCursor.transform.localPosition.x >= RootItemSprite.width)
            {
                m_cursor_pos.x = RootItemSprite.width;
                UISpriteCursor.transform.localPosition = m_cursor_pos;
                m_cursor_speed = -m_cursor_speed;
            }

            if (UISpriteCursor.transform.localPosition.x <= 0)
            {
                m_cursor_pos.x = 0;
                UISpriteCursor.transform.localPosition = m_cursor_pos;
                m_cursor_speed = -m_cursor_speed;
            }
        }

        // Runs every frame, but UpdataSpine does nothing until ShowSpine has set MySpineCtl.
        UpdataDragProgress();
        if (null != ObjDragBar)
        {
            UpdataSpine(ObjDragBar.transform.localPosition);
        }
    }


    void CreateItemBars()
    {
        if (null != PrefabItem && null != RootItemSprite)
        {
            List<MatchTalkData> datas = LocalDataManager.Instance.DataBank.MatchTalkDB.GetDataListByKey("Type", m_talk_type_id);

            if (null != datas)
            {
                int height = RootItemSprite.height;
                int root_width = RootItemSprite.width;

                Vector3 pos = Vector3.zero;

                // Sorting by ID fixes the left-to-right order of the bars.
                Comparison<MatchTalkData> by_id = new Comparison<MatchTalkData>((t1, t2) =>
                {
                    return t1.ID.CompareTo(t2.ID);
                });
                datas.Sort(by_id);

                for (int i = 0; i < datas.Count; i++)
                {
                    MatchTalkData data = datas[i];
                    if (null != data)
                    {
                        GameObject obj = CommonLocal.CreateObject(PrefabItem, RootItemSprite.gameObject);
                        UILittleGameTalkItem ui = obj.GetComponent<UILittleGameTalkItem>();
                        ui.transform.localPosition = pos;
                        m_item_list.Add(ui);

                        // Width is a percentage of the row. For example, 33 of 400 gives 13200 /
                        // 100 = 132, and the truncation can leave the summed widths short of the
                        // row.
                        int width = data.Width * root_width / 100;		//根据配置的百分比得出单个宽度
                        ui.Create(data, width, height);

                        // Each bar starts where the previous one ended; y stays 0.
                        pos.x += width;
                    }
                }
            }
            //去掉父窗口背景
            RootItemSprite.enabled = false;
        }
    }

    void ResetBtnLabel()
    {
        if (null != UIButtonStartStop)
        {
            UILabel label = UIButtonStartStop.transform.GetComponentInChildren<UILabel>();
            if (null != label)
            {
                // Shows Stop in red-brown while the cursor runs, otherwise StartMatch in green.
                label.text = m_b_is_talking ? Localization.Get("Stop") : Localization.Get("StartMatch");
                label.color = m_b_is_talking ? new Color(0.68235295f, 0.18431373f, 0) : new Color(0, 0.5019608f, 0);
            }
        }
    }

    UILittleGameTalkItem GetCurItem(Vector3 cur_pos)
    {
        UILittleGameTalkItem ui = null;

        for (int i = 0; i < m_item_list.Count; i++)
        {
            UILittleGameTalkItem t = m_item_list[i];
            Vector3 v = t.transform.localPosition;
            int width = t.MyWidth;

            // Both ends are inclusive, so a cursor on a shared edge matches the earlier bar. The
            // result is null if no bar covers x, such as past the truncated total width.
            if (cur_pos.x >= v.x && cur_pos.x <= v.x + width)
            {
                ui = t;
                Debug.Log("cursor point to " + ui.ID);
                break;
            }
        }
        return ui;
    }

    public void OnClickFinishTalk()
    {
        // Freezes the cursor and disables the button. The info tween, and with it the return
        // callback, starts only when a bar with data lies under the cursor.
        SetButtonStatus(UIButtonStartStop, false);
        m_b_is_talking = false;

        if (null != UISpriteCursor)
        {
            m_cur_selectitem = GetCurItem(UISpriteCursor.transform.localPosition);
            if (null != m_cur_selectitem && null != TweenScaleInfo && m_cur_selectitem.MyData != null)
            {
                TweenScaleInfo.gameObject.SetActive(true);
                EventDelegate.Add(TweenScaleInfo.onFinished, OnTweenScaleInfoFinish);

                UILabel label = TweenScaleInfo.GetComponent<UILabel>();
                if (null != label)
                {
                    label.text = m_cur_selectitem.MyData.Info;
                }

                ShowResult(m_cur_selectitem);
                DCEvent.onEvent("助威游戏结果", m_cur_selectitem.MyData.ID.ToString());
            }
        }
    }

    void ShowResult(UILittleGameTalkItem item)
    {
        // A zero rate shows nothing. The sign is inverted: 0.155 floors to 15 and shows -15%,
        // while -0.255 floors to -26 and shows +26%.
        if (!Mathf.Approximately(item.MyData.Rate, 0))
        {
            if (UILabelPlus != null)
            {
                int value = Mathf.FloorToInt(item.MyData.Rate * 100);
                string result_str = Mathf.Abs(value).ToString() + "%";
                if (item.MyData.Rate > 0)
                {
                    result_str = "-" + result_str;
                }
                else if (item.MyData.Rate < 0)
                {
                    result_str = "+" + result_str;
                }

                UILabelPlus.text = result_str;
                // Places the result at the selected bar's left edge.
                UILabelPlus.transform.localPosition = item.transform.localPosition;
            }

            if (UITweenerPlus != null)
            {
                UITweenerPlus.gameObject.SetActive(true);
                UITweenerPlus.ResetToBeginning();
                UITweenerPlus.PlayForward();
                EventDelegate.Add(UITweenerPlus.onFinished, OnTweenResultFinish);
            }
        }
    }

    void OnTweenResultFinish()
    {
        // UITweener.current is the tweener whose onFinished is firing, so the finished result
        // label is hidden.
        UITweener tween = UITweener.current;
        tween.gameObject.SetActive(false);
    }

    void OnTweenScaleInfoFinish()
    {
        if (OnUILittleGameTalkReturn != null && null != m_cur_selectitem)
        {
            OnUILittleGameTalkReturn(this, m_cur_selectitem.ID);
        }
    }

    /// <summary>
    /// After the delay, re-enables the start button and sets its label from m_b_is_talking.
    /// </summary>
    IEnumerator ShowBtnToStart(float delay)
    {
        yield return new WaitForSeconds(delay);
        SetButtonStatus(UIButtonStartStop, true);
        ResetBtnLabel();
    }

    /// <summary>
    /// Hides the info label after the delay, then begins the drag phase.
    /// </summary>
    IEnumerator WaitToShowSpine(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (null != TweenScaleInfo)
        {
            TweenScaleInfo.gameObject.SetActive(false);
        }
        ShowSpine();
    }

    void ShowSpine()
    {
        if (null != RootSpine)
        {
            RootSpine.SetActive(true);
        }

        if (null != UIProgressBarParent && null != UIProgressBarParent.GetComponent<UISprite>())
        {
            // Without a sprite, m_bar_max_pos keeps its previous value, which is 0 at first.
            m_bar_max_pos = UIProgressBarParent.GetComponent<UISprite>().width;
        }
        // The seed is the millisecond part of the current time, 0 to 999.
        UnityEngine.Random.InitState(System.DateTime.Now.Millisecond); //指定时间种子，让每次产生的随机数都是随机的
        m_drag_end_delta = UnityEngine.Random.Range(0, m_bar_max_pos / 3);
        if (null != UILabelSpineAniTip)
        {
            UILabelSpineAniTip.text = Localization.Get("MatchTalkSpineTip1");
        }
        //进度条
        OnDragBarTweenPosFinish();

        //给spine 的父节点加载spine 预制体
        if (null != PrefabSpineLafeng && null != RootSpine)
        {
            // The drag handlers were registered just above; the loaded spine starts looping the
            // first animation.
            GameObject obj = CommonLocal.CreateObject(PrefabSpineLafeng, RootSpine);

            if (null != obj)
            {
                MySpineCtl = obj.GetComponent<AvatarSpineController>();
                if (null != MySpineCtl)
                {
                    float play_time = 0;
                    MySpineCtl.PlayAnimation(0, AnimatinonName1, true, true, ref play_time);
                }
            }
        }
    }

    void Drag(GameObject obj, Vector2 delta)
    {
        // The handle moves twice the drag delta on x. Clamping to 0 or m_bar_max_pos also sets y
        // and z to 0, and UpdataSpine receives the position read before clamping.
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x + delta.x * 2, obj.transform.localPosition.y, obj.transform.localPosition.z);
        Vector3 pos = obj.transform.localPosition;
        if (pos.x < 0)
        {
            obj.transform.localPosition = Vector3.zero;
        }
        if (pos.x > m_bar_max_pos)
        {
            obj.transform.localPosition = new Vector3(m_bar_max_pos, 0, 0);
        }
        UpdataSpine(pos);
    }

    void UpdataSpine(Vector3 cur_pos)
    {
        // With max 300: x in [0, 100) plays animation 1, x in [100, 200) plays animation 2, and x
        // at or past 200 plus the random delta plays animation 3. Between 200 and that threshold
        // nothing changes. The PrevAnimName checks keep a running animation from restarting each
        // frame.
        if (cur_pos.x >= 0 && cur_pos.x < (m_bar_max_pos / 3f) && null != MySpineCtl && MySpineCtl.PrevAnimName != AnimatinonName1)
        {
            float play_time = 0;
            MySpineCtl.PlayAnimation(0, AnimatinonName1, true, true, ref play_time);
        }

        if (cur_pos.x >= (m_bar_max_pos / 3f) && cur_pos.x < ((2 * m_bar_max_pos) / 3f) && null != MySpineCtl && MySpineCtl.PrevAnimName != AnimatinonName2)
        {
            float play_time = 0;
            MySpineCtl.PlayAnimation(0, AnimatinonName2, true, true, ref play_time);
        }

        // Reaching the final threshold hides the progress bar, swaps the tip text and starts the
        // two-second wait before the start button returns.
        if (cur_pos.x >= (((2 * m_bar_max_pos) / 3f) + m_drag_end_delta) && null != MySpineCtl && MySpineCtl.PrevAnimName != AnimatinonName3)
        {          
            float play_time = 0;
            MySpineCtl.PlayAnimation(0, AnimatinonName3, true, true, ref play_time);

            if (null != UIProgressBarParent)
            {
                UIProgressBarParent.gameObject.SetActive(false);
            }
            if (null != UILabelSpineAniTip)
            {
                UILabelSpineAniTip.text = Localization.Get("MatchTalkSpineTip2");
            }          
            //延时2S 才进行回调
            StartCoroutine(ShowBtnToStart(2.0f));
        }
    }

    void UpdataDragProgress()
    {
        if (null != UIProgressBarParent && UIProgressBarParent.gameObject.activeSelf && null != ObjDragBar)
        {
            Vector3 pos = ObjDragBar.transform.localPosition;
            // Handle x as a fraction of the bar width, for example 150 / 300 = 0.5.
            UIProgressBarParent.value = pos.x / m_bar_max_pos;
        }
    }

    void DragEnd(GameObject obj)
    {
        if (null != obj)
        {
            // Removes the drag handlers so the handle cannot be dragged while it slides back;
            // OnDragBarTweenPosFinish adds them again.
            UIEventListener listener = UIEventListener.Get(ObjDragBar);
            listener.onDrag = null;
            listener.onDragEnd = null;

            Vector3 curpos = obj.transform.localPosition;

            TweenPosition tween = obj.GetComponent<TweenPosition>();
            if (null != tween)
            {
                tween.enabled = true;
                tween.ResetToBeginning();

                // ResetToBeginning can move the object to the tween's old start, so the current
                // position is restored and becomes the new from.
                obj.transform.localPosition = curpos;
                tween.from = curpos;
                tween.to = Vector3.zero;

                tween.PlayForward();
                EventDelegate.Add(tween.onFinished, OnDragBarTweenPosFinish);
            }
        }
    }

    void OnDragBarTweenPosFinish()
    {
        if (null != ObjDragBar)
        {
            UIEventListener listener = UIEventListener.Get(ObjDragBar);
            listener.onDrag += Drag;
            listener.onDragEnd += DragEnd;
        }
    }
}
