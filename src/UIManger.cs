/*
 * Central singleton that builds UI prefabs under the common UI layer, gives each one a rising ID
 * and tracks what is open. UIBase open and close events feed OnUIBaseOpenClose, which keeps
 * pop-ups in an ID map and other screens on a stack. OnUIBaseAwake gives each new screen panel
 * depths above everything already shown and places the one shared dark mask. Most Show methods
 * keep one instance per dialog kind in a field, and either reuse it or close it before making a
 * new one. CreateMainUI holds the current main screen plus the prefab before it, so ReturnPrevUI
 * can step back one screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using PriroNex;
using static PriroNex.Common.LocalData;
public class UIManger : MonoBehaviour {

	#region ui base callback
	/// <summary>
	/// Raised by CreateUI for each screen whose DoEvent is set, after its ID has been assigned.
	/// </summary>
	public delegate void DgtOnUIContentOpened( UIBase ui );
	public static DgtOnUIContentOpened OnUIContentOpened;

	/// <summary>
	/// Raised by ShowTopMainUI after a top menu screen is built; such a screen has already raised
	/// OnUIContentOpened through CreateUI.
	/// </summary>
	public delegate void DgtOnUITopMenuOpened( UIBase ui );
	public static DgtOnUITopMenuOpened OnUITopMenuOpened;
	#endregion

	#region 弹出框

	public GameObject PrefabUIMaskDark;
	public GameObject PrefabUIWarningDlg;
	public GameObject PrefabUIPopCountdown;
	public GameObject PrefabUICommonPopInfo;
	public GameObject PrefabUICommonPopInfoTwo;
	/// <summary>
	/// Open pop-ups keyed by UI ID; opening the same ID again overwrites the entry, and closing
	/// removes it.
	/// </summary>
	private Dictionary<int, UIBase> m_uipop_list = new Dictionary<int, UIBase>();
	#endregion

	#region ui界面堆栈

	/// <summary>
	/// Open non-pop screens with the newest on top; the top entry decides where the mask goes and
	/// what depth the next screen gets.
	/// </summary>
	private Stack<UIBase> m_uiform_stack = new Stack<UIBase>();

	public Stack<UIBase> UIFormStack { get { return m_uiform_stack; } }

	public int CurUIFormCount { get { return m_uiform_stack.Count; } }

	#endregion

	#region  随时出现和消失的ui
	public GameObject PrefabUIButtonClickAnimation;
	#endregion

	#region UI内容区域
	public enum MainUIEnum
	{
		None = -1,
		Match = 0,// 比赛
		Scout = 1,// 选秀
		Bussiness = 2,//商城
		Live = 3,// 直播
		Home = 4,// 首页
		Work=5,//招聘
	}



	#endregion

	#region 通用界面

	/// <summary>
	/// Set by the first Awake only; any later copy destroys its own game object.
	/// </summary>
	public static UIManger Instance;
	public GameObject PrefabUIMessageMarqueeBoard;
	void Awake()
	{
		// A duplicate returns before subscribing, so only the kept instance handles UIBase events.
		// The duplicate's OnDestroy still runs, but removing a handler that was never added leaves
		// the events unchanged.
		if( Instance == null ) 
		{ 
			Instance = this; 
			GameObject.DontDestroyOnLoad( this.gameObject ); 
		} 
		else 
		{ 
			GameObject.Destroy( this.gameObject ); 
			return; 
		}
		
		UIBase.OnUIBaseOpenClose += OnUIBaseOpenClose;
		UIBase.OnUIBaseAwake += OnUIBaseAwake;

		// IDs start from 1 because CreateUI pre-increments this counter.
		m_last_id = 0;
	}
	void OnDestroy()
	{
		UIBase.OnUIBaseOpenClose -= OnUIBaseOpenClose;
		UIBase.OnUIBaseAwake -= OnUIBaseAwake;
	}
	public void ShowMessageMarqueeBoard()
	{
		this.CreateUI(PrefabUIMessageMarqueeBoard);
	}
	#endregion

	#region 最顶层ui层级管理
	/// <summary>
	/// One dark mask is shared by every screen that asks for one; when a screen closes, the mask is
	/// moved under the new top screen or destroyed.
	/// </summary>
	UIBaseMask m_cur_mask;
	/// <summary>
	/// m_org_depth is where depth resets once no screen with a panel is left; m_max_depth is the
	/// highest depth handed out so far.
	/// </summary>
	int m_org_depth = 5;
	int m_max_depth = 5;

	void Start()
	{
		if (null != PrefabUIButtonClickAnimation)
		{
			GameObject click_anim = CommonLocal.CreateObject(PrefabUIButtonClickAnimation, this.gameObject);
			// Fills TweenScalesUIButtonClick with the TweenScale components on the root object of
			// the created animation.
			click_anim.GetComponents<TweenScale>(TweenScalesUIButtonClick);
		}
	}

	/// <summary>
	/// Puts each new screen above the current highest depth. Example: with m_max_depth at 5, the
	/// root panel gets 6 and every other panel under it gets 7, which leaves m_max_depth at 7. With
	/// no other panels it stays at 6. The root panel is skipped in the loop because
	/// GetComponentsInChildren includes it.
	/// </summary>
	void OnUIBaseAwake( UIBase ui )
	{
		if( ui.MyUIPanel != null )
		{
			ui.MyUIPanel.depth = m_max_depth + 1;
			m_max_depth = ui.MyUIPanel.depth;

			var uipanels = ui.GetComponentsInChildren<UIPanel>( true );
			if( uipanels != null )
			{
				int depth = m_max_depth + 1;
				for( int i = 0; i < uipanels.Length; i++ )
				{
					if( uipanels[ i ] != ui.MyUIPanel )
					{
						uipanels[ i ].depth = depth;
						m_max_depth = depth;
					}
				}
			}

			// The shared mask is created if needed and handed this screen through
			// UIBaseMask.Create.
			if( ui.ShowMask && ui.MyUIPanel != null )
			{
				CreateMask( ui );
			}
		}
    }

	/// <summary>
	/// Opening a pop-up records it by ID in the pop list, and any other screen is pushed on the
	/// form stack. Closing a form pops every form above it and asks each one to close without
	/// waiting, then stops at the form whose ID matches. A form that closes before it opened is not
	/// on the stack and leaves it as it is.
	/// </summary>
	void OnUIBaseOpenClose( UIBase ui, bool is_open )
	{
		if( is_open )
		{
			if( ui is UIPopBase )
			{
				m_uipop_list[ ui.ID ] = ui;
			}
			else
			{
				m_uiform_stack.Push( ui );
			}
		}
		else
		{
			// Closing a pop-up only drops it from the map; the mask and m_max_depth stay as they
			// are.
			if( ui is UIPopBase )
			{
				if( m_uipop_list.ContainsKey( ui.ID ) )
				{
					m_uipop_list.Remove( ui.ID );
				}
			}
			else
			{
				// Contains is checked on every pass, so a form that is not on the stack skips the
				// loop entirely.
				while( m_uiform_stack.Contains( ui ) )
				{
					UIBase form = m_uiform_stack.Pop();
					if( form != null ){
						if( form.ID == ui.ID )
						{
							if( m_cur_mask != null )
							{
								// If the form now on top also wants a mask, the mask is kept and
								// put one below its root panel, so a top panel at depth 8 puts the
								// mask at 7. Otherwise the mask is destroyed.
								bool move_mask = false;
								if( m_uiform_stack.Count > 0 )
								{
									UIBase last_form = m_uiform_stack.Peek();
									if( last_form.ShowMask && last_form.MyUIPanel != null && m_cur_mask.MyUIPanel != null )
									{
										move_mask = true;
										m_cur_mask.MyUIPanel.depth = last_form.MyUIPanel.depth - 1;
									}
								}
								
								if( move_mask == false )
								{
									GameObject.Destroy( m_cur_mask.gameObject );
									m_cur_mask = null;
								}
							}
							break;
						}
						else
						{
							form.WaitToClose( false );
						}
					}
				}

				// The next depth follows the remaining top screen: a top panel at 9 sets
				// m_max_depth to 10, so the next root panel gets 11. An empty stack, or a top
				// screen without a panel, falls back to m_org_depth.
				UIPanel last_ui_panel = null;
				if( m_uiform_stack.Count > 0 )
				{
					last_ui_panel = m_uiform_stack.Peek().MyUIPanel;
				}

				if( last_ui_panel != null )
				{
					m_max_depth = last_ui_panel.depth + 1;
				}
				else
				{
					m_max_depth = m_org_depth;
				}
			}

		}
	}

	/// <summary>
	/// ToArray on a Stack lists the newest item first, so this closes the bottom form. Its close
	/// handler then unwinds the stack above it.
	/// </summary>
	public void ClearAll()
	{
		var list = m_uiform_stack.ToArray();
		if (list.Length > 0)
			list[list.Length - 1].CloseUI(true);
	}

	UIBaseMask CreateMask( UIBase owner )
	{
		// Only the first call that needs a mask builds the object. The prefab, owner and UI layer
		// must all be present, or null is returned and the screen shows no mask.
		if( m_cur_mask == null )
		{
			GameObject uilayer = CommonLocal.Instance.UILayer;
			if (PrefabUIMaskDark != null
				&& owner != null 
				&& uilayer != null )
			{
				GameObject gmsk = CommonLocal.CreateObject(PrefabUIMaskDark, uilayer);
				m_cur_mask = gmsk.GetComponent<UIBaseMask>();	
			}
		}
		if( m_cur_mask != null )
		{
			m_cur_mask.Create( owner );
		}
		return m_cur_mask;
	}

	#endregion

	#region 正在连接界面
	public GameObject PrefabUIConnecting;
	GameObject m_connecting_obj;

	public GameObject ShowConnecting( string tips )
	{
		// At most one connecting dialog exists; while it does, later calls return it unchanged and
		// their tips are not applied.
		if (PrefabUIConnecting != null && m_connecting_obj == null)
		{
			GameObject uilayer = CommonLocal.Instance.UILayer;
			if (uilayer != null)
			{
				m_connecting_obj = CommonLocal.CreateObject(PrefabUIConnecting, uilayer);
				m_connecting_obj.GetComponent<UIConnectingDlg>().Create( tips );
			}
		}
		return m_connecting_obj;
	}

	public void CloseConnecting()
	{
		if( m_connecting_obj != null )
		{
			GameObject.Destroy( m_connecting_obj );
		}
		// Cleared even when the object was already gone, so the next ShowConnecting builds a new
		// one.
		m_connecting_obj = null;
	}
	#endregion

	#region 显示ui加载中
	public GameObject PrefabUIPopUILoading;
	GameObject m_pop_loading;

	public GameObject ShowPopUILoading()
	{
		// The loading overlay is built once and then only shown and hidden; ClosePopUILoading
		// deactivates it rather than destroying it.
		if( m_pop_loading != null )
		{
			m_pop_loading.SetActive( true );
		}
		else if( PrefabUIPopUILoading != null )
		{
			m_pop_loading = CommonLocal.CreateObject(PrefabUIPopUILoading, CommonLocal.Instance.UILayer);
		}
		return m_pop_loading;
	}

	public void ClosePopUILoading()
	{
		if( m_pop_loading != null )
		{
			m_pop_loading.SetActive( false );
		}
	}

	#endregion

	#region 创建UI
	int m_last_id;
	/// <summary>
	/// Builds any prefab under the UI layer and gives it the next ID. The prefab must carry a
	/// UIBase component. Returns null when the prefab or the UI layer is missing.
	/// </summary>
	public UIBase CreateUI( GameObject prefab )
	{
		UIBase ui = null;
		GameObject uilayer = CommonLocal.Instance.UILayer;
		if( prefab != null && uilayer != null )
		{
			GameObject ob = CommonLocal.CreateObject(prefab, uilayer);
			ui = ob.GetComponent<UIBase>();
			ui.ID = ++m_last_id;
			if( ui.DoEvent && OnUIContentOpened != null )
			{
				OnUIContentOpened( ui );
			}
		}
		return ui;
	}
	#endregion

	#region 警告Dlg
	public WarningDlg BeginWarning(string WarningText) 
	{
		GameObject uilayer = CommonLocal.Instance.UILayer;
		WarningDlg WarningD = null;
		if (PrefabUIWarningDlg != null  && uilayer != null)
		{
			GameObject ob = CommonLocal.CreateObject(PrefabUIWarningDlg, uilayer);
			WarningD = ob.GetComponent<WarningDlg>();
			WarningD.Create(WarningText);

			// Drops entries that now compare equal to null, stepping i back so that the item
			// shifted into index i is also checked.
			for (int i = 0; i < WarningList.Count; i++)
			{
				if (WarningList[ i ] == null)
				{
					WarningList.RemoveAt( i );
					i--;
				}
			}
			// Each remaining warning is pushed up by its distance from the newest. With three
			// listed, index 0 gets FloatUp(3), index 1 gets 2 and index 2 gets 1, and the new one
			// is added at the end.
			int n = WarningList.Count;
			for (int i = 0; i < n; i++)
			{
				WarningList[ i ].FloatUp( n - i );
			}

			WarningList.Add(WarningD);
		}
		return WarningD;
	}

	/// <summary>
	/// Built on the one-argument version, so the colour is set after Create and only when a dialog
	/// was built.
	/// </summary>
	public WarningDlg BeginWarning(string WarningText, Color color) 
	{
		WarningDlg WarningD = this.BeginWarning(WarningText);
		if (WarningD != null)
		{
			WarningD.LableWarningText.color = color;
		}
		return WarningD;
	}

	public WarningDlg BeginWarning(string WarningText, Color color, float ShowTime) 
	{
		// Same layering: the show time goes into DestoryTime after colour, and only for a built
		// dialog.
		WarningDlg WarningD = this.BeginWarning(WarningText, color);
		if (WarningD != null)
		{
			WarningD.DestoryTime = ShowTime;
		}
		return WarningD;
	}
	/// <summary>
	/// Only one confirm dialog is tracked. Every ShowConfirm variant closes the tracked one before
	/// opening its own, whatever prefab that one used.
	/// </summary>
	UIConfirmDlg m_confirm_dlg;
	public GameObject PrefabUIConfirmDlg;
	public GameObject PrefabUIConfirmDlgOne;
	public GameObject PrefabUIConfirmDlgOneMatchOver;
	public GameObject PrefabUIConfirmMathGameDlg;
	ProductTypeEnum m_comfirm_product_type;
	public UIConfirmDlg ShowConfirmDlg( string title, string content, string confirm_str, string cancel_str )
	{
		if( m_confirm_dlg != null )
		{
			m_confirm_dlg.CloseUI( true );
		}
		if( PrefabUIConfirmDlg != null )
		{
			// The prefab must carry UIConfirmDlg, since the cast result is used without a null
			// check.
			m_confirm_dlg = CreateUI( PrefabUIConfirmDlg ) as UIConfirmDlg;
			m_confirm_dlg.Create( title, content, confirm_str, cancel_str );
		}
		
		return m_confirm_dlg;
	}

	public UIConfirmDlg ShowConfirmDlg( string title, string content )
	{
		if( m_confirm_dlg != null )
		{
			m_confirm_dlg.CloseUI( true );
		}
		if( PrefabUIConfirmDlg != null )
		{
			m_confirm_dlg = CreateUI( PrefabUIConfirmDlg ) as UIConfirmDlg;
			m_confirm_dlg.Create( title, content );
		}
		
		return m_confirm_dlg;
	}

    public UIConfirmDlg ShowConfirmDlg(string title, string content, Dictionary<int, int> products, Dictionary<int, int> prices)
    {
        if (m_confirm_dlg != null)
        {
            m_confirm_dlg.CloseUI(true);
        }
        if (PrefabUIConfirmDlg != null)
        {
            m_confirm_dlg = CreateUI(PrefabUIConfirmDlg) as UIConfirmDlg;
            m_confirm_dlg.Create(title, content, products, prices);
        }

        return m_confirm_dlg;
    }

	public UIConfirmDlg ShowConfirmOneDlg( string title, string content )
	{
		if( m_confirm_dlg != null )
		{
			m_confirm_dlg.CloseUI( true );
		}
		if( PrefabUIConfirmDlgOne != null )
		{
			m_confirm_dlg = CreateUI( PrefabUIConfirmDlgOne ) as UIConfirmDlg;
			m_confirm_dlg.Create( title, content );
		}
		
		return m_confirm_dlg;
	}
	
	public UIConfirmDlg ShowConfirmOneDlg( string title, string content, bool match_result )
	{
		if( m_confirm_dlg != null )
		{
			m_confirm_dlg.CloseUI( true );
		}
		if( PrefabUIConfirmDlgOneMatchOver != null )
		{
			m_confirm_dlg = CreateUI( PrefabUIConfirmDlgOneMatchOver ) as UIConfirmDlg;
			m_confirm_dlg.Create( title, content, match_result );
		}
		
		return m_confirm_dlg;
	}

	public UIConfirmDlg ShowConfirmOneMatchGameDlg(string title, string content, LeagueData lgdata)
	{
		if (m_confirm_dlg != null)
		{
			m_confirm_dlg.CloseUI(true);
		}
		if (PrefabUIConfirmMathGameDlg != null)
		{
			// Stored in the shared confirm slot through its UIConfirmDlg base, so the next confirm
			// call replaces it like the others.
			var matchGameDlg = CreateUI(PrefabUIConfirmMathGameDlg) as UIConfirmMatchGameDlg;
			matchGameDlg.Create(title, content, lgdata);
			m_confirm_dlg = matchGameDlg;
		}

		return m_confirm_dlg;
	}

	/// <summary>
	/// Money, or notbuy set, gives a one-button notice. Any other type gives a two-button dialog
	/// whose confirm opens the goods list for that type. The type is kept in m_comfirm_product_type
	/// because the close callback receives only the dialog and the choice.
	/// </summary>
	public UIConfirmDlg ShowNotEnoughtProduct( ProductTypeEnum ptype, bool notbuy = false )
	{
		UIConfirmDlg dlg = null;
		string str = string.Format( Localization.Get( "NotEnoughProduct" ), Localization.Get( ptype.ToString() ) );
		if( ptype == ProductTypeEnum.Money || notbuy )
		{
			dlg = ShowConfirmOneDlg( str, Localization.Get( "NotEnoughMoneyContent" ) );
		}
		else
		{
			m_comfirm_product_type = ptype;
			dlg = ShowConfirmDlg( str, Localization.Get( "ConfirmToBuyProduct" ), Localization.Get( "GoToSee" ), Localization.Get( "NoNeed" ) );
			dlg.OnUIConfirmDlgClose += OnNotEnoughProductComfirm;
		}
		return dlg;
	}

	void OnNotEnoughProductComfirm( UIConfirmDlg dlg, bool confirm )
	{
		// Unsubscribes before closing, so this handler runs once per dialog.
		dlg.OnUIConfirmDlgClose -= OnNotEnoughProductComfirm;
		dlg.CloseUI( true );
		if( confirm )
		{
			StartCoroutine( WaitToShowGoodsList( m_comfirm_product_type ) );
		}
	}

	/// <summary>
	/// Opens the goods list at the end of the current frame instead of inside the dialog's close
	/// callback.
	/// </summary>
	IEnumerator WaitToShowGoodsList( ProductTypeEnum gtype )
	{
		yield return new WaitForEndOfFrame();
		this.ShowGoodsList( gtype );
	}
	#endregion

	#region 物品列表
	public GameObject PrefabUIBuyPower;
	public GameObject PrefabUIBuyDiamond;
	UIBuyGoods m_buy_product;

	public UIBuyGoods CurUIBuyProduct
	{
		get
		{
			return m_buy_product;
		}
	}

	/// <summary>
	/// Any open goods list is closed first. Only Diamond and Power map to prefabs; any other type,
	/// or a missing prefab, returns null with nothing open.
	/// </summary>
	public UIBuyGoods ShowGoodsList( ProductTypeEnum curProductTypeEnum )
	{
		if (m_buy_product != null)
		{
			m_buy_product.CloseUI( true );
            m_buy_product = null;
		}
		if (m_buy_product == null)
		{
			GameObject prefab = null;
			if (curProductTypeEnum == ProductTypeEnum.Diamond) {
				prefab = PrefabUIBuyDiamond;
			} else if (curProductTypeEnum == ProductTypeEnum.Power) {
				prefab = PrefabUIBuyPower;
			}
			if (prefab != null) {
				m_buy_product = CreateUI(prefab) as UIBuyGoods;
				m_buy_product.Create(curProductTypeEnum);
			}
		}
		return m_buy_product;
	}
	#endregion

	#region 小游戏对话框	帧引擎
	public GameObject PrefabUILittleGameTalk;
	UIBase m_ui_little_game;

	/// <summary>
	/// Returns the existing screen while its field is non-null. The field is not cleared here, so a
	/// new one is made only once the old reference compares equal to null; the other
	/// single-instance Show methods below follow the same rule.
	/// </summary>
	public UIBase ShowLittleGame()
	{
		GameObject prefab = null;
		if (null == m_ui_little_game)
		{
			prefab = PrefabUILittleGameTalk;
			if (null != prefab)
			{
				m_ui_little_game = CreateUI(prefab);
			}
		}
		
		return m_ui_little_game;
	}
	#endregion

	#region 小交互设计
	public GameObject PrefabUILittleGameEvent;
	UILittleGameEvent m_ui_littlegame_event;
	public UILittleGameEvent ShowUILittleGameEvent(UIMatchMain matchMain, PriroNex.Model.MatchProgInstData mgdata)
	{
		if (null != PrefabUILittleGameEvent && null == m_ui_littlegame_event)
		{
			m_ui_littlegame_event = CreateUI(PrefabUILittleGameEvent) as UILittleGameEvent;
			if (null != m_ui_littlegame_event)
			{
				m_ui_littlegame_event.Create(matchMain, mgdata);
			}
		}

		return m_ui_littlegame_event;
	}
	#endregion

	#region 主界面
	UIBase m_cur_main_ui;

	public UIBase CurMainUI
	{
		get{ return m_cur_main_ui; }
	}
	GameObject m_prev_prefab;
	GameObject m_cur_prefab;

	/// <summary>
	/// Keeps one step of history: after Home then Scout, m_prev_prefab is Home. ReturnPrevUI then
	/// reopens Home and makes Scout the previous prefab, so repeated calls switch between the two.
	/// The old main screen is closed before the new one is created.
	/// </summary>
	public UIBase CreateMainUI( GameObject prefab )
	{
		m_prev_prefab = m_cur_prefab;
		m_cur_prefab = prefab;

		if( m_cur_main_ui != null )
		{
			m_cur_main_ui.CloseUI( true );
		}
		if( prefab != null )
		{
			
			m_cur_main_ui = CreateUI(prefab);
		}
		return m_cur_main_ui;
	}

	/// <summary>
	/// With no previous prefab, it falls back to the Home top menu.
	/// </summary>
	public UIBase ReturnPrevUI()
	{
		if( m_prev_prefab != null )
		{
			this.CreateMainUI( m_prev_prefab );
		}
		else
		{
			this.ShowTopMainUI( MainUIEnum.Home );
		}
		return m_cur_main_ui;
	}

	public GameObject PrefabUIHome;
	public GameObject PrefabUIScoutBoard;
	public GameObject PrefabUILeagueBoard;
	public GameObject PrefabUIBussinessBoard;
	public GameObject PrefabUIMatchPrepare;
	public GameObject PrefabUIMatchMain;
	public GameObject PrefabUIMatchResult;
	public GameObject PrefabUIMatchTalk;
	public GameObject PrefabUIFormation;
	public GameObject PrefabUIPlayerList;
	public GameObject PrefabUIGoNextDay;
	public GameObject PrefabUIWorkBoard;
	public GameObject PrefabUICreateWork;

	public void ShowTopMainUI( MainUIEnum utype )
	{
		GameObject prefab = null;
		if( utype == MainUIEnum.Home )
		{
			prefab = PrefabUIHome;
			// Home also swaps the background by tribe grade when Main exists.
			if (Main.Instance != null)Main.Instance.ChangeBGTexture(BGTextureEnum.home, AccountInfo.MyTribe.Grade);
			else CommonLocal.DebugLog(LogLevel.Log, "ShowTopMainUI.Main.Instance IS NULL!!!");
		}
		else if( utype == MainUIEnum.Scout )
		{
			prefab = PrefabUIScoutBoard;
		}
		else if( utype == MainUIEnum.Match )
		{
			prefab = PrefabUILeagueBoard;
		}
		else if( utype == MainUIEnum.Bussiness )
		{
			prefab = PrefabUIBussinessBoard;
		}
		else if( utype == MainUIEnum.Work )
		{
			prefab = PrefabUIWorkBoard;
		}
        // A MainUIEnum with no matching prefab, such as Live or None, leaves prefab null here, and
        // nothing changes.
        if (prefab == null) return;
        CommonLocal.DebugLog( LogLevel.Log, "CreateMainUI, " + prefab.name );
		UIBase ui = CreateMainUI( prefab );
		if (Main.Instance != null)
		{
			Main.Instance.UpdateBtnStatus(utype);
			Main.Instance.UpdateHomeStatus(utype);
		}
		else CommonLocal.DebugLog(LogLevel.Log, "ShowTopMainUI.Main.Instance IS NULL!!!");
		// ui is used without a null check, so the chosen prefab must carry UIBase and the UI layer
		// must exist.
		if (ui.DoEvent && OnUITopMenuOpened != null)
		{
			OnUITopMenuOpened(ui);
		}
	}

	#endregion

	#region 部落信息
	public GameObject PrefabUITribeInfo;
	public GameObject PrefabUIUpgradeTribe;
	public GameObject PrefabUIRankList;
	public GameObject PrefabUILeagueReward;
	public GameObject PrefabUIChangeName;
	public GameObject PrefabUILeagueList;

	UITribeInfo m_tribeinfo;

	public UITribeInfo ShowTribeInfo()
	{
		if( PrefabUITribeInfo != null && m_tribeinfo == null)
		{
			m_tribeinfo = CreateUI(PrefabUITribeInfo) as UITribeInfo;
		}
		return m_tribeinfo;
	}
	#endregion

	#region 赛程表
	public GameObject PrefabUIRunTable;

	UITableBoard m_tableboard;

	public UITableBoard ShowRunTable( bool isfree )
	{
		if( PrefabUIRunTable != null && m_tableboard == null )
		{
			m_tableboard = CreateUI(PrefabUIRunTable) as UITableBoard;
			m_tableboard.Create( isfree );
		}
		return m_tableboard;
	}
	#endregion

	#region 剧情版
	public GameObject PrefabUIStoryBoard;
	
	UIStoryBoard m_storyboard;
	
	public UIStoryBoard ShowStoryBoard( int storyid )
	{
		if( PrefabUIStoryBoard != null && m_storyboard == null )
		{
			// Switches the main screen to Home first, then opens the story board on top of it.
			Instance.ShowTopMainUI( MainUIEnum.Home );
			m_storyboard = CreateUI(PrefabUIStoryBoard) as UIStoryBoard;
			m_storyboard.Create( storyid );
		}
		return m_storyboard;
	}
	#endregion

	#region 获取政绩

	public GameObject PrefabUIGetRewardOne;
	public GameObject PrefabUIGetReward;
	UIGetReward m_getrewards;

	public UIGetReward ShowGetReward(Dictionary<int, int> rewards )
	{
		if( m_getrewards != null )
		{
			m_getrewards.CloseUI( true );
			m_getrewards = null;
		}
		// The old reward screen is closed even when the new rewards are null or empty, and in that
		// case null is returned.
		if( rewards != null && rewards.Count > 0 )
		{
			// A single reward entry uses the single-reward prefab; two or more use the list
			// prefab.
			GameObject prefab = rewards.Count > 1 ? PrefabUIGetReward : PrefabUIGetRewardOne ;
			if( prefab != null && m_getrewards == null)
			{
				GameObject uilayer = CommonLocal.Instance.UILayer;
				if (uilayer != null)
				{
					// Built directly rather than through CreateUI, so OnUIContentOpened is not
					// raised, and the ID is taken from the same counter after Create.
					GameObject ob = CommonLocal.CreateObject(prefab, uilayer);
					m_getrewards = ob.GetComponent<UIGetReward>();
					m_getrewards.Create(rewards);
					m_getrewards.ID = ++m_last_id;
				}
			}
		}
		
		return m_getrewards;
	}
	#endregion

	#region 解雇球员

	public GameObject PrefabUIFirePlayer;

	UIFirePlayer m_fireplayer;
	
	public UIFirePlayer ShowFirePlayer( UIBase owner, PriroNex.Model.PlayerInst pinst )
	{
		if( PrefabUIFirePlayer != null && m_fireplayer == null )
		{
			m_fireplayer = CreateUI(PrefabUIFirePlayer) as UIFirePlayer;
			m_fireplayer.Create( owner, pinst );
		}
		return m_fireplayer;
	}
	#endregion

	#region 查看球员信息

	public GameObject PrefabUIPlayerInfo;
	
	UIPlayerInfo m_playerinfo;
	
	public UIPlayerInfo ShowPlayerInfo( UIBase owner, PriroNex.Model.PlayerInst pinst )
	{
		if( PrefabUIPlayerInfo != null && m_playerinfo == null )
		{
			GameObject uilayer = CommonLocal.Instance.UILayer;
			if( uilayer != null )
			{
				// Built directly rather than through CreateUI, so no ID is assigned and no open
				// event is raised here.
				GameObject ob = CommonLocal.CreateObject(PrefabUIPlayerInfo, uilayer);
				m_playerinfo = ob.GetComponent<UIPlayerInfo>();
				m_playerinfo.Create( owner, pinst );
			}
		}
		return m_playerinfo;
	}
	#endregion

	#region 动画

	[HideInInspector]
	public List<TweenScale> TweenScalesUIButtonClick = new List<TweenScale>();
	TweenScale tweenScaleOne = new TweenScale();
	TweenScale tweenScaleTwo = new TweenScale();
	/// <summary>
	/// Warnings tracked for stacking; BeginWarning prunes this list and pushes its entries up.
	/// </summary>
	List<WarningDlg> WarningList = new List<WarningDlg>();
	#endregion

}
