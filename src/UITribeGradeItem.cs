/*
 * One grade row in the club upgrade list. Create decides once whether the upgrade is allowed,
 * fills in the labels and greys the icon when it is not. OnClickUpgrade either submits the upgrade
 * or opens the money shortage dialog. A non-null reply records an event and returns to the home
 * screen.
 */
using UnityEngine;

using PriroNex.Model;
using static PriroNex.Common.LocalData;

public class UITribeGradeItem : UIItemBase {

    public UILabel UILabelMoney;
    public UILabel UILabelFans;

    private TribeGradeGrowthData MyData = null;

    private bool m_can_do = true;

    public void Create (TribeGradeGrowthData tgdata) {
        this.MyData = tgdata;

        // The row's grade must be at least the club's grade, and fans and money must meet both
        // needs. At grade 3 with 5000 fans, a grade-4 row needing 4000 fans passes only if the
        // money is also enough.
        m_can_do = (MyData.Grade >= MyTribe.Grade && 
                        MyTribe.Fans >= MyData.NeedFans &&
                        MyTribe.Money >= MyData.NeedMoney);

        if (UILabelName != null) {
            UILabelName.text = tgdata.Name;
        }

        if (UILabelGrade != null) {
            UILabelGrade.text = tgdata.Grade.ToString();
        }

        if (UISpriteIcon != null && !string.IsNullOrEmpty(tgdata.Icon)) {
            UISpriteIcon.spriteName = tgdata.Icon;
            // The colour is set only when the row has an icon name.
            UISpriteIcon.color = (m_can_do) ? Color.white : Color.gray;
        }

        if (UILabelMoney != null) {
            UILabelMoney.text = CommonLocal.GetCurrencyString(tgdata.NeedMoney);
        }

        if (UILabelFans != null) {
            UILabelFans.text = CommonLocal.GetTenThousandString(tgdata.NeedFans);
        }
    }

    public void OnClickUpgrade () {
        if (m_can_do) {
            if (TryDoSubmit("OnClickUpgrade")) {
                TribeInfoParser.SubmitUpgradeTribe(MyTribe.ID, MyData.Grade, this.OnTribeUpgrade);
            }
        }
        else {
            // This money dialog opens whichever of the three conditions failed.
            UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Money, false);
        }
    }

    void OnTribeUpgrade (TribeInst inst) {
        if (inst != null) {
            DCEvent.onEvent("升级俱乐部", inst.Grade.ToString());
        }
        // Runs after the event is logged and before the screen changes.
        FinishSubmit("OnClickUpgrade");

        if (inst != null) {
            UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Home);
        }
    }
}
