/*
 * Runs a slot-machine mini-game built from NGUI scroll views, one per reel. Create fills each reel
 * with a shuffled, weight-expanded list of slot items and builds the table of winning groups;
 * Start, or the close of its notice dialog, then calls Reset to ready the per-reel state. A start
 * request checks money and sets every reel spinning; Update moves spinning reels downward each
 * frame, and each reel's button stops that reel on the next row boundary. Once every reel has a
 * stop item, the item IDs are matched against the group table, the bonus is shown on one side, and
 * OnUIOneArmBanditResult reports the matched group. ScrollList, ScrollBtnList, ScrollStrenthList,
 * ScrollingStatusList, ScrollEndPos and ScrollingIndexItemList are all addressed by the same reel
 * index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;
public class UIOneArmBandit : UIBase
{

        /// <summary>
        /// Invoked after each finished spin with the matched group item, or with null when no group
        /// matched.
        /// </summary>
        public delegate void DgtOnUIOneArmBanditResult(UIOneArmBandit ui , UIOneArmBanditdecisionItem item);
        public DgtOnUIOneArmBanditResult OnUIOneArmBanditResult;

        /// <summary>
        /// Invoked only from OnClickDone, so the owner can close or leave the game.
        /// </summary>
        public delegate void DgtOnUIOneArmBanditReturn(UIOneArmBandit ui);
        public DgtOnUIOneArmBanditReturn OnUIOneArmBanditReturn;

        /// <summary>
        /// Disabled in Awake so the background colour tween plays only when FlashBG restarts it.
        /// </summary>
        public TweenColor TweenColorBG = null;

	/// <summary>
	/// Both result lists are indexed by side: 1 when the player's team is second in the match's
	/// TeamList, 0 otherwise; see ShowResult.
	/// </summary>
	public List<UILabel> UILabelResultList;
	public List<UITweener> UITweenResultList;

        public List<UIScrollView> ScrollList;
        public List<UIButton> ScrollBtnList;
        
        /// <summary>
        /// Speed factor per reel; Create overwrites entry i with the reel's first non-zero Speed,
        /// and AdvanceTowardsPosition moves a reel by delta*100*strength units a frame, so a reel
        /// with no entry here gets strength 0 and does not move.
        /// </summary>
        public List<float> ScrollStrenthList;
        /// <summary>
        /// Per reel, true while the reel is spinning; Reset sizes it to one false entry per reel
        /// and DoClickStartStop flips it.
        /// </summary>
        [HideInInspector]public List<bool> ScrollingStatusList = new List<bool>();
        /// <summary>
        /// Per reel, the local position a stopped reel settles on; FindScrollEndPos sets it to a
        /// whole multiple of m_pos_offset, and it is zeroed when the reel starts spinning.
        /// </summary>
        [HideInInspector]public List<Vector3> ScrollEndPos = new List<Vector3>();

        /// <summary>
        /// Maps a reel index to the item that reel will stop on; the result is shown only once this
        /// holds one entry per reel, and both ShowResult and Reset clear it.
        /// </summary>
        private Dictionary<int, UIOneArmBanditItem> ScrollEndItemDic = new Dictionary<int, UIOneArmBanditItem>();

        /// <summary>
        /// Per reel, the created items in shuffled grid order, which FindScrollEndPos uses to map a
        /// stop row to an item.
        /// </summary>
        private List<List<UIOneArmBanditItem>> ScrollingIndexItemList = new List<List<UIOneArmBanditItem>>();
        /// <summary>
        /// Group items in data order; this order decides which group wins ties in
        /// GetSlotGameGroupID.
        /// </summary>
        private List<UIOneArmBanditdecisionItem> m_decision_item_list = new List<UIOneArmBanditdecisionItem>();
        private Dictionary<int, PlayerInstData> CurPlayerInstData = new Dictionary<int,PlayerInstData>();

        public GameObject StopBtnRoot = null;
        public GameObject PrefabScrollItem = null;
        public GameObject PrefabDecisionItem = null;
        public GameObject RootDecisonItem = null;
        /// <summary>
        /// Height of one reel row: a spinning reel heads for one row below its current position,
        /// and stop positions are whole multiples of this value.
        /// </summary>
        private Vector3 m_pos_offset = new Vector3(0f, -110f, 0f);
        
        public UIOneArmBanditdecisionItem MyExtraDecisionItem = null;
	public UIButton  UIButtonStart = null;
        public UIButton  UIButtonReset = null;
	public UIButton  UIButtonReturn = null;
	public UILabel UILabelLeftCount = null;
        public UILabel UILabelMoneyAgain = null;
	private UIMatchTalk MyMatchTalk = null;
        /// <summary>
        /// Shared across reels and frames; when a reel's status or end-position entry is missing,
        /// that reel reuses the target left by the previous reel.
        /// </summary>
        private Vector3 target = Vector3.zero;
	/// <summary>
	/// Set only by Reset, from the league grade; CheckToStart reads its SlotGame cost, so Reset
	/// must already have run with UILabelMoneyAgain assigned before any start.
	/// </summary>
	private LeagueData m_leaguedata = null;


        /// <summary>
        /// Looked up on every access from the tribe's league instance and the account's current
        /// match ID, so it always reflects whichever match is current.
        /// </summary>
        private MatchInst MyMatch
	{
		get
		{
			return MatchInfo.Instance.GetInst( MyTribe.LeagueInstID,
				  AccountInfo.CurMatchInstID );
		}
	}
	protected override void Awake()
	{
		base.Awake();
		// Static event: the handler lets a closing purchase window retry the start, and OnDestroy
		// removes it so the event never calls into a destroyed object.
		UIBase.OnUIBaseOpenClose+= this.OnOtherUIBaseOpenClose;
		if(null != TweenColorBG)
		{
		    TweenColorBG.enabled = false;
		}


                // Reel stop buttons stay hidden until a spin starts, and result popups stay hidden
                // until a result is shown.
                for (int i = 0; i < ScrollBtnList.Count; i++)
                {
                    ScrollBtnList[i].gameObject.SetActive(false);
                }

		for(int i=0; i < UITweenResultList.Count; i++)
		{
		    UITweenResultList[i].gameObject.SetActive(false);
		}
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		UIBase.OnUIBaseOpenClose-= this.OnOtherUIBaseOpenClose;
	}

	// Use this for initialization
        protected override void  Start () 
	{	
		base.Start();
                bool first_game = false;

                // Before the team's first game the start button stays disabled and a notice is
                // shown; Reset runs only after that dialog closes, or at once when no dialog text
                // exists.
                if (null != MyTeam && MyTeam.Total <= 0)
		{
                    first_game = true;
                    SetButtonStatus(UIButtonStart, false);
                    List<DialogData> data_list = LocalDataManager.Instance.DataBank.GetDialogDataList(125);

                    if (null != data_list && data_list.Count > 0)
                    {
                        DialogData data = data_list[0];
                        UIConfirmDlg ui = UIManger.Instance.ShowConfirmOneDlg(string.Empty, data.Words);
                        ui.OnUIConfirmDlgClose = this.OnUIConfirmOneDlgClose;
                    }
                    else
                    {
                        this.OnUIConfirmOneDlgClose(null, false);
                    }

		}

                // On the notice path Reset has already run or will run when the dialog closes, so
                // it is skipped here to avoid running it twice.
                if (!first_game)
                {
                    Reset();
                }


        }

        /// <summary>
        /// Receives null when Start calls it directly because no dialog text exists; otherwise it
        /// detaches itself from the dialog before resetting.
        /// </summary>
        private void OnUIConfirmOneDlgClose(UIConfirmDlg ui, bool confirm)
	{
            if (null != ui)
            {
                ui.OnUIConfirmDlgClose = null;
            }
            Reset();
        }
        /// <summary>
        /// Waits the delay, then toggles every reel at once; from the idle state that Reset leaves,
        /// this sets every reel spinning.
        /// </summary>
        private IEnumerator DoStart(float delay)
        {
            yield return new WaitForSeconds(delay);
            DoClickStartStop(null, true);
        }

	/// <summary>
	/// Builds the group table first, then for each reel i reads the slot-i items, repeats each
	/// entry ItemCount times and deals them into the grid in random order. Example: items A (count
	/// 2) and B (count 1) give [A, A, B], which are drawn without replacement into three cells such
	/// as B, A, A with indices 0, 1, 2.
	/// </summary>
	public void Create(UIMatchTalk onwer)
	{
		MyMatchTalk = onwer;
                OnGetSlotGameGroups();
                if (null != PrefabScrollItem && ScrollList.Count > 0)
                {
                    // Seeded once from the clock's ticks, so the reels draw on from one sequence.
                    UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
                    for (int i = 0; i < ScrollList.Count; i++)
                    {
                        UIGrid mygrid = ScrollList[i].GetComponentInChildren<UIGrid>();
                        if (null != mygrid)
                        {
                            List<ItemsBySlotData> items_list = LocalDataManager.Instance.DataBank.GetItemsBySlot(i, false);
                            if (null != items_list)
                            {
                                List<ItemsBySlotData> final_rand_list = new List<ItemsBySlotData>();
                                float strenth = 0f;
                                for (int j = 0; j < items_list.Count; j++)
                                {
                                    ItemsBySlotData data = items_list[j];
                                    for (int k = 0; k < data.ItemCount; k++)
                                    {
                                        final_rand_list.Add(data);
                                    }

                                    // Keeps the first non-zero Speed among the reel's entries as
                                    // that reel's strength.
                                    if (Mathf.Approximately(0f, strenth))
                                    {
                                        strenth = data.Speed;
                                    }
                                }

                                if (ScrollStrenthList.Count > i)
                                {
                                    ScrollStrenthList[i] = strenth;
                                }
                                List<UIOneArmBanditItem> scroll_item_list = new List<UIOneArmBanditItem>();
                                int total_count = final_rand_list.Count;
                                int rand_range_end = total_count;
                                // rand_range_end tracks the shrinking list, so each pick is
                                // uniform over the entries still left and every entry is placed
                                // exactly once.
                                for (int k = 0; k < total_count; k++)
                                {
                                    int pick = UnityEngine.Random.Range(0, rand_range_end);
                                    ItemsBySlotData data = final_rand_list[pick];
                                    rand_range_end--;
                                    final_rand_list.RemoveAt(pick);
                                    GameObject obj = CommonLocal.CreateObject(PrefabScrollItem, mygrid.gameObject);
                                    UIOneArmBanditItem item = obj.GetComponent<UIOneArmBanditItem>();
                                    // k is the cell's position in the grid, which FindScrollEndPos
                                    // relies on when it maps a row count back to this list.
                                    item.Create(ScrollList[i], k, data);
                                    scroll_item_list.Add(item);
                                }

                                ScrollingIndexItemList.Add(scroll_item_list);
                            }
                            // Asks the UIGrid to lay out the new cells on its next update.
                            mygrid.repositionNow = true;
                        }
                    }
                }


		
	}

        private void SetScrollStrenthByPlayerAttri()
        {
            int basic_id = 0;
            int ai_id = 0;
            if (null != MyTeam)
            {
                basic_id = MyTeam.ID;
            }

            if (null != MyMatch)
            {
                for(int i=0; i < MyMatch.TeamList.Count; i++)
                {
                    if (MyMatch.TeamList[i] != basic_id)
                    {
                        ai_id = MyMatch.TeamList[i];
                        break;
                    }
                }
            }



            PlayerInstData basic_data = PlayerInfo.Instance.GetPlayerListByTeam(basic_id, true);
            PlayerInstData ai_data = PlayerInfo.Instance.GetPlayerListByTeam(ai_id, true);
            CurPlayerInstData[basic_id] = basic_data;
            CurPlayerInstData[ai_id] = ai_data;

            Dictionary<int, int> basic_sum_Data = new Dictionary<int, int>();
            Dictionary<int, int> ai_sum_Data = new Dictionary<int, int>();
            List<float> persentList = new List<float>();

            if (CurPlayerInstData.Count > 0)
            {
                if (CurPlayerInstData.ContainsKey(basic_id))
                {
                    PlayerInstData data = CurPlayerInstData[basic_id];
                    if (null != data)
                    {
                        for (int i = 0; i < data.DataList.Count; i++)
                        {
                            PlayerInst inst = data.DataList[i];
                            if (null != inst)
                            {
                                basic_sum_Data[inst.Position] = inst.GetBaseBP(false);
                            }

                        }
                    }
                }
                if (CurPlayerInstData.ContainsKey(ai_id))
                {
                    PlayerInstData data = CurPlayerInstData[ai_id];
                    if (null != data)
                    {
                        for (int i = 0; i < data.DataList.Count; i++)
                        {
                            PlayerInst inst = data.DataList[i];
                            if (null != inst)
                            {
                                ai_sum_Data[inst.Position] = inst.GetBaseBP(false);
                            }

                        }
                    }
                }
                
                for (int i = 0; i < 5; i++)
                {
                   int pos = i + 1;
                    if ( ai_sum_Data.ContainsKey(pos) && basic_sum_Data.ContainsKey(pos) 
                        && 
                        !Mathf.Approximately( 0f , basic_sum_Data[pos]))
					{
						persentList.Add( ((float)ai_sum_Data[pos])/((float)basic_sum_Data[pos]) );
					}
                    else
                    {
                        break;
		    }
		}

                if (persentList.Count == 5)
		{
                    for (int i = 0; i < ScrollStrenthList.Count; i++)
                    {
                        float val = ScrollStrenthList[i];
                        ScrollStrenthList[i] = val*persentList[i];
                    }
		}
	}
        }

        /// <summary>
        /// The first six groups in SlotsGroupDB each get a cell from PrefabDecisionItem under
        /// RootDecisonItem; the seventh goes into MyExtraDecisionItem, which is shown only in that
        /// case; any later groups are ignored. Null entries are skipped but still count toward
        /// these positions. All the cells land in m_decision_item_list in data order.
        /// </summary>
        private void OnGetSlotGameGroups()
	{
            if(null != MyExtraDecisionItem )
            {
                 MyExtraDecisionItem.gameObject.SetActive(false);
            }
	    
            if (null != PrefabDecisionItem && null != RootDecisonItem)
	    {
                List<SlotsGroupData> sg_list = LocalDataManager.Instance.DataBank.SlotsGroupDB.DataList;
                if (null != sg_list)
                {
                    for (int i = 0; i < sg_list.Count; i++)
                    {
                        SlotsGroupData data = sg_list[i];
                        if (null != data)
                        {
                            if (i < 6)
                            {
                                GameObject obj = CommonLocal.CreateObject(PrefabDecisionItem, RootDecisonItem);
                                UIOneArmBanditdecisionItem item = obj.GetComponent<UIOneArmBanditdecisionItem>();
                                item.Create(data);
                                m_decision_item_list.Add(item);
                            }
                            else if (i == 6)
                            {
                                if (null != MyExtraDecisionItem)
                                {
                                    MyExtraDecisionItem.gameObject.SetActive(true);
                                    MyExtraDecisionItem.Create(data);
                                    m_decision_item_list.Add(MyExtraDecisionItem);

                                }
                            }
                            else
                            {
                                break;
                            }

                        }
                    }

                    RootDecisonItem.GetComponent<UIGrid>().repositionNow = true;
                }
	    }

	}


       
	/// <summary>
	/// Needs exactly three reel results, otherwise returns null. A group field of 0 means that
	/// position is not checked. A full three-item match wins at once; failing that, the first group
	/// that matches the first two items with Item3 0 wins, then the first group that matches only
	/// the first item with Item2 and Item3 both 0. Example: result [4, 4, 7] with groups (4,4,4),
	/// (4,0,0), (4,4,0) in that order returns (4,4,0).
	/// </summary>
	private UIOneArmBanditdecisionItem GetSlotGameGroupID(List<int> result_list )
	{

            UIOneArmBanditdecisionItem item = null;
            List<UIOneArmBanditdecisionItem> two_same_list = null;
            List<UIOneArmBanditdecisionItem> first_same_list = null;
            if (result_list.Count == 3)
            {
                for (int i = 0; i < m_decision_item_list.Count; i++)
                {
                    SlotsGroupData data = m_decision_item_list[i].MySlotGroupData;
                    if (null != data)
                    {

                        bool same3 = data.Item3 > 0 && result_list[2] == data.Item3;
                        bool same2 = data.Item2 > 0 && result_list[1] == data.Item2;
                        bool same1 = data.Item1 > 0 && result_list[0] == data.Item1;
                        if (same3 && same2 && same1)
                        {
                            item = m_decision_item_list[i];
                            break;
                        }
                        else if (same2 && same1 && data.Item3 == 0)
                        {
                            if (null == two_same_list)
                            {
                                two_same_list = new List<UIOneArmBanditdecisionItem>();
                            }
                            two_same_list.Add(m_decision_item_list[i]);

                        }
                        else if (same1 && data.Item3 == 0 && data.Item2 == 0)
                        {
                            if (null == first_same_list)
                            {
                                first_same_list = new List<UIOneArmBanditdecisionItem>();
                            }
                            first_same_list.Add(m_decision_item_list[i]);

                        }
                    }
                }

                if (null == item)
                {
                    if (null != two_same_list && two_same_list.Count > 0)
                    {
                        item =  two_same_list[0];
                    }

                    else if (null != first_same_list && first_same_list.Count > 0)
                    {
                        item = first_same_list[0];
                    }
                }

            }

            return item;
	}

	// Update is called once per frame
	protected override void Update () 
	{
		base.Update();
                AdvanceTowardsPosition();
	}

        /// <summary>
        /// Each frame a spinning reel heads for one row below where it is, so it never arrives and
        /// keeps moving; a stopped reel heads for its ScrollEndPos.
        /// </summary>
        void AdvanceTowardsPosition()
        {

	    // NGUI's RealTime frame time, which ignores Time.timeScale.
	    float delta = RealTime.deltaTime;
	    for (int i = 0; i < ScrollList.Count; i++)
	    {
	        Vector3 from =  ScrollList[i].transform.localPosition;
                if (null != ScrollEndPos && ScrollEndPos.Count > i
                    && null != ScrollingStatusList && ScrollingStatusList.Count > i)
                {
                    if (ScrollingStatusList[i])
                    {
                        target = from + m_pos_offset;
                    }
                    else
                    {
                        target = ScrollEndPos[i];
                    }
                }

                float strenth = 0f;
                if (null != ScrollStrenthList && ScrollStrenthList.Count > i)
                {
                    strenth = ScrollStrenthList[i];
		}
                Vector3 value = NGUIMath.SpringLerp(from, target, strenth, delta);

                // The position applied is a constant-speed step of delta*100*strength; for
                // example, strength 5 at 60 frames per second moves about 8.3 units a frame, so
                // one 110-unit row takes about 13 frames.
                value = Vector3.MoveTowards(from, target, delta * 100f*strenth);
                // Within 0.1 units (squared distance 0.01) the reel snaps exactly onto the target
                // so the stop row lines up.
                if ((value - target).sqrMagnitude < 0.01f)
                {
                    value = target;
                }
                  
		ScrollList[i].transform.localPosition = value;
                Vector3 vector = value - from;
                //handle for dragPanel
		UIPanel panel = ScrollList[i].GetComponent<UIPanel>();
                // Moving the panel and shifting its clip offset by the opposite amount keeps the
                // clip window still on screen while the content scrolls through it.
                if (null != panel)
                {
                    Vector2 co = panel.clipOffset;
                    co.x -= vector.x;
                    co.y -= vector.y;
                    panel.clipOffset = co;
                }
                //handle for ClickScrollbar
		UIScrollView view = ScrollList[i];
                // Keeps any scrollbars of the view in step with the moved content.
                if (view != null) view.UpdateScrollbars(false);
	    }

	} 

	void CheckToStart(ProductTypeEnum ptype)
        {
            // Money must cover the spin cost; less opens the not-enough-money dialog.
            if (MyTribe.Money >= m_leaguedata.SlotGame)
            {
                // After the short delay, DoStart spins all reels.
                StartCoroutine(DoStart(0.2f));
            }
            else
            {
                UIConfirmDlg ui = UIManger.Instance.ShowNotEnoughtProduct(ptype, false);
                ui.OnUIConfirmDlgClose += this.OnNotEnoughProductDlg;
            }
        }

        /// <summary>
        /// Detaches itself, then re-enables the start button that OnClickStartAll disabled.
        /// </summary>
        void OnNotEnoughProductDlg(UIConfirmDlg ui , bool confirm)
        {
            ui.OnUIConfirmDlgClose -= this.OnNotEnoughProductDlg;
            SetButtonStatus(UIButtonStart, true);


        }

        /// <summary>
        /// Whenever any UIBuyGoods window closes, the start check runs again: it spins the reels if
        /// money now covers the cost, and otherwise reopens the not-enough dialog.
        /// </summary>
        private void OnOtherUIBaseOpenClose(UIBase ui, bool isopen)
        {
            if (ui is UIBuyGoods && !isopen)
            {
                this.CheckToStart(ProductTypeEnum.Money);
            }
        }
	/// <summary>
	/// Does nothing once the match's LittleGameCount has reached LittleGameTotal. The start button
	/// is disabled first, so it cannot be pressed again while the spin or the money dialog is
	/// pending.
	/// </summary>
	public void OnClickStartAll()
        {
            if (MyMatch.LittleGameCount < MyMatch.LittleGameTotal)
            {
                SetButtonStatus(UIButtonStart, false);
                this.CheckToStart(ProductTypeEnum.Money);
            }
        }
        /// <summary>
        /// Reset wires this to every reel button; UIButton.current tells which reel was pressed.
        /// </summary>
        public void OnClickStartStop()
        {
            UIButton button = UIButton.current;
            DoClickStartStop(button,false);
        }
        
	/// <summary>
	/// Returns the game to idle: start enabled, cost label and m_leaguedata refreshed, result
	/// popups hidden, Reset and Return disabled, and the stop button root shown.
	/// </summary>
	public void Reset()
	{
            SetButtonStatus(UIButtonStart, true);
            if (null != UILabelMoneyAgain)
            {
                // The cost shown and later checked is the SlotGame value of the league entry
                // matching the current league instance's grade.
                LeagueInst curinst = LeagueInfo.Instance.GetInst(MyTribe.ID, MyMatch.LeagueInstID);
                m_leaguedata = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(curinst.Grade);
                UILabelMoneyAgain.text = Localization.Get("OneCount") + string.Format(Localization.Get("MoneyNum"), m_leaguedata.SlotGame);

            }
            for (int i = 0; i < UITweenResultList.Count; i++)
            {
                UITweenResultList[i].gameObject.SetActive(false);
            }
            SetButtonStatus(UIButtonReset, false);
            SetButtonStatus(UIButtonReturn, false);
            if (null != StopBtnRoot)
            {
                StopBtnRoot.SetActive(true);
            }

            ScrollEndItemDic.Clear();
            // Pads both lists to one entry per reel and marks each reel idle; existing
            // ScrollEndPos entries are kept, so the reels stay at their last stop rows.
            for (int i = 0; i < ScrollList.Count; i++)
            {
                if (ScrollingStatusList.Count > i)
                {
                    ScrollingStatusList[i] = false;
                }
                else
                {
                    ScrollingStatusList.Add(false);
                }
                if (ScrollEndPos.Count <= i)
                {
                    ScrollEndPos.Add(Vector3.zero);
                }
                

            }

            // Clearing before adding leaves exactly one OnClickStartStop handler per button
            // however often Reset runs; the buttons stay hidden until a spin starts.
            for (int i = 0; i < ScrollBtnList.Count; i++)
            {
                ScrollBtnList[i].onClick.Clear();
                EventDelegate.Add(ScrollBtnList[i].onClick, OnClickStartStop);
                ScrollBtnList[i].gameObject.SetActive(false);
            }
            
		        }

      

     

        private void OnConfirmLittleGameMaxCount(UIConfirmDlg dlg,bool confirm)
        {
	    
            OnClickDone();
        }


        /// <summary>
        /// With is_all every reel toggles; otherwise only the reel whose button matches toggles,
        /// and the loop then stops. Each toggled reel's button is shown first. An idle reel starts
        /// spinning and its ScrollEndPos is zeroed. A spinning reel stops: FindScrollEndPos picks
        /// its landing item and row, and its button is hidden. When the last reel is recorded, the
        /// result is shown 0.5 seconds later, which leaves time for the reel to glide to its stop
        /// row.
        /// </summary>
        void DoClickStartStop(UIButton button , bool is_all)
        {
            for (int i = 0; i < ScrollBtnList.Count; i++)
            {
                if (null != ScrollBtnList[i])
                {
                    if ((null != button && button == ScrollBtnList[i]) || is_all)
                    {
                        ScrollBtnList[i].gameObject.SetActive(true);
                        bool scrollingStatu = false;
                        if (null != ScrollingStatusList && ScrollingStatusList.Count > i)
                        {
                            scrollingStatu = ScrollingStatusList[i];
                            ScrollingStatusList[i] = !scrollingStatu;
                            if (null != ScrollEndPos && ScrollEndPos.Count > i)
                            {
                                if (scrollingStatu)
                                {
                                    UIOneArmBanditItem item = FindScrollEndPos(i);
                                    if (null != item.UILabelName)
                                    {
                                        Debug.Log("按下：" + i.ToString() + " 将停在：" + item.UILabelName.text);
                                    }
                                    ScrollBtnList[i].gameObject.SetActive(false);

                                    ScrollEndItemDic[i] = item;
                                    // The result waits until every reel has a stop item, in
                                    // whatever order the reels were stopped.
                                    if (ScrollEndItemDic.Count == ScrollList.Count)
                                    {
                                        StartCoroutine(CheckShowResult(0.5f));

                                    }

                                }
                                else if (null != ScrollEndPos && ScrollEndPos.Count > i)
                                {
                                    ScrollEndPos[i] = Vector3.zero;
                                }
                            }
                        }

                        if (!is_all)
                        {
                            break;
                        }

                    }
                }
            }
            
        }


        /// <summary>
        /// Turns the reel's current offset into a whole row count, rounded up in the direction of
        /// travel, stores that row's position as the stop target and returns the matching item.
        /// Example: y = -250 with rows of -110 gives 2.27, rounded up to 3, so the reel glides on
        /// to y = -330; with 10 items, 3 % 10 = 3 and the item at 10 - 3 = 7 is returned, while a
        /// row count of 10 wraps to index 0.
        /// </summary>
        UIOneArmBanditItem FindScrollEndPos(int i)
        {
            UIOneArmBanditItem return_item = null;
            UIScrollView scrollview = null;
            if (null != ScrollList && ScrollList.Count > i)
            {
                scrollview = ScrollList[i];
            }

            if (null != scrollview)
            {
                Vector3 scorllpanel_pos = scrollview.transform.localPosition;

                int index_num = Mathf.CeilToInt(scorllpanel_pos.y / m_pos_offset.y);

                List<UIOneArmBanditItem> list_item = ScrollingIndexItemList[i];

                int cur_index = -1;
                if (null != list_item && list_item.Count > 0)
                {
                    cur_index = index_num % list_item.Count;
                }
                //recomputed cur_index 
                int recompute_index = 0;
                // Row remainder 0 maps to item 0; any other remainder r counts back from the end
                // of the list, to item Count - r.
                if(cur_index == 0)
                {
                    recompute_index = cur_index;
                }
                else
                {
                    recompute_index = list_item.Count - cur_index;
                }

                 return_item = list_item[recompute_index].GetComponent<UIOneArmBanditItem>();

                 if (null != ScrollEndPos && ScrollEndPos.Count  > i)
                 {
                     ScrollEndPos[i] = m_pos_offset * index_num;
                 }

            }


            return return_item;
        }
        private IEnumerator CheckShowResult(float delay)
        {
            yield return new WaitForSeconds(delay);
            ShowResult();
        }
	
	/// <summary>
	/// Collects the stop item IDs in reel order, clears the stop items, then looks up the winning
	/// group. On a match, the group's EventPoint is shown as "+N%" on the player's side, and that
	/// side's popup tween replays and hides itself when it finishes.
	/// </summary>
	private void ShowResult()
	{
            UIOneArmBanditItem item = null;
            List<int> result_list = new List<int>();
            for (int i = 0; i < ScrollList.Count; i++)
            {
                if (null != ScrollEndItemDic && ScrollEndItemDic.ContainsKey(i))
                {
                    item = ScrollEndItemDic[i];
                }

                if (null != item && null != item.MyItemsBySlotData)
                {
                    int item_id = item.MyItemsBySlotData.ItemID;
                    result_list.Add(item_id);
                }
            }
            ScrollEndItemDic.Clear();

            UIOneArmBanditdecisionItem max_item = GetSlotGameGroupID(result_list);
            SlotsGroupData max_group = null;
            if (null != max_item)
            {
                max_group = max_item.MySlotGroupData;

            }

            if (null != max_group)
            {
                Debug.Log("Current Group is:" + max_group.Item1.ToString() + "," +
                    max_group.Item2.ToString() + "," + max_group.Item3.ToString());

                // Side 1 when the player's team is second in the match's TeamList, otherwise side
                // 0.
                int left_or_right = 0;
                if (MyMatch.TeamList[1] == MyTeam.ID)
                {
                    left_or_right = 1;
                }

                if (UILabelResultList.Count > left_or_right)
                {
                    int value = max_group.EventPoint;
                    UILabelResultList[left_or_right].text = "+" + value.ToString() + "%";
                }

                if (UITweenResultList.Count > left_or_right)
                {
                    UITweenResultList[left_or_right].gameObject.SetActive(true);
                    UITweenResultList[left_or_right].ResetToBeginning();
                    UITweenResultList[left_or_right].PlayForward();
                    EventDelegate.Add(UITweenResultList[left_or_right].onFinished, OnTweenResultFinish);
                }

            }

            // Runs even with no match, so the result callback fires after every spin, with null in
            // that case.
            StartCoroutine(WaitToSubmitResult(0f, max_item)); 

            

	}

        /// <summary>
        /// UITweener.current is the tween whose onFinished is firing, so each popup hides itself.
        /// </summary>
        private void OnTweenResultFinish()
        {
            UITweener tween = UITweener.current;
            tween.gameObject.SetActive(false);
        }

        /// <summary>
        /// Replays the background colour tween from its start.
        /// </summary>
        public void FlashBG()
        {
            if (null != TweenColorBG)
            {
                TweenColorBG.ResetToBeginning();
                TweenColorBG.PlayForward();
            }
        }

        public void EnableBtns()
        {
            SetButtonStatus(UIButtonReset, true);
            SetButtonStatus(UIButtonReturn, true);
            if (null != StopBtnRoot)
            {
                StopBtnRoot.SetActive(false);
            }

            Reset();
        }

        /// <summary>
        /// Shows the group's Info text in a one-button dialog when there is a group, then raises
        /// OnUIOneArmBanditResult.
        /// </summary>
        private IEnumerator WaitToSubmitResult(float delay, UIOneArmBanditdecisionItem item)
        {
            yield return new WaitForSeconds(delay);
            if (null != item)
            {
                if (null != item.MySlotGroupData)
                {
                    UIManger.Instance.ShowConfirmOneDlg(string.Empty, item.MySlotGroupData.Info);
                }
            }
            if (OnUIOneArmBanditResult != null)
            {
                OnUIOneArmBanditResult(this, item);
            }
        }

	/// <summary>
	/// Only notifies the owner through OnUIOneArmBanditReturn.
	/// </summary>
	public void  OnClickDone()
	{
            if (OnUIOneArmBanditReturn != null)
            {
                OnUIOneArmBanditReturn(this);
            }
	}

}
