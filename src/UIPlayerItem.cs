/*
 * Fills one player row or card and handles the actions on it. Each Create overload records who
 * owns the item (a generic screen, a formation screen or a scout item) and the player's ids, plus
 * the scout's ids for the scout variant, then calls UpdateInfo; the match variant also shows kills
 * and the MVP mark. MyInst and MyScoutInst look the instances up in the PlayerInfo and ScoutInfo
 * caches on every access instead of holding them. UpdateInfo writes only to the labels, sliders
 * and sprites assigned in the prefab. Signing, firing and the info panel go through UIManger and
 * the parser submit calls.
 */
using UnityEngine;
using PriroNex.Control;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;

public class UIPlayerItem : UIItemBase
{
	public UILabel UILabelStarPlayer;
	public UILabel UILabelIntel;
	public UILabel UILabelReaction;
	public UILabel UILabelTeamwork;
	public UILabel UILabelGrowth;
	public UILabel UILabelFans;
	public UILabel UILabelStar;
	public UILabel UILabelSalary;
	public UILabel UILabelSign;
	public UILabel UILabelFireFee;
	public UILabel UILabelShareReward;
	public UILabel UILabelPosition;
	public UILabel UILabelWin;
	public UILabel UILabelMvp;
	public UILabel UILabelKill;
	public UIButton UIBtnFire;
    public UISlider UISliderBP;
    public GameObject MvpObj;
    public System.Collections.Generic.List<UIPositionClass> PosClassList;
    public System.Collections.Generic.List<UISprite> StarList;
    public System.Collections.Generic.List<UISlider> UISliderAttribList;

	private int m_instid;
	private int m_personid;
	/// <summary>
	/// Looked up again on each use by the stored team id and player id; an item created with a null
	/// player has both keys set to 0.
	/// </summary>
	public PlayerInst MyInst { get {return PlayerInfo.Instance.GetInst(m_personid, m_instid); } }

	private int m_scoutinstid;
	private int m_scoutpersonid;
    private ScoutInst MyScoutInst { get { return ScoutInfo.Instance.GetInst(m_scoutpersonid, m_scoutinstid); } }
	
	private UIScoutItem MyScoutItem;
    private UIFormation MyFormation;

    private UIPlayerInfo m_playerinfo;

	public void Create (UIBase owner, PlayerInst inst, MatchInst match)
	{
		MyOwner = owner;
		m_personid = inst != null ? inst.TeamInstID : 0;
		m_instid = inst != null ? inst.ID : 0;
		
		UpdateInfo();
        if (UILabelKill != null)
        {
            int kill = 0;
            // A player missing from PlayerKill keeps the 0 that TryGetValue leaves on a miss.
            if (match.PlayerKill != null)
            {
                match.PlayerKill.TryGetValue(MyInst.ID, out kill);
            }
            UILabelKill.text = kill.ToString();
        }
        if (MvpObj != null)
        {
            MvpObj.SetActive(match.MVPs.Contains(m_instid));
        }
	}

	public void Create (UIBase owner, PlayerInst inst)
	{
		MyOwner = owner;
		m_personid = inst != null ? inst.TeamInstID : 0;
		m_instid = inst != null ? inst.ID : 0;
		
		UpdateInfo();
	}
    
    public void Create(UIFormation owner, PlayerInst inst)
    {
        MyFormation = owner;
        m_personid = inst != null ? inst.TeamInstID : 0;
        m_instid = inst != null ? inst.ID : 0;

        UpdateInfo();
    }

    public override void SetCurrent(bool current)
    {
        base.SetCurrent(current);
        UpdateAtrriUpTip(current);
    }

    /// <summary>
    /// While this item is current, each attribute whose multiplier for the player's position
    /// exceeds 1 is shown in red; when it stops being current, all four return to white.
    /// </summary>
    public void UpdateAtrriUpTip(bool current)
    {
        if (current)
        {
            if (MyInst != null)
            {
                PositionAttribData posattrib = LocalDataManager.Instance.DataBank.PositionAttribDB.GetDataByKey(MyInst.Position);
                if (posattrib != null)
                {
                    if (posattrib.AttIntel > 1f && UILabelIntel != null)
                    {
                        UILabelIntel.color = Color.red;
                    }
                    if (posattrib.AttReaction > 1f && UILabelReaction != null)
                    {
                        UILabelReaction.color = Color.red;
                    }
                    if (posattrib.AttGrowth > 1f && UILabelGrowth != null)
                    {
                        UILabelGrowth.color = Color.red;
                    }
                    if (posattrib.AttTeamwork > 1f && UILabelTeamwork != null)
                    {
                        UILabelTeamwork.color = Color.red;
                    }
                }
            }
        }
        else
        {
            if (null != UILabelIntel)
            {
                UILabelIntel.color = Color.white;
            }
            if (null != UILabelReaction)
            {
                UILabelReaction.color = Color.white;
            }
            if (null != UILabelGrowth)
            {
                UILabelGrowth.color = Color.white;
            }
            if (null != UILabelTeamwork)
            {
                UILabelTeamwork.color = Color.white;
            }
        }
    }

    public void OnClickOnPosition()
    {
        if (MyFormation != null)
        {
            MyFormation.ChangePlayerPosition(MyInst);
        }
    }

	/// <summary>
	/// The scout variant also keeps the scout's id and tribe id, which OnClickSign needs to name
	/// the scout instance when signing.
	/// </summary>
	public void Create (UIScoutItem owner, ScoutInst scoutinst, PlayerInst inst)
	{
		MyScoutItem = owner;
		m_personid = inst != null ? inst.TeamInstID : 0;
		m_instid = inst != null ? inst.ID : 0;
    	m_scoutinstid = scoutinst != null ? scoutinst.ID : 0;
		m_scoutpersonid = scoutinst != null ? scoutinst.TribeInstID : 0;
		
		UpdateInfo();
	}
	
	
	// 更新界面
	private void UpdateInfo()
	{
        if (UILabelName != null)
        {
            UILabelName.text = MyInst.Name;
        }
        if (null != UILabelStarPlayer)
        {
            UILabelStarPlayer.gameObject.SetActive(MyInst.IsStar);
        }
        if (UILabelIntel != null)
        {
            UILabelIntel.text = MyInst.AttIntel.ToString();
        }
        if (UILabelReaction != null)
        {
            UILabelReaction.text = MyInst.AttReaction.ToString();
        }
        if (UILabelGrowth != null)
        {
            UILabelGrowth.text = MyInst.AttGrowth.ToString();
        }
        if (UILabelTeamwork != null)
        {
            UILabelTeamwork.text = MyInst.AttTeamwork.ToString();
        }
        if (UISliderAttribList.Count > 0)
        {
            // Each of the four attribute bars is scaled to a quarter of the overall maximum, e.g.
            // a maximum of 400 gives 100 per bar, so an attribute of 50 fills half; the bars go in
            // the order intel, reaction, growth, teamwork.
            float max = CommonManager.Instance.MyCommonData.MaxPlayerAttribs / 4f;
            UISliderAttribList[0].value = MyInst.AttIntel / max;
            UISliderAttribList[1].value = MyInst.AttReaction / max;
            UISliderAttribList[2].value = MyInst.AttGrowth / max;
            UISliderAttribList[3].value = MyInst.AttTeamwork / max;
        }
        if (UILabelSalary != null)
        {
            UILabelSalary.text = CommonLocal.GetCurrencyString(MyInst.Salary);
        }
        if (UILabelShareReward != null)
        {
            UILabelShareReward.text = CommonLocal.GetCurrencyString(MyInst.GetShareTransferReward());
        }
        if (UILabelSign != null)
        {
            UILabelSign.text = CommonLocal.GetCurrencyString(MyInst.GetBaseSignFee());
        }
        if (UILabelFireFee != null)
        {
            UILabelFireFee.text = CommonLocal.GetCurrencyString(MyInst.GetFireFee());
        }
        if (UILabelFans != null)
        {
            UILabelFans.text = MyInst.GetBaseFans().ToString();
        }
        if (UILabelStar != null)
        {
            PlayerStarData starData = LocalDataManager.Instance.DataBank.PlayerStarDB.GetDataByKey(MyInst.Star);
            UILabelStar.text = starData.Name;
        }
        if (UILabelPosition != null)
        {
            UILabelPosition.gameObject.SetActive(MyInst.Position > 0);
            string posstr = MyInst.Position > 0 ? Localization.Get("Position" + MyInst.Position) : string.Empty;
            UILabelPosition.text = posstr;
        }
        if (UILabelWin != null)
        {
            // Win rate rounded up to one decimal: 2 wins in 3 games give 666.67, ceiling 667,
            // shown as 66.7%; with no games played it shows 0%.
            UILabelWin.text = (MyInst.Total > 0 ? System.Math.Ceiling(1000f * MyInst.Wins / MyInst.Total) / 10d : 0d).ToString() + "%";
        }
        if (UILabelMvp != null)
        {
            UILabelMvp.text = MyInst.MVPs.ToString();
        }
        if (UISliderBP != null)
        {
            // The position bar is the player's total attributes for the current position over the
            // overall maximum.
            int bp = PlayerInfo.Instance.GetTotalAttribsByPosition(MyInst, MyInst.Position);
            float per = bp / (float)CommonManager.Instance.MyCommonData.MaxPlayerAttribs;
            UISliderBP.value = per;
        }
        if (StarList.Count > 0)
        {
            // The base BP fraction is capped at 1 and scaled to 0 to 5 stars, e.g. 0.74 gives 3.7,
            // so three stars are fully on and the fourth is shown with fillAmount 0.7.
            float star = MyInst.GetBaseBP(false) / (float)CommonManager.Instance.MyCommonData.MaxPlayerAttribs;
            if (star > 1f)
            {
                star = 1f;
            }
            star *= 5f;
            int starint = (int)Mathf.Floor(star);
            float starfloat = star - starint;
            for (int i = 0; i < StarList.Count; i++)
            {
                StarList[i].gameObject.SetActive(starint > i);
            }
            if (starfloat > 0)
            {
                StarList[starint].gameObject.SetActive(true);
                StarList[starint].fillAmount = starfloat;
            }
        }
        // Position class entry i describes position i + 1.
        for (int i = 0; i < PosClassList.Count; i++)
        {
            PosClassList[i].Create(MyInst, i + 1);
        }
	}
	
	/// <summary>
	/// Adds one kill to the number currently shown; text that does not parse counts as 0, so it
	/// becomes 1.
	/// </summary>
	public void UpdataKillNum()
	{
		if (UILabelKill != null)
		{
			int killnum = 0;
			string numstr = UILabelKill.text;
			int.TryParse(numstr, out killnum);
			killnum++;
			UILabelKill.text = killnum.ToString();
		}
		
	}
	
	/// <summary>
	/// Acts only for players not already on the tribe's team, and only when money covers the base
	/// sign fee; otherwise the not-enough-money prompt appears.
	/// </summary>
	public void OnClickSign()
	{
		if (MyInst.TeamInstID != AccountInfo.MyTribe.TeamInstID)
		{
			if (base.MyTribe.Money >= MyInst.GetBaseSignFee())
			{
				if(TryDoSubmit("OnClickSign"))
				{
					ScoutInfoParser.SubmitSignPlayer(AccountInfo.TribeInstID, MyScoutInst.ID, MyInst.ID, OnSignPlayer);
				}
			}
			else
			{
				UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Money, false);
			}
		}
	}

	void OnSignPlayer(PlayerInst inst)
	{
		// Signing counts as done when the returned player belongs to the tribe's team. The team is
		// then fetched again, and the player is removed from the scout list, or the home screen
		// opens when there is no scout item.
		FinishSubmit("OnClickSign");
		
		if (inst.TeamInstID == AccountInfo.MyTribe.TeamInstID)
		{
			TeamInfoParser.SubmitGetInst(AccountInfo.MyTribe.TeamInstID, OnGetTeamInst);
			if (MyScoutItem != null)
			{
				MyScoutItem.RemovePlayerItem(inst.ID);
			}
			else
			{
				UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Home);
			}
		}
		else
		{
			CommonLocal.DebugLog(LogLevel.Log, "SubmitJoinTribe Error!");
		}
	}

	void OnGetTeamInst(TeamInst inst)
	{
	}

	
	public void OnClickFire()
	{
		UIManger.Instance.ShowFirePlayer(MyOwner, MyInst);
	}

    public void OnClickInfo()
    {
        // The panel is kept so OnDestroy can close it together with this item.
        m_playerinfo = UIManger.Instance.ShowPlayerInfo(MyOwner, MyInst);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Closes the info panel opened from this item so it does not outlive it.
        if (m_playerinfo != null)
        {
            m_playerinfo.CloseUI(true);
        }
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
} 
