/*
 * Runs login as a state machine. A device login yields a token and user ID, the token is validated
 * on the game server to get a tribe ID, session and server time, and the tribe instance is then
 * fetched. Each successful step advances m_login_state and resets m_last_timetick, and a failed
 * step leaves the state as the previous step set it. Update repeats the current step once two
 * seconds pass without progress. After the tribe arrives, a click opens the story board for an
 * unnamed tribe or loads the main scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZeroFormatter;

public class Login : MonoBehaviour {
	public GameObject UILayer;
	public GameObject PrefabCommon;
	public GameObject ClickToContinue;
	public UILabel UILabelTips;
	LoginStateEnum m_login_state;
	long m_last_timetick;
	
	public GameObject PrefabUIStoryOpenBoard;
	UIStoryOpenBoard m_storyopenboard;

	void Awake() {
		if (this.ClickToContinue != null) {
			this.ClickToContinue.SetActive (false);
		}
		if (UILabelTips != null) {
			UILabelTips.text = Localization.Get("Loading");
		}
		m_last_timetick = System.DateTime.Now.Ticks;
		DCAgent.setReportMode(DCReportMode.DC_AFTER_LOGIN);
	}

	void Start () {
		// The next line dereferences CommonLocal.Instance, so it must already exist, either from
		// an earlier scene or from this prefab.
		if (PrefabCommon != null && CommonLocal.Instance == null) {
			GameObject.Instantiate (PrefabCommon);
		}
		PriroNex.Common.CommonManager.Instance.IsServer = false;
		CommonLocal.Instance.UILayer = this.UILayer;
		CommonLocal.Instance.PlayBgMusic(0);
		bool forCreateTest = false;
		// The published-data flag is set only on Android and iPhone players; editor and desktop
		// runs load with it cleared.
		bool forPublish = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		PriroNex.Common.LocalDataReader.InitialDatas(forCreateTest, forPublish);
		LoginWithDevice ();
	}


	/// <summary>
	/// The state goes back to None and the timer restarts on each send. Update therefore sends this
	/// request again every two seconds until OnLoginWithDevice moves the state on, and a reply
	/// slower than two seconds also sees a repeat.
	/// </summary>
	void LoginWithDevice() {
		m_last_timetick = System.DateTime.Now.Ticks;
		CommonLocal.DebugLog (LogLevel.Log, "LoginWithDevice = " + CommonLocal.DeviceUniqueIdentifier);
		m_login_state = LoginStateEnum.None;
		ActionParam _args = new ActionParam ();
		_args ["IMEI"] = CommonLocal.DeviceUniqueIdentifier;
		ActionCommon.RequestAccountServer (HandlerEnum.LoginIMEI, _args, OnLoginWithDevice);
		if (UILabelTips != null) {
			UILabelTips.text = Localization.Get("ConnectAccount");
		}
	}

	void OnLoginWithDevice(string result) {
		CommonLocal.DebugLog (LogLevel.Log, "Login.OnLoginWithDevice, result = " + result);
		// JsonUtility fills the nested classes by field name. A reply without a Data object leaves
		// the state at None, so Update retries.
		LoginResult login_result = JsonUtility.FromJson<LoginResult> (result);
		if (login_result != null && login_result.Data != null) {
			AccountInfo.Token = login_result.Data.Token;
			AccountInfo.UserID = login_result.Data.UserID;
			m_login_state = LoginStateEnum.LoginAccount;
			m_last_timetick = System.DateTime.Now.Ticks;
			DoValidToken ();
		} else {
			m_login_state = LoginStateEnum.None;
		}
	}

	void DoValidToken() {
		m_last_timetick = System.DateTime.Now.Ticks;
		CommonLocal.DebugLog (LogLevel.Log, "DoValidToken");
		ActionParam _args = new ActionParam ();
		_args ["Token"] = AccountInfo.Token;
		NetWriter.SetUrl (CommonLocal.Instance.GameURL);
		Net.Instance.Send (1001, OnCallbackValidToken, _args,true);

		if (UILabelTips != null) {
			UILabelTips.text = Localization.Get("ValidToken");
		}
	}

	void OnCallbackValidToken(ActionResult result) {
		// A tribe ID of zero or below is treated as no tribe. That keeps the state at
		// LoginAccount, so Update validates the token again every two seconds.
		int tribeid = (int)result["TribeInstID"];
		if (tribeid > 0) {
			m_login_state = LoginStateEnum.ValidToken;
			m_last_timetick = System.DateTime.Now.Ticks;
			AccountInfo.TribeInstID = tribeid;
			AccountInfo.SessionID = (string)result["SessionID"];
			// CurTime is parsed with the current culture and stored as an OLE Automation date, a
			// double that counts days.
			PriroNex.Common.CommonManager.Instance.CurDateTimeOA = DateTime.Parse((string)result["CurTime"]).ToOADate();
			DoGetTribeInst ();
		} else {
			m_login_state = LoginStateEnum.LoginAccount;
			CommonLocal.DebugLog (LogLevel.Log, "OnCallbackValidToken, NO TRIBE!!!");
		}
	}

	void DoGetTribeInst() {
		m_last_timetick = System.DateTime.Now.Ticks;
		CommonLocal.DebugLog (LogLevel.Log, "OnCallbackValidToken, tribeid = " + AccountInfo.TribeInstID);
		TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, OnGetTribeInst);
		if (UILabelTips != null) {
			UILabelTips.text = Localization.Get("GetTribeInst");
		}
	}

	/// <summary>
	/// The analytics calls below read AccountInfo.MyTribe rather than tribeinst, so MyTribe must be
	/// set by the time this callback runs.
	/// </summary>
	void OnGetTribeInst(PriroNex.Model.TribeInst tribeinst) {
		if (tribeinst != null) {
			m_login_state = LoginStateEnum.GetTribeInst;
			m_last_timetick = System.DateTime.Now.Ticks;
			if (UILabelTips != null) {
				UILabelTips.text = string.Empty;
			}
			CommonLocal.DebugLog (LogLevel.Log, "OnGetTribeInst, Name = " + tribeinst.Name);

			if (ClickToContinue != null) {
				ClickToContinue.SetActive (true);
			}
            
            DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", "TapTap");
			DCAccount.login(AccountInfo.TribeInstID.ToString(), "0");
			DCAccount.setAccountType(DCAccountType.DC_Registered);
			DCAccount.setLevel(AccountInfo.MyTribe.Grade);
			DCAccount.setGameServer("0");
			Debug.Log("DCAccount.login : " + AccountInfo.TribeInstID.ToString());
			DCCoin.setCoinNum(AccountInfo.MyTribe.Diamond, "Diamond");
			DCCoin.setCoinNum(AccountInfo.MyTribe.Money, "Money");
		} else {
			m_login_state = LoginStateEnum.ValidToken;
			CommonLocal.DebugLog (LogLevel.Log, "OnGetTribeInst, NO TRIBE!!!");
		}
	}

	/// <summary>
	/// A tribe without a name always gets the story board. A named tribe loads the main scene only
	/// in the GetTribeInst state and within the timeout. Without a tribe, a click restarts login
	/// only from the LoginAccount state.
	/// </summary>
	public void OnClickContinue() {
		if (AccountInfo.MyTribe != null) {
			if (string.IsNullOrEmpty(AccountInfo.MyTribe.Name)) {
				ShowStoryOpenBoard();
			} else if (m_login_state == LoginStateEnum.GetTribeInst) {
				if (!CheckTimeOut()) {
					if (ClickToContinue != null) {
						ClickToContinue.SetActive (false);
					}
					CommonLocal.Instance.LoadMain (false);
				}
			}
		} else {
			if (m_login_state == LoginStateEnum.LoginAccount) {
				LoginWithDevice ();
			}
		}
	}

	/// <summary>
	/// Ticks are 100 ns units. A difference of 25,000,000 ticks divided by TicksPerSecond
	/// (10,000,000) gives 2.5 seconds.
	/// </summary>
	double GetLastSecs() {
		double last_secs = (System.DateTime.Now.Ticks - m_last_timetick) / (double)TimeSpan.TicksPerSecond;
		return last_secs;
	}

	bool CheckTimeOut() {
		// The timer was last reset when the tribe arrived, so a click 61 seconds later restarts
		// login instead of loading the main scene.
		bool is_timeout = GetLastSecs () > 60;
		if (is_timeout) {
			LoginWithDevice ();
		}
		return is_timeout;
	}

	/// <summary>
	/// GetTribeInst is the resting state, and Update does nothing there.
	/// </summary>
	void Update () {
		if (m_login_state == LoginStateEnum.None) {
			double last_secs = GetLastSecs ();
			if (last_secs > 2) {
				LoginWithDevice ();
			}
		} else if(m_login_state == LoginStateEnum.LoginAccount) {
			double last_secs = GetLastSecs ();
			if (last_secs > 2) {
				DoValidToken ();
			}
		} else if(m_login_state == LoginStateEnum.ValidToken) {
			double last_secs = GetLastSecs ();
			if (last_secs > 2) {
				DoGetTribeInst ();
			}
		}
	}

	/// <summary>
	/// Shape of the account server's login reply; only Data.Token and Data.UserID are read here.
	/// </summary>
	[Serializable]
	public class LoginResult {
		public int StateCode;
		public string StateDescription;
		public string Vesion;
		public string Handler;
		public ResultData Data;

		[Serializable]
		public class ResultData {
			public string PassportId;
			public int UserID;
			public string Token;
			public bool IsGuest;
			public int UserType;
		}
	}
	[Serializable]
	public class LoginData {
		public int StateCode;
		public string StateDescription;
		public string Vesion;
		public string Handler;
		public ResultData Data;

		[Serializable]
		public class ResultData {
			public string PassportId;
			public string Password;
		}
	}

	/// <summary>
	/// Creates the board at most once and returns the cached component after that. It returns null
	/// when the prefab or CommonLocal's UILayer is missing.
	/// </summary>
	public UIStoryOpenBoard ShowStoryOpenBoard() {
		if (PrefabUIStoryOpenBoard != null && m_storyopenboard == null) {
			GameObject parent_obj = CommonLocal.Instance.UILayer;
			if (PrefabUIStoryOpenBoard != null && parent_obj != null) {
				GameObject uiobj = CommonLocal.CreateObject(PrefabUIStoryOpenBoard, parent_obj);
				m_storyopenboard = uiobj.GetComponent<UIStoryOpenBoard>();
			}
		}
		return m_storyopenboard;
	}

	#region ZeroFormatter Test
	/// <summary>
	/// ZeroFormatter needs marked classes with virtual properties. The Index values fix each
	/// member's place in the binary layout, so changing an index changes the format.
	/// </summary>
	[ZeroFormattable]
	public class TestMe {
		[Index(1)]
		public virtual List<TestObj> Datas { get; set; } 
	}

	[ZeroFormattable]
	public class TestObj {
		[Index(1)]
		public virtual int ID { get; set; }
		[Index(2)]
		public virtual int League { get; set; }
		[Index(3)]
		public virtual int Type { get; set; }
		[Index(4)]
		public virtual string Name { get; set; }
	}
	#endregion

	/// <summary>
	/// States are listed in the order the steps happen, but the code only tests them for equality,
	/// so their order has no effect.
	/// </summary>
	public enum LoginStateEnum {
		None,
		LoginAccount,
		ValidToken,
		GetTribeInst,
		GotoMain
	}
}
