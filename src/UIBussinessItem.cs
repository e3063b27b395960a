/*
 * Shows one business instance and drives it to its end. Only the tribe and instance IDs are
 * stored; MyInst re-reads the instance from BussinessInfo on each access, while m_local_state
 * holds the client's view of its state. While that state is Start, Update refreshes the countdown
 * four times a second, and a countdown that reaches zero submits a go-back automatically. The
 * player can end early by paying diamonds after a confirm dialog, and finishing shows the rewards
 * dialog.
 */
using UnityEngine;
using static PriroNex.Common.LocalData;
using PriroNex.Common;
using PriroNex.Model;
using PriroNex.Control;

public class UIBussinessItem : UIItemBase {
	public UILabel UILabelMoney;
	public UILabel UILabelFans;
	public UILabel UILabelFansTitle;
	public UIRemainTime RemainTime;
	public UILabel UILabelTotalTime;
	
	public UIButton UIBtnGoBack;
	public UIButton UIBtnShowResult;
	public UIButton UIBtnFinish;

	public GameObject ResultRoot;

	/// <summary>
	/// Leaving Start stops the tick loop; it is set to Back right after the automatic go-back so
	/// that request goes out once.
	/// </summary>
	private BussinessStateEnum m_local_state;
	/// <summary>
	/// Seconds left, 0 outside Start; it drives the go-back button and the diamond cost.
	/// </summary>
	private float m_remain_time = 0;
	
	private int m_instid = 0;
	private int m_personid = 0;

	private BussinessData MyData;

	protected override void Awake(){
		base.Awake();

		if(ResultRoot != null){
			ResultRoot.SetActive(false);
		}

		if(UIBtnFinish != null){
			UIBtnFinish.gameObject.SetActive(false);
		}
		
		if(UIBtnGoBack != null){
			UIBtnGoBack.gameObject.SetActive(false);
		}
		
		if(UIBtnShowResult != null){
			UIBtnShowResult.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Looked up again on every access so it follows BussinessInfo's latest copy; it can be null.
	/// </summary>
	public BussinessInst MyInst{
		get{
			return BussinessInfo.Instance.GetInst(m_personid, m_instid);
		}
	}

	public void Create(BussinessInst inst){
		m_personid = inst != null ? inst.TribeInstID : 0;
		m_instid = inst != null ? inst.ID : 0;

		// Static activity data is found through the instance's ProtoID.
		MyData = LocalDataManager.Instance.DataBank.BussinessDB.GetDataByKey(MyInst.ProtoID);

		m_local_state = MyInst.MyState;

		if(UILabelName != null){
			UILabelName.text = MyData.Name;
		}

		UpdateStatus();
	}

	void UpdateStatus(){

		// Reset first so any state other than Start shows no countdown and no go-back button.
		m_remain_time = 0f;

		if(m_local_state == BussinessStateEnum.Start){
			m_remain_time = CommonManager.Instance.GetRemainTime(MyInst.CreateTime, MyInst.TotalTime);

			// 再次验证，自动返回
			if(m_remain_time <= 0){
				// Time has run out, so the go-back is requested without diamonds.
				BussinessInfoParser.SubmitGoBack(MyTribe.ID, MyInst.ID, false, OnGoBack);
				m_local_state = BussinessStateEnum.Back;
			}
		}

		if(RemainTime != null){
			RemainTime.gameObject.SetActive(m_remain_time > 0);
			RemainTime.Create(m_remain_time, MyData.TotalTime);
		}

		if(UILabelTotalTime != null){
			UILabelTotalTime.text = CommonLocal.GetTimeStringBySeconds(MyInst.TotalTime, true);
		}
		
		if(UILabelMoney != null){
			UILabelMoney.gameObject.SetActive(MyData.Money > 0);
			UILabelMoney.text = CommonLocal.GetCurrencyString(MyData.Money);
		}
		
		if(UILabelFans != null){
			UILabelFans.gameObject.SetActive(MyData.Fans != 0);
			UILabelFans.text = MyData.Fans.ToString();
			UILabelFans.color = MyData.Fans > 0 ? Color.blue : Color.red;
		}

		if(UILabelFansTitle != null){
			UILabelFansTitle.text = MyData.Fans > 0 ? Localization.Get("AddFans") : Localization.Get("ReduceFans");
		}

		if(UIBtnShowResult != null){
			UIBtnShowResult.gameObject.SetActive(m_local_state == BussinessStateEnum.Back);
		}

		if(UIBtnGoBack != null){
			UIBtnGoBack.gameObject.SetActive(m_remain_time > 0);
		}
	}

	float m_tick_time = 0f;

	protected override void Update(){

		base.Update();

		if(MyInst != null && m_local_state == BussinessStateEnum.Start){
			m_tick_time += Time.deltaTime;
			
			// Refreshes every quarter second rather than every frame; the accumulator restarts
			// after each refresh.
			if(m_tick_time >= 0.25){
				UpdateStatus();

				m_tick_time = 0;
			}

		}
	}

	public void OnClickGoBack(){
		if(MyInst != null && m_remain_time > 0){
			// 计算所需钻石数
			int diamond = CommonManager.Instance.ConvertTimeToDiamond(m_remain_time);
			// A cost of 0 diamonds needs no confirmation, so the go-back is submitted at once.
			if(diamond > 0){
				UIConfirmDlg ui = UIManger.Instance.ShowConfirmDlg(string.Empty, string.Format(Localization.Get("FinishBussinessUseDiamond"), diamond));
				ui.OnUIConfirmDlgClose = OnUIConfirmDlgClose;
			}else{
				BussinessInfoParser.SubmitGoBack(AccountInfo.TribeInstID, MyInst.ID, true, OnGoBack);
			}
		}
	}

	void OnUIConfirmDlgClose(UIConfirmDlg ui, bool confirm){
		// Detached first so a reused dialog no longer calls back into this item.
		ui.OnUIConfirmDlgClose = null;

		if(confirm){
			// 重新获取下砖石数量，如果不足则让他进砖石商店
			// 够的话继续使用砖石
			if(AccountInfo.MyTribe.Diamond >= CommonManager.Instance.ConvertTimeToDiamond(m_remain_time)){
				BussinessInfoParser.SubmitGoBack(AccountInfo.TribeInstID, MyInst.ID, true, OnGoBack);
			}else{
				UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Diamond);
			}
		}
	}

	void OnGoBack(BussinessInst inst){
		if(inst != null){
			// The IDs come from the server's reply, then the state is re-read and the view
			// redrawn.
			m_personid = inst != null ? inst.TribeInstID : 0;
			m_instid = inst != null ? inst.ID : 0;

			m_local_state = MyInst.MyState;
			
			UpdateStatus();

			DCEvent.onEvent("商务活动结束", MyData.Name);
		}
	}

	public void OnClickFinish(){
		if(MyInst != null){
			// Finishing is allowed once the server state is Finish or the countdown has reached
			// zero.
			if(MyInst.MyState == BussinessStateEnum.Finish || m_remain_time <= 0){
				// The same key is released by FinishSubmit at the start of OnFinishBussiness, so
				// the pair brackets one request.
				if(TryDoSubmit("OnClickFinish")){
					BussinessInfoParser.SubmitFinishBussiness(AccountInfo.TribeInstID, MyInst.ID, OnFinishBussiness);
				}
			}
		}
	}

	void OnFinishBussiness(System.Collections.Generic.Dictionary<int, int> rewards){
		FinishSubmit("OnClickFinish");

		if(rewards != null && rewards.Count > 0){
			// The local copy is marked Finish at once instead of waiting for a refresh.
			MyInst.State = (int)BussinessStateEnum.Finish;

			if(ResultRoot != null){
				ResultRoot.SetActive(true);
			}
			
			if(UIBtnGoBack != null){
				UIBtnGoBack.gameObject.SetActive(false);
			}
			
			if(UIBtnShowResult != null){
				UIBtnShowResult.gameObject.SetActive(false);
			}
			
			if(UIBtnFinish != null){
				UIBtnFinish.gameObject.SetActive(true);
			}

			// 直接显示奖励界面，玩家领取后，回到活动列表
			UIManger.Instance.ShowGetReward(rewards);
		}
	}

	public void OnClickClose(){
		// Closing returns to the business main UI.
		UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Bussiness);
	}
}
