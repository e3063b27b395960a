/*
 * Drives the main screen once the player has logged in. Awake stores the static Instance,
 * subscribes to two UIManger events (OnDestroy removes them), and hides the menu and top bar. It
 * then branches on the tribe name. With no name, it plays a reward popup and a home background.
 * With a name, it opens the Home UI and requests the team instance and the current story. After
 * that, the opened UI's FullScreen and NoTop flags and the story reply decide when the menu and
 * top bar are shown again. UpdateHomeStatus and ChangeBGTexture swap the avatar, table and
 * background art per screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PriroNex.Model;

public class Main : MonoBehaviour {
    public GameObject UILayer;
    public GameObject TopRoot;
    public GameObject MenuRoot;
    public UITexture BGTexture;
    public UITexture TableTexture;
    public UITribeInfo MyTribInfo;
    public List<UIButton> BtnList;
    public TweenScale TweenScaleInfo;
    public static Main Instance;
    [HideInInspector]
    public UIManger.MainUIEnum CurUIEnum = UIManger.MainUIEnum.None;
    public GameObject MyAvatarSpine;
    public GameObject RootAvatar;
    /// <summary>
    /// The avatar controller is created on the first Home visit and reused afterwards, so
    /// re-entering Home does not spawn a second avatar.
    /// </summary>
    AvatarSpineController m_cur_avatar_spine = null;

    private void OnDestroy() {
        UIManger.OnUITopMenuOpened -= OnUITopMenuOpened;
        UIManger.OnUIContentOpened -= OnUIContentOpened;
    }

    private void Awake() {
        Instance = this;
        UIManger.OnUITopMenuOpened += OnUITopMenuOpened;
        UIManger.OnUIContentOpened += OnUIContentOpened;
        CommonLocal.Instance.UILayer = UILayer;
        
        CommonLocal.DebugLog(LogLevel.Log, "CommonLocal.Instance.UILayer " + CommonLocal.Instance.UILayer);

        ShowMenu(false);
        ShowTop(false);
        CommonLocal.DebugLog(LogLevel.Log, "AccountInfo.MyTribe.Name " + AccountInfo.MyTribe.Name);
        if (string.IsNullOrEmpty(AccountInfo.MyTribe.Name)) {
            if (null != TweenScaleInfo) {
                TweenScaleInfo.enabled = true;
                TweenScaleInfo.ResetToBeginning();
                // The reward popup waits for the tween's onFinished event. Without a tween, the
                // popup is shown immediately instead.
                EventDelegate.Add(TweenScaleInfo.onFinished, OnTweenScaleInfoFinish);
                TweenScaleInfo.PlayForward();
            }
            else {
                OnTweenScaleInfoFinish();
            }
            ShowTop(true);
            Main.Instance.ChangeBGTexture(BGTextureEnum.home, AccountInfo.MyTribe.Grade);
        }
        else {
            if (null != TweenScaleInfo) {
                // Removes only the TweenScale component, not its GameObject.
                GameObject.Destroy(TweenScaleInfo);
            }
            CommonLocal.DebugLog(LogLevel.Log, "UIManger.Instance " + UIManger.Instance);
            UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Home);
            CommonLocal.DebugLog(LogLevel.Log, "TeamInfoParser.SubmitGetInst " + AccountInfo.MyTribe.TeamInstID);

            TeamInfoParser.SubmitGetInst(AccountInfo.MyTribe.TeamInstID, OnGetTeamInst);
            TribeInfoParser.SubmitGetCurStory(AccountInfo.MyTribe.ID, OnGetCurStory);
            // If the tribe's last login was not today, the run table is opened with true. The menu
            // button for it opens the table with false.
            if (PriroNex.Common.CommonManager.Instance.CheckNotToday(AccountInfo.MyTribe.LastLoginTime)) {
                UIManger.Instance.ShowRunTable(true);
            }

        }
        CommonLocal.Instance.PlayBgMusic(0);
    }

    void Start() {
        UpdateHomeStatus(UIManger.MainUIEnum.Home);
    }

    public void ShowChangeName() {
        UIBase ui = UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIChangeName);
        ui.OnTheUIBaseOpenClose = OnUIChangeNameClose;
    }

    void OnTweenScaleInfoFinish() {
        // A single reward entry under the Money key carries the tribe's current Money.
        Dictionary<int, int> rewards = new Dictionary<int, int>();
        rewards[(int)PriroNex.Control.ItemTypeEnum.Money] = AccountInfo.MyTribe.Money;
        UIGetReward ui = UIManger.Instance.ShowGetReward(rewards);
        ui.Duration = 1.0f;
    }

    public void ShowMenuAndDialog() {
        ShowMenu(true);
        // Uses the first dialog entry for id 122; an empty or null list shows no dialog.
        List<PriroNex.Common.LocalData.DialogData> dialogList = PriroNex.Common.LocalDataManager.Instance.DataBank.GetDialogDataList(122);
        if (dialogList != null && dialogList.Count > 0) {
            PriroNex.Common.LocalData.DialogData one = dialogList[0];
            UIConfirmDlg dlg = UIManger.Instance.ShowConfirmOneDlg(string.Empty, one.Words);
        }
        // Home is shown after one second whether or not the dialog has been closed.
        StartCoroutine(WaitToShowHomeOnCinfirmDlgOpen(1.0f));
    }

    IEnumerator WaitToShowHomeOnCinfirmDlgOpen(float delay) {
        yield return new WaitForSeconds(delay);
        UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Home);
    }

    void OnUIChangeNameClose(UIBase ui, bool isopen) {
        // Acts only when the name UI closes. It repeats the two requests that Awake makes for a
        // named tribe.
        if (!isopen) {
            TeamInfoParser.SubmitGetInst(AccountInfo.MyTribe.TeamInstID, OnGetTeamInst);
            TribeInfoParser.SubmitGetCurStory(AccountInfo.MyTribe.ID, OnGetCurStory);
        }
    }

    void OnUITopMenuOpened(UIBase ui) {
        ShowMenu(!ui.FullScreen);
        ShowTop(!ui.NoTop);
    }

    void OnUIContentOpened(UIBase ui) {
        // While the current main UI is UIMatchMain, content UIs do not change the menu or top bar,
        // so the match screen's layout is kept.
        if (UIManger.Instance.CurMainUI is UIMatchMain) {
            return;
        }
        ShowMenu(!ui.FullScreen);
        ShowTop(!ui.NoTop);
    }

    public void UpdateBtnStatus(UIManger.MainUIEnum mtype) {
        for (int i = 0; i < BtnList.Count; ++i) {
            // Button index is matched to the enum's integer value. For a value of 2, BtnList[2]
            // gets "niub" and every other button gets "niua".
            BtnList[i].normalSprite = (((int)mtype) == i ? "niub" : "niua");
        }
    }

    public void UpdateHomeStatus(UIManger.MainUIEnum mtype) {
        // Does nothing when mtype equals CurUIEnum. Home shows the avatar root and table; any
        // other value hides both.
        if (CurUIEnum != mtype) {
            if (mtype == UIManger.MainUIEnum.Home) {
                if (null != MyAvatarSpine && null != RootAvatar) {
                    RootAvatar.SetActive(true);
                    if (null == m_cur_avatar_spine) {
                        // Needs both MyAvatarSpine and RootAvatar. Only then is the prefab
                        // instantiated under RootAvatar and set to a looping Idle animation.
                        GameObject go = CommonLocal.CreateObject(MyAvatarSpine, RootAvatar);
                        m_cur_avatar_spine = go.GetComponent<AvatarSpineController>();
                        if (null != m_cur_avatar_spine) {
                            float during = 0.0f;
                            m_cur_avatar_spine.PlayAnimation(0, "Idle", true, true, ref during);
                        }
                    }
                }
                if (null != TableTexture) {
                    TableTexture.gameObject.SetActive(true);
                }
            }
            else {
                if (null != RootAvatar) {
                    RootAvatar.SetActive(false);
                }
                if (null != TableTexture) {
                    TableTexture.gameObject.SetActive(false);
                }
            }
        }
    }

    void OnGetCurStory(int storyid) {
        // A positive id opens the story board and leaves the menu and top bar as they are. Zero or
        // a negative id reveals the menu and top bar that Awake hid.
        if (storyid > 0) {
            UIManger.Instance.ShowStoryBoard(storyid);
        }
        else {
            ShowMenu(true);
            ShowTop(true);
        }
    }

    void ShowMenu(bool show) {
        if (MenuRoot != null) {
            MenuRoot.SetActive(show);
        }
    }

    void ShowTop(bool show) {
        if (TopRoot != null) {
            TopRoot.SetActive(show);
        }
    }

    void OnGetTeamInst(TeamInst inst) {
        CommonLocal.DebugLog(LogLevel.Log, "OnGetTeamInst, " + inst.ID);
    }

    public void OnClickDeleteMe() {
        TribeInfoParser.SubmitDeleteInst(AccountInfo.TribeInstID, OnDeleteTribeCallback);
    }

    void OnDeleteTribeCallback(bool ret) {
        // On failure nothing happens and the player stays on this screen.
        if (ret) {
            CommonLocal.Instance.LoadLogin();
        }
    }

    public void OnClickMatch() {
        UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Match);
    }

    public void OnClickHome() {
        UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Home);
    }

    public void OnClickLiveBroadcast() {
        UIManger.Instance.BeginWarning(Localization.Get("FunctionDevelop"));
    }

    public void OnClickScout() {
        UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Scout);
    }

    public void OnClickBussiness() {
        UIManger.Instance.ShowTopMainUI(UIManger.MainUIEnum.Bussiness);
    }

    public void OnClickFormation() {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIFormation);
    }

    public void OnClickPlayerList() {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIPlayerList);
    }

    public void OnClickTribeInfo() {
        UIManger.Instance.ShowTribeInfo();
    }

    public void OnClickRunTable() {
        UIManger.Instance.ShowRunTable(false);
    }

    public void OnClickLeagueList() {
        UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUILeagueList);
    }

    public void ChangeBGTexture(BGTextureEnum bgtype, int grade) {
        if (BGTexture != null) {
            string hp = string.Empty;
            if (bgtype == BGTextureEnum.home || bgtype == BGTextureEnum.match) {
                // Home and match take the grade as a suffix. For example, home with grade 3 loads
                // "BG/home3" and "BG/home3table". Every other type loads its bare name.
                hp = bgtype.ToString() + grade;
            }
            else {
                hp = bgtype.ToString();
            }
            Texture bgtt = Resources.Load("BG/" + hp) as Texture;
            // If a texture is missing, the old one is kept. The table is only resized to
            // pixel-perfect when its own texture loads.
            if (bgtt != null) {
                BGTexture.mainTexture = bgtt;
            }
            if (null != TableTexture) {
                Texture tabletexture = Resources.Load("BG/" + hp + "table") as Texture;
                if (tabletexture != null) {
                    TableTexture.mainTexture = tabletexture;
                    TableTexture.MakePixelPerfect();
                }
            }
        }
    }
}
