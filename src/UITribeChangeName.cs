/*
 * A dialog for renaming the player's club. Awake fills the input with the current name and caps it
 * at 10 characters. OnClickConfirm trims the text, ignores empty input, runs CommonManager's
 * length check and validation with the value 5, and submits the name. OnChangeName judges the
 * reply by comparing the club name in it with the name held before the submit.
 */
using UnityEngine; 

using PriroNex.Model;
using PriroNex.Common;

public class UITribeChangeName : UIBase {

    public UIInput UIInputName;

    public UILabel UILabelTips;

    private string m_org_name = string.Empty;

    protected override void Awake() {
        base.Awake();

        if (UIInputName != null) {
            UIInputName.value = MyTribe.Name;
            UIInputName.characterLimit = 10;
        }
    }

    public void OnClickConfirm () {

        // Saved when confirming, so the reply can be compared with the name held before the
        // request.
        m_org_name = MyTribe.Name;
        if (UIInputName != null) {
            string txt = UIInputName.value.Trim();
            if (!string.IsNullOrEmpty(txt)) 
            {
                //检查长度
                if (!CommonManager.Instance.CheckStringLength(ref txt, 5))
                {
                    // The same localized text is passed as both arguments.
                    UIManger.Instance.ShowConfirmOneDlg(Localization.Get("NameTooLong"), Localization.Get("NameTooLong"));
                }
                else {
                    txt = CommonManager.Instance.CheckStringValidate(txt, 5);

                    if (TryDoSubmit("OnClickConfirm"))
                    {
                        TribeInfoParser.SubmitChangeTribeName(MyTribe.ID, txt, this.OnChangeName);
                    }
                }
            }
        }
    }

    void OnChangeName (TribeInst inst) {
        FinishSubmit("OnClickConfirm");
        // No club, or an unchanged name, in the reply means the server rejected the new one.
        if (inst == null || inst.Name.CompareTo(m_org_name) == 0) {
            if (UILabelTips != null) {
                UILabelTips.text = Localization.Get("TribeNameNotValid");
            }
        }
        else {
            // A club that already had a name just goes back. One that had none opens the main menu
            // and closes this dialog.
            if (!string.IsNullOrEmpty(m_org_name))
            {
                OnClickReturn();
            }
            else {
                Main.Instance.ShowMenuAndDialog();
                CloseUI(true);
            }
        }
    }
}
