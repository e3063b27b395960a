/*
 * Fills one team's row on the league board: rank, points and two counts derived from the board's
 * current round. The team name follows once the team is found in the cache or fetched, and the row
 * turns green when it is the board's own team.
 */
using UnityEngine;
using PriroNex;
using PriroNex.Control;
using PriroNex.Model;

public class UILeagueBoardItem : UIItemBase {

	public UILabel UILabelRank;
	public UILabel UILabelTeam;
	public UILabel UILabelScore;
	public UILabel UILabelWin;
	public UILabel UILabelLose;
	
	[HideInInspector]
	public LeagueRankInst	MyInst = null;
	[HideInInspector]
	public UILeagueBoard 	MyLeagueBoard = null;
	
	protected override void Awake()
	{
		base.Awake();
		// The team label stays hidden until OnGetTeamInst has a name to show.
		if (null != UILabelTeam)
		{
			UILabelTeam.gameObject.SetActive(false);
		}
	}
	
	public void Create(UILeagueBoard owner, LeagueRankInst inst)
	{
		MyLeagueBoard = owner;
		MyInst = inst;
		if (MyInst != null)
		{
			if (null != UILabelRank)
			{
				UILabelRank.text = MyInst.Rank.ToString();
			}
			if (null != UILabelScore)
			{
				UILabelScore.text = MyInst.Point.ToString();
			}
			if (null != MyLeagueBoard && MyLeagueBoard.MyInst != null)
			{
				if (null != UILabelWin)
				{
					// Shows points over CurRound minus points, e.g. Point 4 at CurRound 6 gives
					// "4/2".
					UILabelWin.text = MyInst.Point.ToString() + "/"
						+ (MyLeagueBoard.MyInst.CurRound - MyInst.Point).ToString();
				}
				if (null != UILabelLose)
				{
					UILabelLose.text = string.Format(Localization.Get("WinLoseTimes"), 
						(MyLeagueBoard.MyInst.CurRound - MyInst.Point));
				}
			}
			
			// A cached team fills the label at once. Otherwise the label fills when the request
			// returns.
			TeamInst tinst = TeamInfo.Instance.GetInst(MyInst.TeamInstID);
			if (tinst == null)
			{
				TeamInfoParser.SubmitGetInst(MyInst.TeamInstID, OnGetTeamInst);
			}
			else OnGetTeamInst(tinst);
		}
	}
	
	private void OnGetTeamInst(TeamInst inst)
	{
		if (inst != null)
		{
			if (null != UILabelTeam)
			{
				UILabelTeam.gameObject.SetActive(true);
				UILabelTeam.text = string.Format(Localization.Get("TeamName"), inst.Name);
			}
			if (null != MyLeagueBoard && MyLeagueBoard.MyTeam != null && null != UISpriteBG)
			{
				UISpriteBG.color = (MyLeagueBoard.MyTeam.ID == inst.ID) ? Color.green : Color.white;
			}
		}
	}
}
