using UnityEngine;
using PriroNex.Control;
using PriroNex.Model;

/// <summary>
/// The club's card: name, grade, money, diamonds, power and fans, shown again whenever the club
/// cache takes a new copy of the player's club; from it the club is upgraded and the fan rank
/// list is opened.
/// </summary>
public class UITribeInfo : UIBase
{
    public UILabel UILabelName;
    public UILabel UILabelGrade;
    public UILabel UILabelMoney;
    public UILabel UILabelDiamond;
    public UILabel UILabelPower;
    public UILabel UILabelFans;

    protected override void Start()
    {
        base.Start();
        TribeInfo.OnTribeUpdateInst += OnTribeUpdateInst;
        OnTribeUpdateInst(MyTribe);
    }

    protected override void OnDestroy()
    {
        TribeInfo.OnTribeUpdateInst -= OnTribeUpdateInst;
        base.OnDestroy();
    }

    public void OnClickUpgrade()
    {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIUpgradeTribe);
    }

    public void OnClickRankList()
    {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIRankList);
    }

    void OnTribeUpdateInst(TribeInst inst)
    {
        // Other clubs pass through the same cache; only the player's own is shown.
        if (inst == null || inst.ID != AccountInfo.TribeInstID)
        {
            return;
        }
        if (UILabelName != null)
        {
            UILabelName.text = inst.Name;
        }
        if (UILabelGrade != null)
        {
            UILabelGrade.text = inst.Grade.ToString();
        }
        if (UILabelMoney != null)
        {
            UILabelMoney.text = CommonLocal.GetCurrencyString(inst.Money);
        }
        if (UILabelDiamond != null)
        {
            UILabelDiamond.text = inst.Diamond.ToString();
        }
        if (UILabelPower != null)
        {
            UILabelPower.text = inst.Power.ToString();
        }
        if (UILabelFans != null)
        {
            UILabelFans.text = inst.Fans.ToString();
        }
    }
}
