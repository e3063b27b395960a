/*
 * Runs the league board screen. On wake it requests the tribe's current league. The response fills
 * the name, progress bar and reward labels, requests the rank list that builds one row per team,
 * and then opens the final reward screen, fetches today's match, or shows the go-next-day screen.
 * Fetching the match clears the opponent and player-list state and requests each team's data. The
 * enter button is enabled once the opposing team and two teams' player lists have all arrived, in
 * whichever order the callbacks return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PriroNex;
using PriroNex.Control;
using PriroNex.Model;

public class UILeagueBoard : UIBase {

	public UILabel UILabelLeagueName;
	public UIProgressBar MyLeagueProgressBar;
	public List<UILabel> UILabelRewardList;
	public GameObject PrefabLeagueItem;
	public GameObject RootLeague;
	public UIButton UIButtonEnterGame;
	
	/// <summary>
	/// Null until OnGetCurMatch runs. While it is null, clicking enter re-requests the match
	/// instead of entering.
	/// </summary>
	private MatchInst 						MyMatch = null;
	private TeamInst 						OpposingTeam = null;
	[HideInInspector]
	public LeagueInst						MyInst = null;
	
	private List<UILeagueBoardItem> 		m_item_list = new List<UILeagueBoardItem>();
	
	/// <summary>
	/// Player lists keyed by team instance id, holding at most one list per team. Two entries are
	/// half of the condition for enabling the enter button.
	/// </summary>
	private Dictionary<int, PlayerInstData> CurPlayerInstData = new Dictionary<int, PlayerInstData>();
	
	protected override void Awake()
	{
		base.Awake();
		
		CommonLocal.Instance.PlayBgMusic(0);
		
		if (null != UILabelLeagueName)
		{
			UILabelLeagueName.gameObject.SetActive(false);
		}
		for (int i=0; i<UILabelRewardList.Count; ++i)
		{
			UILabelRewardList[i].gameObject.SetActive(false);
		}
		
		// Stays disabled until OnGetTeamInst or OnGetPlayerListByTeam sees all of both teams'
		// data.
		SetButtonStatus(UIButtonEnterGame, false);
		
		if (MyTeam != null)
		{
			TribeInfoParser.SubmitGetCurLeagueInst(MyTribe.ID, OnGetLeagueInst);
		}
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	private void OnGetLeagueInst(LeagueInst inst)
	{
		if (inst != null)
		{
			MyInst = inst;
			// Stored on the tribe because OnDoReturn and the reward screen look the league up
			// again through this id.
			MyTribe.LeagueInstID = MyInst.ID;
			Main.Instance.ChangeBGTexture(BGTextureEnum.match, MyInst.Grade);
			
			LeagueRankInfoParser.SubmitGetLeagueRankList(MyTribe.ID, MyInst.ID, OnGetLeagueRankList);
			CommonLocal.DebugLog(LogLevel.Log, "OnGetLeagueInst, " + inst.ID + ", Grade = " + inst.Grade + ", CurRound = " + inst.CurRound);
			ShowLeagueInfo(inst);
			if (inst.MyState == LeagueStateEnum.AfterRound && inst.CurRound == inst.Rounds - 1)  // last round
			{
				UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUILeagueReward);
			}
			else if (inst.CurRound == MyTribe.Day || inst.CurRound==MyTribe.Day+7)
			{
				// Reached when the round equals the tribe's day or that day plus seven, e.g. Day 3
				// fetches for round 3 or 10. Any other round shows the go-next-day screen.
				LeagueInfoParser.SubmitGetCurMatchInst(MyTribe.ID, MyInst.ID, OnGetCurMatch);
			}
			else
			{		
				UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIGoNextDay);		
			}
			
			TribeInfoParser.SubmitTriggerStory(MyTribe.ID, OnTriggerStory);
		}
	}
	
	private void OnTriggerStory(int storyid)
	{
		if (storyid > 0)
		{
			UIManger.Instance.ShowStoryBoard(storyid);
		}
	}
	
	private void OnGetLeagueRankList(LeagueRankInstData lrdata)
	{
		if (lrdata != null)
		{
			if (lrdata.DataList != null)
			{
				CommonLocal.DebugLog(LogLevel.Log, "OnGetLeagueRankList, list = " + lrdata.DataList.Count);
			}
			CreatItem(lrdata);
		}
	}
	
	public void OnClickEnterMatch()
	{
		if (MyMatch == null)
		{
			LeagueInfoParser.SubmitGetCurMatchInst(MyTribe.ID, MyInst.ID, OnGetCurMatch);
		}
		else
		{
			PlayerInstData pdata = PlayerInfo.Instance.GetPlayerListByTeam(MyTeam.ID, false);
			// Uses the team's locally held players. With no list or fewer than five players, the
			// confirm dialog leads to scouting instead of the match.
			if (pdata != null && pdata.DataList.Count >= 5)
			{
				if (TeamInfo.Instance.CheckMatchValid(MyTeam.ID) == true)
				{
					AccountInfo.CurMatchInstID = MyMatch.ID;
					if (MyMatch.MyState == MatchStateEnum.Init)
					{
				        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIMatchPrepare);
					}
					else if (MyMatch.MyState == MatchStateEnum.Prepare)
					{
						UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIMatchTalk);
					}
					else if (MyMatch.MyState == MatchStateEnum.End)
					{
						UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIMatchResult);
					}
					else
					{
						// A match in play that already has a winner is ended on the server first,
						// and OnDoReturn then opens the result screen.
						if (MyMatch.Winner > 0)
						{
							MatchInfoParser.SubmitEndMatch(MyMatch.LeagueInstID, MyMatch.ID, OnDoReturn);
						}
						else
						{
				        	UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIMatchMain);
						}
					}
					CommonLocal.DebugLog(LogLevel.Log, "OnGetCurMatch, State = " + MyMatch.MyState);
				}
				else
				{
					UIConfirmDlg ui = UIManger.Instance.ShowConfirmOneDlg(Localization.Get("NotEnoughPlayer"), Localization.Get("NotEnoughPlayerContent"));
					ui.OnUIConfirmDlgClose = OnConfirmGotoFormation;
				}
			}
			else
			{
				UIConfirmDlg ui = UIManger.Instance.ShowConfirmOneDlg(Localization.Get("NotEnoughPlayer"), Localization.Get("NeedToScout"));
				ui.OnUIConfirmDlgClose = OnConfirmGotoScout;
			}
		}
	}
	
	
	public void OnClickLeagueList()
	{
		Main.Instance.OnClickLeagueList();
	}
	
	private void OnDoReturn(MatchInst inst)
	{
		LeagueInst linst = LeagueInfo.Instance.GetInst(MyTribe.ID, MyTribe.LeagueInstID);
		if (inst != null && linst != null) {
			// Reports completion as grade and round, e.g. grade 2 and round 5 give "2.5". The
			// result screen opens even when either lookup is null.
			DCLevels.complete(linst.Grade + "." + inst.Round.ToString ());
		}
		
		UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIMatchResult);
	}
	
	private void OnConfirmGotoScout(UIBase ui, bool confirm)
	{
		UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Scout);
	}
	
	private void OnConfirmGotoFormation(UIBase ui, bool confirm)
	{
		UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Home);
	}
	
	
	private void OnGetCurMatch(MatchInst inst)
	{
		MyMatch = inst;
		OpposingTeam = null;
		CurPlayerInstData.Clear();
		if (inst != null)
		{
			// Each team comes from the cache if present, otherwise from a request, and its player
			// list is requested in every case. Both responses feed the button check.
			for (int i=0; i<MyMatch.TeamList.Count; ++i)
			{
				int team_id = MyMatch.TeamList[i];
				TeamInst tinst = TeamInfo.Instance.GetInst(team_id);
				if (tinst == null)
				{
					TeamInfoParser.SubmitGetInst(team_id, OnGetTeamInst);
				}
				else OnGetTeamInst(tinst);
				
				PlayerInfoParser.SubmitGetPlayerListByTeam(team_id, true, OnGetPlayerListByTeam);
			}
		}
		
	}
	
	private void OnGetTeamInst(TeamInst inst)
	{
		// Only a team other than our own becomes the opponent. The button is enabled here when
		// both player lists came in before the opponent.
		if (inst != null && MyTeam != null && MyTeam.ID != inst.ID)
		{
			OpposingTeam = inst;
			
			if (CurPlayerInstData.Count == 2)
			{
				SetButtonStatus(UIButtonEnterGame, true);
			}
		}
	}
	
	private void OnGetPlayerListByTeam(PlayerInstData pidata)
	{
		// Empty lists and later lists for an already stored team are ignored, so a team with no
		// players never counts toward the two needed.
		if (pidata != null && pidata.DataList.Count > 0)
		{
			if (CurPlayerInstData.ContainsKey(pidata.TeamInstID) == false)
			{
				CurPlayerInstData[pidata.TeamInstID] = pidata;
				
				if (CurPlayerInstData.Count == 2 && MyTeam != null && OpposingTeam != null)
				{
					SetButtonStatus(UIButtonEnterGame, true);
				}
			}
		}
	}
	
	
	private void ShowLeagueInfo(LeagueInst inst)
	{
		if (inst != null)
		{
			if (null != UILabelLeagueName)
			{
				UILabelLeagueName.gameObject.SetActive(true);
				// CurRound is zero-based, so CurRound 2 is shown as round 3.
				UILabelLeagueName.text = inst.Name + string.Format(Localization.Get("LeagueData"), inst.CurRound+1);
			}
			
			if (null != MyLeagueProgressBar)
			{
				// E.g. CurRound 2 with 10 rounds gives (2+1)/10 = 0.3.
				float pct = (float)(inst.CurRound+1) / inst.Rounds;
				MyLeagueProgressBar.value = pct;
			}
			
			PriroNex.Common.LocalData.LeagueData data = PriroNex.Common.LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(inst.Grade);
			if (data != null)
			{
				// Labels are shown only up to the shorter of the two lists. Labels beyond the
				// money list stay hidden from Awake.
				for (int i=0; i<data.TopMoneyList.Count; ++i)
				{
					if (UILabelRewardList.Count > i)
					{
						UILabelRewardList[i].gameObject.SetActive(true);
						UILabelRewardList[i].text = data.TopMoneyList[i].ToString();
					}
				}
			}
		}
	}
	
	private void CreatItem(LeagueRankInstData lrdata)
	{
    	if ((null != PrefabLeagueItem) && (null != RootLeague) && lrdata.DataList != null)
    	{
			for (int i = 0; i < m_item_list.Count; ++i)
			{
        		Object.Destroy(m_item_list[i].gameObject);
			}
        	m_item_list.Clear();
			
			UILeagueBoardItem target = null;
        	for (int i=0; i<lrdata.DataList.Count; ++i)
        	{
            	GameObject obj = CommonLocal.CreateObject(PrefabLeagueItem, RootLeague);
            	UILeagueBoardItem item = obj.GetComponent<UILeagueBoardItem>();
            	item.Create(this, lrdata.DataList[i]);
            	m_item_list.Add(item);
				
				// Remembers our team's row for centering. If no row matches, target stays null and
				// nothing is centered.
				if (lrdata.DataList[i].TeamInstID == MyTeam.ID)
				{
					target = item;
				}
        	}
			RootLeague.GetComponent<UIGrid>().repositionNow = true;
			// The coroutine waits 0.1 seconds after asking the grid to reposition, so the rows are
			// placed before the view centers on ours.
			StartCoroutine(WaiteToCenter(0.1f, target));
		}
	}
	
	IEnumerator WaiteToCenter(float delay, UILeagueBoardItem item)
	{
		yield return new WaitForSeconds(delay);
		if (null != item)
		{
			UICenterOnChild center = RootLeague.GetComponent<UICenterOnChild>();
			if (null != center)
			{
				center.CenterOn(item.transform);
			}
		}
	}
}
