/*
 * Dialog for dismissing one player, either by paying a fee or by sharing. On either path, a player
 * who holds a position (Position above 0) needs a confirmation first, then the fire request is
 * submitted. A successful reply refreshes the owning UIPlayerList, if there is one, and closes the
 * dialog. In the editor, a share counts as a success straight away.
 */
using UnityEngine;
using static PriroNex.Common.LocalData;
using PriroNex.Common;
using PriroNex.Model;
using PriroNex.Control;

public class UIFirePlayer : UIBase {
	public UIPlayerItem MyItem;

	private PlayerInst MyInst;

	private UIPlayerList m_playerlist;

	// 创建界面，伴随选手信息
	public void Create(UIBase owner, PlayerInst inst){
		// 起码传递必要的队伍信息
		this.Create(owner);
		
		MyInst = inst;
		
		// 角色
		m_playerlist = owner as UIPlayerList;

		// 选手信息
		if(MyItem != null){
			MyItem.Create(null, MyInst);
		}
	}

	public void OnClickFireWithMoney(){
		if(MyInst.Position > 0){
			UIConfirmDlg ui = UIManger.Instance.ShowConfirmDlg(Localization.Get("FireTitle"), Localization.Get("FireOnPositionContent"));

			ui.OnUIConfirmDlgClose = OnConfirmFire;
		}else{
			DoFire();
		}
	}

	void OnConfirmFire(UIConfirmDlg ui, bool confirm){
		if(confirm){
			DoFire();
		}
	}

	void DoFire(){
		// The fee is checked against the tribe's money before anything is sent; a shortfall opens
		// the not-enough-money prompt.
		if(MyTribe.Money >= MyInst.GetFireFee()){
			if(TryDoSubmit("DoFire")){
				// true marks the paid path; the share path passes false.
				PlayerInfoParser.SubmitFirePlayer(MyInst.TeamInstID, MyInst.ID, true, OnFirePlayer);
				DCEvent.onEvent("解约选手", "强制");
			}
		}else{
			UIManger.Instance.ShowNotEnoughtProduct(ProductTypeEnum.Money);
		}
	}

	void OnFirePlayer(TeamInst team){
		FinishSubmit("DoFire");

		if(team != null){
			if(m_playerlist != null){
				m_playerlist.UpdatePlayerList();
			}

			CloseUI();
		}
	}

	public void OnClickShare(){
		DCEvent.onEvent("解约选手", "分享");

		if(MyInst.Position > 0){
			UIConfirmDlg ui = UIManger.Instance.ShowConfirmDlg(Localization.Get("FireTitle"), Localization.Get("FireOnPositionContent"));
			
			ui.OnUIConfirmDlgClose = OnConfirmShare;
		}else{
			DoShare();
		}
	}
	
	void OnConfirmShare(UIConfirmDlg ui, bool confirm){
		if(confirm){
			DoShare();
		}
	}

	void DoShare(){
		// The Windows and macOS editors have no share step, so success is simulated.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor){
			OnShareCallback(true);
		}else{

			if(ShareManager.Instance != null){
				ShareManager.Instance.DoShare(ShareReasonEnum.ShareFirePlayer, OnShareCallback);
			}else{
				CommonLocal.DebugLog(LogLevel.Log, "ShareManager.Instance is NULL!!!");
			}
		}
	}

	void OnShareCallback(bool success){
		if(success){
			// 分享，解约选手
			PlayerInfoParser.SubmitFirePlayer(MyInst.TeamInstID, MyInst.ID, false, OnFirePlayer);
		}
	}
}
