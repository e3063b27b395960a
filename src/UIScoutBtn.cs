/*
 * Runs one scout-type button. Create fills its labels from a ScoutData entry and remembers the
 * board that owns it. A click checks the tribe's grade, power and money before asking the server
 * to create a scout of that type, and on success the owning board switches to the new scout's
 * panel.
 */
using UnityEngine;

using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Control;
using PriroNex.Model;
using Newtonsoft.Json;

public class UIScoutBtn : MonoBehaviour
{
    private UIScoutBoard MyOwner;
    private ScoutData MyData;

    public UILabel UILabelMoney = null;
    public UILabel UILabelName = null;
    public UILabel UILabelLocked = null;
    public UILabel UILabelConsume = null;
    public void Create(UIScoutBoard owner, ScoutData sdata)
    {
        MyOwner = owner;
        MyData = sdata;

        
        if (UILabelName != null)
        {
            UILabelName.text = MyData.Name;
        }

        if (UILabelMoney != null)
        {
            UILabelMoney.text = CommonLocal.GetCurrencyString(MyData.Money);
        }

        if (UILabelLocked != null)
        {
            // The lock label shows only while the tribe's grade is below the type's required
            // grade, for example grade 2 against a required 3.
            UILabelLocked.gameObject.SetActive(AccountInfo.MyTribe.Grade < MyData.Grade);
            UILabelLocked.text = string.Format(Localization.Get("UnlockGrade"), MyData.Grade);
        }

        if (null != UILabelConsume)
        {
            UILabelConsume.text = "x"+MyData.Power.ToString();
        }
    }

    public void OnClickCreateScout()
    {
        // Checks are made in order grade, power, money, and only the first shortfall is reported.
        if(AccountInfo.MyTribe.Grade >= MyData.Grade)
        {
            if (AccountInfo.MyTribe.Power >= MyData.Power)
            {
                if (AccountInfo.MyTribe.Money >= MyData.Money)
                {
                    // The request is sent with AccountInfo.TribeInstID, while the checks above
                    // read AccountInfo.MyTribe.
                    ScoutInfoParser.SubmitCreateScoutInst(AccountInfo.TribeInstID, MyData.ID, OnCreateScout);
                }
                else
                {
                    UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Money);
                }
            }
            else
            {
                UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Power);
            }

        }
        else
        {
            UIManger.Instance.BeginWarning(string.Format(Localization.Get("UpTribeToUnLock"), MyData.Grade));
        }
    }

    void OnCreateScout(ScoutInst inst)
    {
        if (inst != null)
        {
            if (MyOwner != null)
            {
                // With an owner, the board itself swaps to the scout panel, and a non-empty player
                // list is announced with its count; without an owner, the scout main UI is
                // reopened instead.
                MyOwner.OnGetCurScout(inst);

                if (inst.PlayerList != null && inst.PlayerList.Count > 0)
                {
                    UIManger.Instance.BeginWarning(string.Format(Localization.Get("ScoutPlayerCount"), inst.PlayerList.Count));
                }
            }
            else
            {
                UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Scout);
            }

            DCEvent.onEvent("招募", MyData.Name);
        }
        else
        {
            // A null reply is only logged and sends no analytics event.
            CommonLocal.DebugLog(LogLevel.Log, "OnCreateScout Failed!!!");
        }
    }
}
