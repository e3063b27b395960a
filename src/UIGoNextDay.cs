/*
 * Shows the end-of-day money summary and drives the move to the next day. Awake hides every action
 * group and zeroes the labels. Start fills the income and expense breakdowns from the tribe's
 * IncomeFlows and OutcomeFlows, then requests the team's player list. OnGetPlayerList adds base
 * salaries, works out the weekly balance and the money left after paying them, and picks which
 * action groups to show. The next-day, downgrade and share buttons all end in OnGoNextDay, which
 * either opens the tribe upgrade screen or asks the server for a story; OnTriggerStory then shows
 * that story or returns to the match screen.
 */
using UnityEngine;
using System.Collections.Generic;
using PriroNex.Model;
using PriroNex.Control;
using PriroNex.Common;
using static PriroNex.Common.LocalData;

public class UIGoNextDay : UIBase
{
    public UILabel UILabelMoney;
    public UILabel UILabelPlayerSalary;
    public UILabel UILabelScout;
    public UILabel UILabelUpTribe;
    public UILabel UILabelOutOther;
    public UILabel UILabelOutTotal;
    public UILabel UILabelMatchWinReward;
    public UILabel UILabelMatchOtherReward;
    public UILabel UILabelBusiniess;
    public UILabel UILabelInOther;
    public UILabel UILabelInTotal;
    public UILabel UILabelRemain;
    public UILabel UILabelInOutWeek;

    public GameObject PaySalaryRoot;
    public GameObject ShareRoot;
    public GameObject DowngradeRoot;
    public GameObject OtherRoot;
    public GameObject BussinessRoot;
    public GameObject ReplayRoot;

    /// <summary>
    /// Running sums shared by Start and OnGetPlayerList: Start adds every flow entry, then the
    /// callback adds salaries to the outgoing sum, so both totals are complete only once the player
    /// list has arrived.
    /// </summary>
    private int m_in_total = 0;
    private int m_out_total = 0;

    protected override void Awake()
    {
        base.Awake();
        // Every action group starts hidden and every figure starts at zero or empty, so nothing
        // can be acted on until OnGetPlayerList decides from the salary result.
        if (PaySalaryRoot != null)
        {
            PaySalaryRoot.SetActive(false);
        }
        if (ShareRoot != null)
        {
            ShareRoot.SetActive(false);
        }
        if (DowngradeRoot != null)
        {
            DowngradeRoot.SetActive(false);
        }
        if (OtherRoot != null)
        {
            OtherRoot.SetActive(false);
        }
        if (BussinessRoot != null)
        {
            BussinessRoot.SetActive(false);
        }
        if (null != ReplayRoot)
        {
            ReplayRoot.SetActive(false);
        }
        if (UILabelMoney != null)
        {
            UILabelMoney.text = MyTribe.Money.ToString();
        }
        if (UILabelPlayerSalary != null)
        {
            UILabelPlayerSalary.text = string.Empty;
        }
        if (UILabelScout != null)
        {
            UILabelScout.text = "0";
        }
        if (UILabelUpTribe != null)
        {
            UILabelUpTribe.text = "0";
        }
        if (UILabelOutOther != null)
        {
            UILabelOutOther.text = "0";
        }
        if (UILabelOutTotal != null)
        {
            UILabelOutTotal.text = "0";
        }
        if (UILabelMatchWinReward != null)
        {
            UILabelMatchWinReward.text = "0";
        }
        if (UILabelMatchOtherReward != null)
        {
            UILabelMatchOtherReward.text = "0";
        }
        if (UILabelBusiniess != null)
        {
            UILabelBusiniess.text = "0";
        }
        if (UILabelInOther != null)
        {
            UILabelInOther.text = "0";
        }
        if (UILabelInTotal != null)
        {
            UILabelInTotal.text = "0";
        }
        if (UILabelRemain != null)
        {
            UILabelRemain.text = string.Empty;
        }
    }

    protected override void Start()
    {
        base.Start();
        // Match win, other match and business income each get their own label; any other key
        // except Remain is folded into the Other figure, while every entry is added to m_in_total.
        if (MyTribe.IncomeFlows != null)
        {
            int other = 0;
            foreach (KeyValuePair<int, int> pair in MyTribe.IncomeFlows)
            {
                if (pair.Key == (int)EMoneyLogTypeEnum.MatchWin) // matchwin
                {
                    if (null != UILabelMatchWinReward)
                    {
                        UILabelMatchWinReward.text = pair.Value.ToString();
                    }
                }
                else if (pair.Key == (int)EMoneyLogTypeEnum.MatchOther) // match
                {
                    if (null != UILabelMatchOtherReward)
                    {
                        UILabelMatchOtherReward.text = pair.Value.ToString();
                    }
                }
                else if (pair.Key == (int)EMoneyLogTypeEnum.Busniess) // busniess
                {
                    if (null != UILabelBusiniess)
                    {
                        UILabelBusiniess.text = pair.Value.ToString();
                    }
                }
                else
                {
                    if (pair.Key != (int)EMoneyLogTypeEnum.Remain) // sum for other
                    {
                        other += pair.Value;
                    }
                }
                m_in_total += pair.Value;
            }
            if (null != UILabelInOther)
            {
                UILabelInOther.text = other.ToString();
            }
        }
        // Same split for spending: scout and tribe upgrade are shown on their own, and the
        // remaining keys except Remain go to Other.
        if (MyTribe.OutcomeFlows != null)
        {
            int other = 0;
            foreach (KeyValuePair<int, int> pair in MyTribe.OutcomeFlows)
            {
                if (pair.Key == (int)EMoneyLogTypeEnum.Scout) // scout
                {
                    if (null != UILabelScout)
                    {
                        UILabelScout.text = pair.Value.ToString();
                    }
                }
                else if (pair.Key == (int)EMoneyLogTypeEnum.UpgradeTribe)
                {
                    if (null != UILabelUpTribe)
                    {
                        UILabelUpTribe.text = pair.Value.ToString();
                    }
                }
                else
                {
                    if (pair.Key != (int)EMoneyLogTypeEnum.Remain) // sum for other
                    {
                        other += pair.Value;
                    }
                }
                m_out_total += pair.Value;
            }
            if (null != UILabelOutOther)
            {
                UILabelOutOther.text = other.ToString();
            }            
        }
        // The outgoing total is not written here because salaries are added only when the player
        // list comes back.
        if (null != UILabelInTotal)
        {
            UILabelInTotal.text = m_in_total.ToString();
        }
        // Salaries come from the server's player list, so the balance and the choice of actions
        // wait on this callback.
        PlayerInfoParser.SubmitGetPlayerListByTeam(MyTribe.TeamInstID, false, OnGetPlayerList);
	}
	
	/// <summary>
	/// Sums each player's base salary; a null result leaves every action group hidden and the
	/// outgoing total at zero.
	/// </summary>
	void OnGetPlayerList(PlayerInstData pidata)
	{
		if (pidata != null)
		{
			int total = 0;
            for (int i = 0; i < pidata.DataList.Count; i++)
            {
                PlayerInst pinst = pidata.DataList[i];
                total += pinst.GetBaseSalary();
            }
            m_out_total += total;
            if (null != UILabelInOutWeek)
            {
                // Weekly balance, e.g. income 1200 and outgoings 300 plus salaries 800 give 100,
                // shown in blue; a negative result is shown in red.
                int inout = m_in_total - m_out_total;
                UILabelInOutWeek.text = inout.ToString();
                UILabelInOutWeek.color = inout >= 0 ? new Color(0, 181 / 255f, 1f) : Color.red;
            }
            if (null != UILabelOutTotal)
            {
                UILabelOutTotal.text = m_out_total.ToString();
            }
            // Remain subtracts only salaries from current money, e.g. money 500 and salaries 800
            // give -300, which switches the panel to the debt actions below.
            int remain = MyTribe.Money - total;
            if (UILabelRemain != null)
            {
                UILabelRemain.text = remain.ToString();
                UILabelRemain.color = remain >= 0 ? new Color(0, 181 / 255f, 1f) : Color.red;
            }

            if (null != UILabelPlayerSalary)
            {
                UILabelPlayerSalary.text = total.ToString();
            }           
            // With remain at zero or above, only the pay-salary group is visible.
            if (PaySalaryRoot != null)
            {
                PaySalaryRoot.SetActive(remain >= 0);
            }
            if (OtherRoot != null)
            {
                OtherRoot.SetActive(remain < 0);
            }
            // For a negative remain: if the no-money share has not been used yet, share and
            // business are offered; once it has, a tribe above grade 1 is offered downgrade
            // instead of business, and a grade 1 tribe gets business only. Other and replay show
            // for any negative remain.
            bool hasshare = MyTribe.HasShareEvent(ShareEventEnum.NoMoney);
            bool showshare = remain < 0 && !hasshare;
            bool showdowngrade = remain < 0 && !showshare && MyTribe.Grade > 1;
            if (ShareRoot != null)
            {
                ShareRoot.SetActive(showshare);
            }
            if (DowngradeRoot != null)
            {
                DowngradeRoot.SetActive(showdowngrade);
            }
            if (BussinessRoot != null)
            {
                BussinessRoot.SetActive(remain < 0 && !showdowngrade);
            }
            if (null != ReplayRoot)
            {
                ReplayRoot.SetActive(remain < 0);
            }
		}	
	}

    public void OnClickGoNextDay()
    {
        // "OnClick" is shared with the downgrade and share buttons, so only one of these requests
        // can be in flight at a time.
        if(TryDoSubmit("OnClick"))
        {
            TribeInfoParser.SubmitGoNextDay(MyTribe.ID, OnGoNextDay);
        }
    }
	
	/// <summary>
	/// Shared callback for the next-day, downgrade and share submissions; the submit lock is
	/// released before the null check, so a null reply does not keep the buttons blocked.
	/// </summary>
	void OnGoNextDay(TribeInst inst)
	{
		FinishSubmit("OnClick");
		if (inst != null)
		{
            // Looks up the next grade's requirements. When fans and money both reach them, the
            // upgrade screen opens and the story request waits until it closes; otherwise the
            // story is requested at once. With no entry for the next grade, no upgrade is offered.
            TribeGradeGrowthData tribegg = LocalDataManager.Instance.DataBank.TribeGradeGrowthDB.GetDataByKey(MyTribe.Grade + 1);
            if (tribegg != null && MyTribe.Fans >= tribegg.NeedFans && MyTribe.Money >= tribegg.NeedMoney)
            {
                UIBase ui = UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIUpgradeTribe);
                ui.OnTheUIBaseOpenClose = OnUpgradeTribeUIOpenClose;
            }
            else
            {
                TribeInfoParser.SubmitTriggerStory(MyTribe.ID, OnTriggerStory);
            }
		}
		else
		{
			CommonLocal.DebugLog(LogLevel.Log, "OnFinalResult Error!!!");
		}
	}

    void OnUpgradeTribeUIOpenClose(UIBase ui, bool isopen)
    {
        // Only the close event moves the flow on to the story request.
        if (!isopen)
        {
            TribeInfoParser.SubmitTriggerStory(MyTribe.ID, OnTriggerStory);
        }
    }

    void OnTriggerStory(int storyid)
    {
        // A positive id is a story to show; zero or less goes straight to the match screen.
        if (storyid > 0)
        {
            UIManger.Instance.ShowStoryBoard(storyid);
        }
        else
        {
            UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Match);
        }
    }

    public void OnClickDowngrade()
    {
        if (TryDoSubmit("OnClick"))
        {
            TribeInfoParser.SubmitDownGradeToPayDebt(MyTribe.ID, OnGoNextDay);
        }
    }

    public void OnClickShare()
    {
        // Does nothing once the no-money share has been used. In the Unity editor the real share
        // step is skipped and treated as a success.
        if (!MyTribe.HasShareEvent(ShareEventEnum.NoMoney))
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                OnShareCallback(true);
            }
            else
            {
                ShareManager.Instance.DoShare(ShareReasonEnum.ShareBroke, OnShareCallback);
            }
        }        
    }

    private void OnShareCallback(bool success)
    {
        // Submits only after a successful share and only if no other OnClick request is in flight.
        if (success && TryDoSubmit("OnClick"))
        {
            TribeInfoParser.SubmitShareToPayDebt(MyTribe.ID, OnGoNextDay);
        }
    }

	public void OnClickTable()
	{
		UIManger.Instance.ShowRunTable(false);
    }

    public void OnClickBussiness()
    {
        UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Bussiness);
    }

    public void OnClickFirePlayer()
    {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIPlayerList);
    }

    public void OnClickRePlay()
    {
        // Replay asks for confirmation first; the tribe is deleted only if the dialog closes with
        // confirm.
        UIConfirmDlg uicdlg = UIManger.Instance.ShowConfirmDlg(string.Empty, Localization.Get("Confirm") + Localization.Get("RestartGame") + "？");
        uicdlg.OnUIConfirmDlgClose = OnUIConfirmDlgClose;
    }

    void OnUIConfirmDlgClose(UIConfirmDlg ui, bool confirm)
    {
        // Unhooks the handler so a later close of the same dialog does not call back here again.
        ui.OnUIConfirmDlgClose = null;
        if (confirm)
        {
            OnClickDeleteMe();
        }
    }

    public void OnClickDeleteMe()
    {
        // Deletes the tribe on the server; on success OnDeleteTribeCallback returns to the login
        // scene.
        TribeInfoParser.SubmitDeleteInst(AccountInfo.TribeInstID, OnDeleteTribeCallback);
    }

    void OnDeleteTribeCallback(bool ret)
    {
        if (ret)
        {
            CommonLocal.Instance.LoadLogin();
        }
    }
}
