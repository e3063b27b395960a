/*
 * Button for one business activity. Create fills the labels from BussinessData and compares the
 * tribe's grade with the activity's required Grade, hiding money and fans while locked.
 * OnClickCreateInst checks grade, power and money again before asking the server to start an
 * instance. OnCreateBussiness hands a started instance to the owning board, or opens the business
 * main UI when there is no owner.
 */
using UnityEngine;
using static PriroNex.Common.LocalData;
using PriroNex.Model;

public class UIBussinessBtn : MonoBehaviour {
	public UILabel UILabelLocked;
	public UILabel UILabelMoney;
	public UILabel UILabelName;
	public UILabel UILabelFans;
	public UILabel UILabelConsume;

	private UIBussinessBoard MyOwner;

	private BussinessData MyData;

	public void Create(UIBussinessBoard owner, BussinessData bdata){
		MyOwner = owner;
		MyData = bdata;
		
		if(UILabelName != null){
			UILabelName.text = MyData.Name;
		}

		// Locked while the tribe's grade is below the required one, e.g. grade 3 against a
		// required 5.
		bool locked = AccountInfo.MyTribe.Grade < MyData.Grade;

		if(UILabelMoney != null){
			if(locked){
				UILabelMoney.gameObject.SetActive(false);
			}else{
				UILabelMoney.gameObject.SetActive(true);
				string bstr = CommonLocal.GetCurrencyString(MyData.Money);
				// Positive Money is income and gets a "+"; negative is a cost and turns red; zero
				// shows blue with no sign.
				UILabelMoney.text = MyData.Money > 0 ? "+" + bstr : bstr;
				UILabelMoney.color = MyData.Money < 0 ? Color.red : Color.blue;
			}
		}

		if(UILabelLocked != null){
			UILabelLocked.gameObject.SetActive(locked);
			// Set even when the label is hidden, because OnClickCreateInst shows this same text as
			// the warning.
			UILabelLocked.text = string.Format(Localization.Get("UnlockGrade"), MyData.Grade);
		}

		if(null != UILabelFans){
			if(locked){
				UILabelFans.gameObject.SetActive(false);
			}else{
				UILabelFans.gameObject.SetActive(true);
				UILabelFans.text = "+" + MyData.Fans.ToString();
			}
		}

		if(null != UILabelConsume){
			UILabelConsume.text = "x" + MyData.Power.ToString();
		}
	}

	public void OnClickCreateInst(){
		if(AccountInfo.MyTribe.Grade < MyData.Grade){
			if(null != UILabelLocked){
				UIManger.Instance.BeginWarning(UILabelLocked.text);
			}
			return;
		}

		// Starting an activity needs at least 1 power.
		if(AccountInfo.MyTribe.Power < 1){	// 没体力了
			
			UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Power);

			return;
		}

		// Negative Money is a cost: Money of -500 needs at least 500 in the tribe, while zero or
		// positive Money skips the check.
		if(MyData.Money >= 0 || AccountInfo.MyTribe.Money >= -MyData.Money){
			BussinessInfoParser.SubmitCreateBussinessInst(AccountInfo.TribeInstID, MyData.ID, OnCreateBussiness);
		}else{	// 没钱的话，应该弹出提示，参考体力
			UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Money);
		}

	}

	// -------------------我是分割线-------------------

	void OnCreateBussiness(BussinessInst inst){
		// A null reply means nothing was started, so the UI stays as it is.
		if(inst != null){
			if(MyOwner != null){
				MyOwner.OnGetCurBussiness(inst);
			}else{
				UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Bussiness);
			}
			DCEvent.onEvent("商务活动", MyData.Name);
		}
	}
}
