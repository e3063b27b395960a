/*
 * Formation screen. UIFormationSlot objects show who holds each position, and a grid of
 * UIPlayerItem lists the players who can be moved. Start numbers the slots, fills them from the
 * team's player list, and requests the team list so UpdateRootInfo can draw the info panel: top
 * players, star rating, league, win rate and fans. Clicking a slot calls UpdatePlayerListByPos,
 * which switches to the bonus view, sets CurPos and rebuilds the grid. Clicking a grid player asks
 * for confirmation and submits the move; the reply updates the slots and the grid items.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Control;
using static PriroNex.Common.LocalData;
using PriroNex.Model;
using PriroNex.Common;

public class UIFormation : UIBase {

	public GameObject RootAttr;
	public GameObject RootInfo;

	public UILabel UILabelTeam;

	public UILabel UILabelTip;
	
	public TweenAlpha TweenAlphaLableTip;

	// - 实力
	public UILabel UILabelFans;

	public UILabel UILabelLeague;
	public UILabel UILabelMatchNum;
	public UILabel UILabelWinRate;

	public List<UIPlayerItem> UIPlayerItemList;

	public List<UISprite> StarList;

	public GameObject PrefabPlayerItem;

	public UIGrid GridRoot;
	
	public List<UIFormationSlot> SlotList;

	// 9个位置对应加成的属性
	public List<UILabel> UILabelPosAttribList;

	/// <summary>
	/// Grid items keyed by player ID, so a player gets one item and the position-change reply can
	/// find it.
	/// </summary>
	private Dictionary<int, UIPlayerItem> m_items = new Dictionary<int, UIPlayerItem>();

	private MatchInst MyMatch;

	private LeagueInst MyLeagueInst;
	
	// 当前是调整某位置的球员，刷新时高亮显示
	private int CurPos = 0;
	
	/// <summary>
	/// Player waiting in the confirm dialog; cleared when the dialog closes.
	/// </summary>
	private PlayerInst m_pinst_change;

	protected override void Awake ()
	{
		base.Awake ();

		// Bonus labels stay empty until a slot is chosen.
		for(int i=0;i<UILabelPosAttribList.Count;i++){
			UILabelPosAttribList[i].text = string.Empty;
		}

		if(null != RootAttr){
			RootAttr.SetActive(false);
		}

		if(null != RootInfo){
			RootInfo.SetActive(true);
		}

		for(int i=0;i<UIPlayerItemList.Count;i++){
			UIPlayerItemList[i].gameObject.SetActive(false);
		}
	}

	protected override void Start ()
	{
		base.Start ();
		
		for(int i=0;i<SlotList.Count;i++){
			// Slot index i holds position i + 1, matching the Position - 1 indexing used
			// elsewhere.
			SlotList[i].Create(this, null, i + 1);
		}

		if(MyTeam != null){
			// 球队名字
			UpdatePlayerList();

			if(null != UILabelTeam){
				UILabelTeam.text = string.Format(Localization.Get("TeamName"), MyTeam.Name);
			}
		}

		// The reply's data is ignored; UpdateRootInfo reads the team list from PlayerInfo's cache.
		PlayerInfoParser.SubmitGetPlayerListByTeam(MyTribe.TeamInstID, false, delegate(PlayerInstData pidata) { UpdateRootInfo(); });
	}

	void UpdateRootInfo(){
		if(MyTeam == null){
			return;
		}

		// - BP
		// -------------------我是分割线-------------------
		PlayerInstData pidata = PlayerInfo.Instance.GetPlayerListByTeam(MyTeam.ID, true);
		if(pidata != null){
			int iStarAmount = 0;
			float fStarRemain = 0f;

			List<PlayerInst> list = pidata.DataList;

			// Sorted by ascending Position, so players with Position 0 come before placed ones.
			list.Sort(delegate(PlayerInst p1, PlayerInst p2) {
				return p1.Position.CompareTo(p2.Position);
			});

			// 属性的变化放到服务器处理，先只关心客户端需要的
			// 2014-6-6 根据策划需求 - 跟随战力变化
			if(UIPlayerItemList.Count >= 5){
				for(int i=0;i<5;i++){
					if(list.Count > i){
						PlayerInst pinst = list[i];

						UIPlayerItemList[i].gameObject.SetActive(true);
						UIPlayerItemList[i].Create(this, pinst);

						float starAmount = (float)pinst.GetBaseBP(false)/(float)CommonManager.Instance.MyCommonData.MaxPlayerAttribs;
						if(starAmount > 1.0f){
							starAmount = 1.0f;
						}
						starAmount *= 5;

						int whole = (int)System.Math.Floor(starAmount);
						float part = starAmount - whole;

						iStarAmount += whole;
						fStarRemain += part;
					}
				}
			}

			// 计算BP总值，生成玩家总星级
			// -------------------我是分割线-------------------
			if(StarList.Count > 0){
				// Team stars average the five: whole and fractional parts summed over 5, e.g. 18
				// and 1.5 give 3 full stars and a 0.9 partial.
				int iStepAmount = (int)((iStarAmount + fStarRemain) / 5f);
				// The fraction left over fills the next star sprite partially.
				float fStepRemain = (iStarAmount + fStarRemain) / 5f - iStepAmount;
				
				for(int i=0;i<StarList.Count;i++){
					// Stars below the whole count are shown: with 3, indices 0 to 2 are on.
					StarList[i].gameObject.SetActive(iStepAmount > i);
				}
				
				if(fStepRemain > 0){
					StarList[iStepAmount].gameObject.SetActive(true);
					StarList[iStepAmount].fillAmount = fStepRemain;
				}
			}
		}

		// - 联赛
		MyMatch = AccountInfo.CurMatch;
		// With a current match the cached league is used; otherwise the server is asked. Both
		// paths end in OnGetLeagueInst.
		if(MyMatch != null){
			MyLeagueInst = LeagueInfo.Instance.GetInst(MyMatch.TribeInstID, MyMatch.LeagueInstID);
			OnGetLeagueInst(MyLeagueInst);
		}else{
			TribeInfoParser.SubmitGetCurLeagueInst(MyTribe.ID, OnGetLeagueInst);
		}

		// - 实力
		if(null != UILabelFans){
			UILabelFans.text = MyTribe.Fans.ToString();
		}
	}

	void OnGetLeagueInst(LeagueInst inst){
		MyLeagueInst = inst;
		if(MyLeagueInst != null){
			// - 联赛
			if(null != UILabelMatchNum){
				UILabelMatchNum.text = MyTeam.Total.ToString();
			}

			if(null != UILabelLeague){
				UILabelLeague.text = MyLeagueInst.Name;
			}

			if(null != UILabelWinRate){
				float rate = 0f;
				// With no matches the rate stays 0 and no division happens; 7 wins in 10 shows
				// "70%".
				if(MyTeam.Total > 0){
					rate = (float)MyTeam.Wins/(float)MyTeam.Total;
				}

				UILabelWinRate.text = (rate*100).ToString("f0") + "%";
			}
		}
	}

	void UpdatePlayerList(){
		// 必须删除所有子对象，避免活跃球员的删除问题
		foreach(KeyValuePair<int, UIPlayerItem> pair in m_items){
			// Every grid item is destroyed before the rebuild.
			GameObject.Destroy(pair.Value.gameObject);
		}
		m_items.Clear();

		for(int i = 0;i < MyTeam.PlayerList.Count; i++){
			int pid = MyTeam.PlayerList[i];
			PlayerInst pinst = PlayerInfo.Instance.GetInst(MyTeam.ID, pid);

			if(pinst == null){
				// Players missing from the cache are fetched, and the reply takes the same path as
				// cached players.
				PlayerInfoParser.SubmitGetInst(MyTeam.ID, pid, OnGetPlayerInst);
			}else{
				OnGetPlayerInst(pinst);
			}
		}

		for(int i=0;i<SlotList.Count;i++){
			// Highlights the slot equal to CurPos; CurPos 0 highlights none.
			SlotList[i].UpdateSelected(i == CurPos - 1);
		}
	}

	void OnGetPlayerInst(PlayerInst pinst){
		// 更新位置上的球员
		if(pinst.Position > 0 && SlotList.Count > pinst.Position - 1){
			SlotList[pinst.Position - 1].Create(this, pinst, pinst.Position);
		}

		// 更新可调整球员列表
		if(CurPos > 0){
			UIPlayerItem item = CreatePlayerItem(pinst);
			if(item != null && pinst.Position == CurPos){
				item.SetCurrent(true);
			}
		}
	}

	UIPlayerItem CreatePlayerItem(PlayerInst inst){
		UIPlayerItem item = null;
		// Skipped when the player already has an item, so cached and fetched copies of one player
		// do not add two.
		if(PrefabPlayerItem != null && GridRoot != null && !m_items.ContainsKey(inst.ID)){
			GameObject go = CommonLocal.CreateObject(PrefabPlayerItem, GridRoot.gameObject);
			
			item = go.GetComponent<UIPlayerItem>();
			
			item.Create(this, inst);
			
			m_items[inst.ID] = item;
			
			// Asks the grid to lay out the new child.
			GridRoot.repositionNow = true;
		}

		return item;
	}
	
	// 点击1-9数字时被调用，传入对应Position值
	public void UpdatePlayerListByPos(int pos){
		if(null != TweenAlphaLableTip){
			// Removes the tip's alpha tween component, which stops its fade.
			GameObject.Destroy(TweenAlphaLableTip);
		}

		if(null != UILabelTip){
			// 当前正在调整位置的时候会变绿，保存时候再改成红色，也就是这里
			UILabelTip.color = Color.red;
			UILabelTip.text = Localization.Get("ClickFormationSlot");
		}

		if(null != RootAttr){
			RootAttr.SetActive(true);
		}

		if(null != RootInfo){
			RootInfo.SetActive(false);
		}

		// 调整属性
		CurPos = pos;
		// Bonuses are keyed by position; only multipliers above 1 get text.
		PositionAttribData pdata = LocalDataManager.Instance.DataBank.PositionAttribDB.GetDataByKey(CurPos);
		if(pdata != null){
			if(UILabelPosAttribList.Count > 0){
				// Floor here but rounding in UIAttribPlus, so one bonus can show one percent apart;
				// only bonuses above 1 are shown.
				UILabelPosAttribList[0].text = pdata.AttIntel > 1 ? "+" + (System.Math.Floor((pdata.AttIntel - 1) * 100)).ToString() + "%" : string.Empty;
			}

			if(UILabelPosAttribList.Count > 1){
				UILabelPosAttribList[1].text = pdata.AttReaction > 1 ? "+" + (System.Math.Floor((pdata.AttReaction - 1) * 100)).ToString() + "%" : string.Empty;
			}
			
			if(UILabelPosAttribList.Count > 2){
				UILabelPosAttribList[2].text = pdata.AttGrowth > 1 ? "+" + (System.Math.Floor((pdata.AttGrowth - 1) * 100)).ToString() + "%" : string.Empty;
			}
			
			if(UILabelPosAttribList.Count > 3){
				UILabelPosAttribList[3].text = pdata.AttTeamwork > 1 ? "+" + (System.Math.Floor((pdata.AttTeamwork - 1) * 100)).ToString() + "%" : string.Empty;
			}
		}

		UpdatePlayerList();
	}
	
	// 点击队员
	public void ChangePlayerPosition(PlayerInst pinst){
		// Clicking a player who already holds CurPos does nothing.
		if(pinst != null && pinst.Position != CurPos){
			m_pinst_change = pinst;

			string ostr = string.Empty;
			if(m_pinst_change.MyPosition != PositionTypeEnum.None){
				// The player's current position name is used only if the player has one.
				ostr = Localization.Get("Position" + ((int)m_pinst_change.MyPosition).ToString());
			}
			string str = string.Format(Localization.Get("ConfirmChangePlayerToPos"), ostr, m_pinst_change.Name, Localization.Get("Position" + CurPos.ToString()));
			
			UIConfirmDlg ui = UIManger.Instance.ShowConfirmDlg(string.Empty, str);
			ui.OnUIConfirmDlgClose = OnUIConfirmDlgClose;
		}
	}
	
	void OnUIConfirmDlgClose(UIConfirmDlg ui, bool confirm){
		ui.OnUIConfirmDlgClose = null;

		if(confirm){
			// 确认后保存
			TribeInfoParser.SubmitChangePlayerPosition(MyTribe.ID, m_pinst_change.ID, CurPos, OnChangePlayerPosition);
			DCEvent.onEvent("调整阵容", "Position" + CurPos.ToString());
		}

		// Cleared whether or not the move was confirmed; the submit has already taken the ID.
		m_pinst_change = null;
	}
	
	/// <summary>
	/// The reply lists the players whose positions changed: slots get their new occupants, and grid
	/// items update their highlight and redraw.
	/// </summary>
	void OnChangePlayerPosition(PlayerInstData pidata){
		if(pidata != null){
			for(int i=0;i<pidata.DataList.Count;i++){
				PlayerInst pinst = pidata.DataList[i];
				// Update Slot

				// if Position is not None -> show player
				if(pinst.Position > 0 && SlotList.Count > pinst.Position - 1){
					SlotList[pinst.Position - 1].Create(this, pinst, pinst.Position);
				}

				// Change List and Items
				if(m_items.ContainsKey(pinst.ID)){
					UIPlayerItem item = m_items[pinst.ID];
					item.SetCurrent(pinst.Position == CurPos);
					item.Create(item.MyOwner, item.MyInst);
				}
			}	

			// Update LabelName
			for(int i=0;i<SlotList.Count;i++){
				PlayerInst pinst = SlotList[i].MyPlayerInst;
				if(pinst != null && pinst.Position != SlotList[i].MyPos){
					SlotList[i].Create(this, null, SlotList[i].MyPos);
				}
			}
		}
	}
}
