// The start, part 1: what the engine reads from the scene files and prefabs, built in code.
//
// The "login" and "main" scenes hold their root objects, and every Prefab* field holds a prefab
// template with the component the code expects behind it (Prefabs below). Every component is
// given its widgets the same way, by Fill: for each public instance field of the game's component
// classes (not [HideInInspector], not readonly) a child object named after the field holds a
// component of the field's type, itself filled the same way; a GameObject field gets a template
// when it names a prefab, else a plain child; a List<> field gets Counts[] elements. Owner
// back-references (fields typed UIBase, or a type above on the path) and art (textures, clips,
// atlases, fonts, materials, shaders) stay null. Values the scene or prefab files hold that the
// code reads are in Data; components the code looks for on the object a field names are in Also;
// the animations of a Spine prefab's skeleton are in Skeletons.
//
// Table keys are "Type.Field" (the component's class or the class declaring the field) or a path
// from the root component ("Main.MyTribInfo.DoEvent"); the path wins. No art, no layout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class HostScenes
{
    // ---- tables ----------------------------------------------------------------------------

    /// <summary>The component behind each prefab field; typeof(GameObject) is a template with
    /// none. Prefab fields that no code reads (PrefabUIPopCountdown, PrefabUICommonPopInfo,
    /// PrefabUICommonPopInfoTwo, PrefabUICreateWork, PrefabAudioSource,
    /// PrefabMiPushSDK) are left null. Screens with no class in src get a plain UIBase, since
    /// UIManger.CreateUI reads UIBase from what it makes.</summary>
    public static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type>
    {
        ["Login.PrefabCommon"] = typeof(CommonLocal),
        ["Login.PrefabUIStoryOpenBoard"] = typeof(UIStoryOpenBoard),
        ["StartTest.test"] = typeof(Test),
        ["Main.MyAvatarSpine"] = typeof(AvatarSpineController),
        ["UIStoryOpenBoard.MyAvatarSpineOne"] = typeof(AvatarSpineController),
        ["UIStoryOpenBoard.MyAvatarSpineTwo"] = typeof(AvatarSpineController),

        ["UIManger.PrefabUIMaskDark"] = typeof(UIBaseMask),
        ["UIManger.PrefabUIWarningDlg"] = typeof(WarningDlg),
        ["UIManger.PrefabUIButtonClickAnimation"] = typeof(TweenScale),
        ["UIManger.PrefabUIMessageMarqueeBoard"] = typeof(UIBase),
        ["UIManger.PrefabUIConnecting"] = typeof(UIConnectingDlg),
        ["UIManger.PrefabUIPopUILoading"] = typeof(GameObject),
        ["UIManger.PrefabUIConfirmDlg"] = typeof(UIConfirmDlg),
        ["UIManger.PrefabUIConfirmDlgOne"] = typeof(UIConfirmDlg),
        ["UIManger.PrefabUIConfirmDlgOneMatchOver"] = typeof(UIConfirmDlg),
        ["UIManger.PrefabUIConfirmMathGameDlg"] = typeof(UIConfirmMatchGameDlg),
        ["UIManger.PrefabUIBuyPower"] = typeof(UIBuyGoods),
        ["UIManger.PrefabUIBuyDiamond"] = typeof(UIBuyGoods),
        ["UIManger.PrefabUILittleGameTalk"] = typeof(UILittleGameTalk),
        ["UIManger.PrefabUILittleGameEvent"] = typeof(UILittleGameEvent),
        ["UIManger.PrefabUIHome"] = typeof(UIHome),
        ["UIManger.PrefabUIScoutBoard"] = typeof(UIScoutBoard),
        ["UIManger.PrefabUILeagueBoard"] = typeof(UILeagueBoard),
        ["UIManger.PrefabUIBussinessBoard"] = typeof(UIBussinessBoard),
        ["UIManger.PrefabUIMatchPrepare"] = typeof(UIBase),
        ["UIManger.PrefabUIMatchMain"] = typeof(UIMatchMain),
        ["UIManger.PrefabUIMatchResult"] = typeof(UIBase),
        ["UIManger.PrefabUIMatchTalk"] = typeof(UIMatchTalk),
        ["UIManger.PrefabUIFormation"] = typeof(UIFormation),
        ["UIManger.PrefabUIPlayerList"] = typeof(UIPlayerList),
        ["UIManger.PrefabUIGoNextDay"] = typeof(UIGoNextDay),
        ["UIManger.PrefabUIWorkBoard"] = typeof(UIBase),
        ["UIManger.PrefabUITribeInfo"] = typeof(UITribeInfo),
        ["UIManger.PrefabUIUpgradeTribe"] = typeof(UITribeUpgrade),
        ["UIManger.PrefabUIRankList"] = typeof(UITribeRankList),
        ["UIManger.PrefabUILeagueReward"] = typeof(UILeagueReward),
        ["UIManger.PrefabUIChangeName"] = typeof(UITribeChangeName),
        ["UIManger.PrefabUILeagueList"] = typeof(UILeagueList),
        ["UIManger.PrefabUIRunTable"] = typeof(UITableBoard),
        ["UIManger.PrefabUIStoryBoard"] = typeof(UIStoryBoard),
        ["UIManger.PrefabUIGetRewardOne"] = typeof(UIGetReward),
        ["UIManger.PrefabUIGetReward"] = typeof(UIGetReward),
        ["UIManger.PrefabUIFirePlayer"] = typeof(UIFirePlayer),
        ["UIManger.PrefabUIPlayerInfo"] = typeof(UIPlayerInfo),

        ["UIBussinessBoard.PrefabBtnItem"] = typeof(UIBussinessBtn),
        ["UIBuyGoods.PrefabItem"] = typeof(UIGoodsItem),
        ["UIFormation.PrefabPlayerItem"] = typeof(UIPlayerItem),
        ["UIGetReward.PrefabItem"] = typeof(UIRewardBase),
        ["UILeagueBoard.PrefabLeagueItem"] = typeof(UILeagueBoardItem),
        ["UILeagueList.PrefabItem"] = typeof(UILeagueListItem),
        ["UILittleGameTalk.PrefabItem"] = typeof(UILittleGameTalkItem),
        ["UILittleGameTalk.PrefabSpineLafeng"] = typeof(AvatarSpineController),
        ["UIMatchMain.PrefabFloatTip"] = typeof(UIMatchProgTip),
        ["UIOneArmBandit.PrefabScrollItem"] = typeof(UIOneArmBanditItem),
        ["UIOneArmBandit.PrefabDecisionItem"] = typeof(UIOneArmBanditdecisionItem),
        ["UIPlayerList.PrefabPlayerItem"] = typeof(UIPlayerItem),
        ["UIScoutBoard.PrefabBtnItem"] = typeof(UIScoutBtn),
        ["UIScoutItem.PrefabPlayerItem"] = typeof(UIPlayerItem),
        ["UITableBoard.PrefabItem"] = typeof(UITableBoardItem),
        ["UITribeRankList.PrefabItem"] = typeof(UITribeRankItem),
        ["UITribeUpgrade.PrefabItem"] = typeof(UITribeGradeItem),
    };

    /// <summary>How many elements a List field holds (0 when not listed).</summary>
    public static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
    {
        ["Main.BtnList"] = 5,                              // one per MainUIEnum 0..4 (UpdateBtnStatus)
        ["UIStoryOpenBoard.UILabelWordsList"] = 2,         // step 13 writes [1]; AvatarID 1 or 2 picks one
        ["UIStoryOpenBoard.UISpriteArrowList"] = 2,        // OnClickAgree moves to the second
        ["UIFormation.UIPlayerItemList"] = 5,              // UpdateRootInfo needs at least 5
        ["UIFormation.StarList"] = 5,                      // up to 5 stars, index <= 4
        ["UIFormation.SlotList"] = 5,                      // positions 1..5 (PositionAttribData)
        ["UIFormation.UILabelPosAttribList"] = 4,          // the 4 attributes
        ["UIFormationSlot.AttribList"] = 4,
        ["UIPlayerItem.StarList"] = 5,
        ["UIPlayerItem.PosClassList"] = 5,
        ["UIPlayerItem.UISliderAttribList"] = 4,           // indexes 0..3 when not empty
        ["UILeagueBoard.UILabelRewardList"] = 3,           // the first prize moneys
        ["UITableBoard.UIButtonList"] = 2,                 // run 10, run 50
        ["UIStoryBoard.RewardList"] = 4,                   // diamond, fans, money, power
        ["UIMatchMain.UISliderPointList"] = 2,             // one per team
        ["UIMatchMain.UILabelPointList"] = 2,
        ["UIMatchMain.UISpritePointBGList"] = 2,
        ["UIMatchMain.UISpriteBarList"] = 2,
        ["UIMatchMain.UISpriteNameList"] = 2,
        ["UIMatchMain.UILabelTeamNameList"] = 2,
        ["UIMatchMain.UILabelEcoList"] = 2,
        ["UIMatchMain.UILabelKillList"] = 2,
        ["UIMatchMain.UILabelTowerList"] = 2,
        ["UIMatchMain.PlayerItemListLeft"] = 5,
        ["UIMatchMain.PlayerItemListRight"] = 5,
        ["UIMatchTalk.UILabelTeamNameList"] = 2,
        ["UIMatchTalk.UISliderPointList"] = 2,
        ["UIMatchTalk.UILabelPointList"] = 2,
        ["UIMatchTalk.UISpritePointBGList"] = 2,
        ["UIMatchTalk.UISpriteBarList"] = 2,
        ["UIMatchTalk.UILabelTeamAttribListNameMine"] = 4,
        ["UIMatchTalk.UILabelTeamAttribListValueMine"] = 4,
        ["UIMatchTalk.UILabelTeamAttribListNameOther"] = 4,
        ["UIMatchTalk.UILabelTeamAttribListValueOther"] = 4,
        ["UIMatchTalk.UILabelResultList"] = 5,             // SlotsGroupData.EventType 0..4
        ["UIMatchTalk.UITweenResultList"] = 5,
        ["UIOneArmBandit.UILabelResultList"] = 2,          // left or right team
        ["UIOneArmBandit.UITweenResultList"] = 2,
        ["UIOneArmBandit.ScrollList"] = 3,                 // reels: ItemsBySlotData.Slot 0..2
        ["UIOneArmBandit.ScrollBtnList"] = 3,
        ["UIOneArmBandit.ScrollStrenthList"] = 3,
        ["UIOneArmBanditdecisionItem.UISpriteList"] = 3,   // one per reel
    };

    /// <summary>Values the scene and prefab files hold that the code reads.</summary>
    public static readonly Dictionary<string, Func<object>> Data = new Dictionary<string, Func<object>>
    {
        // The opening story, one entry per step (see UIStoryOpenBoard): step 0 on the dark
        // screen, step 1 a pause, steps 7..12 tinted, step 13 the accept/refuse buttons, then two
        // steps after accepting; every step goes on by itself. DlgId is the DialogData list
        // (StoryID) of each step; 0 where the code shows none.
        ["UIStoryOpenBoard.ClickToNext"] = () => new List<bool>(new bool[16]),
        ["UIStoryOpenBoard.DlgId"] = () => new List<int> { 101, 0, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 0, 115, 116 },
        ["UIStoryOpenBoard.DarkId"] = () => new List<int> { 0 },
        // The club card in Main's top bar is part of Main, not a screen of UIManger's stack.
        ["Main.MyTribInfo.DoEvent"] = () => false,
        // One background sprite name for the league rows (CreateItems lists nothing without one).
        ["UILeagueList.BgList"] = () => new List<string> { "league_bg" },
        // Dialogs and the shop and table pop-ups sit over a dark mask; a shop item's price shows
        // no plus sign.
        ["UIConfirmDlg.ShowMask"] = () => true,
        ["UIBuyGoods.ShowMask"] = () => true,
        ["UITableBoard.ShowMask"] = () => true,
        ["UIGoodsItem.PriceItem.ShowPlus"] = () => false,
    };

    /// <summary>Components the code looks for on the object a field names, besides the field's
    /// own type.</summary>
    public static readonly Dictionary<string, Type[]> Also = new Dictionary<string, Type[]>
    {
        ["UIStoryOpenBoard.RootLight"] = new[] { typeof(UITexture), typeof(TweenAlpha), typeof(BoxCollider2D) },
        ["UIStoryOpenBoard.RootDark"] = new[] { typeof(UISprite), typeof(TweenAlpha), typeof(BoxCollider2D) },
        ["UILeagueBoard.RootLeague"] = new[] { typeof(UIGrid), typeof(UICenterOnChild) },
        ["UIOneArmBandit.RootDecisonItem"] = new[] { typeof(UIGrid) },
        ["UIOneArmBandit.ScrollList"] = new[] { typeof(UIPanel) },
        ["UIMatchMain.UIButtonSkip"] = new[] { typeof(UISprite) },
    };

    /// <summary>A child holding this component under the object a field names (found with
    /// GetComponentInChildren).</summary>
    public static readonly Dictionary<string, Type> ChildWith = new Dictionary<string, Type>
    {
        ["UIOneArmBandit.ScrollList"] = typeof(UIGrid),
    };

    /// <summary>Fields whose object sits under the object of another field of the same
    /// component: what the code shows and hides together with a root it toggles (Main's top bar
    /// and menu, the boards' menu of buttons).</summary>
    public static readonly Dictionary<string, string> Parents = new Dictionary<string, string>
    {
        ["Main.MyTribInfo"] = "TopRoot",
        ["Main.BtnList"] = "MenuRoot",
        ["UIScoutBoard.GridRoot"] = "MenuRoot",
        ["UIScoutBoard.BtnList"] = "MenuRoot",
        ["UIBussinessBoard.GridRoot"] = "MenuRoot",
        ["UIBussinessBoard.BtnList"] = "MenuRoot",
    };

    /// <summary>The animations (name, seconds) of the skeleton data a Spine prefab's
    /// SkeletonAnimation names (no art).</summary>
    public static readonly Dictionary<string, Dictionary<string, float>> Skeletons = new Dictionary<string, Dictionary<string, float>>
    {
        ["Main.MyAvatarSpine"] = new Dictionary<string, float> { ["Idle"] = 2f },
    };

    /// <summary>Concrete types for abstract field types.</summary>
    static readonly Dictionary<Type, Type> Concrete = new Dictionary<Type, Type>
    {
        [typeof(UITweener)] = typeof(TweenScale),
    };

    /// <summary>Component types that are art (left null).</summary>
    static readonly HashSet<Type> Art = new HashSet<Type> { typeof(UIAtlas), typeof(UIFont) };

    // ---- scenes ----------------------------------------------------------------------------

    static readonly Assembly s_Game = typeof(Login).Assembly;
    static readonly Dictionary<string, GameObject> s_Templates = new Dictionary<string, GameObject>();

    /// <summary>Registers the scenes "login" and "main" with the engine stand-in (call after
    /// Engine.Reset; templates made before are forgotten).</summary>
    public static void Register()
    {
        s_Templates.Clear();
        Engine.RegisterScene("login", BuildLogin);
        Engine.RegisterScene("main", BuildMain);
        Engine.RegisterScene("gendata", () => Root<GenData>("GenData"));
    }

    /// <summary>The login scene. Roots wake in this order: CommonLocal before Login (Login.Start
    /// makes it from PrefabCommon only when there is none); AppStore, BGMusic and ShareManager
    /// keep themselves across scenes; PayResult is the object native payment calls reach;
    /// StartTest starts the test bot.</summary>
    public static void BuildLogin()
    {
        GameObject layer = new GameObject("UILayer");
        // AppStore shares the object CommonLocal keeps across scenes, so a second login scene's
        // copy goes with CommonLocal's duplicate.
        Root<CommonLocal>("Common", typeof(AppStore));
        Root<PayResult>("PayResult");
        Root<BGMusic>("BGMusic", typeof(AudioSource));
        Root<ShareManager>("ShareManager");
        Root<Login>("Login", null, l => l.UILayer = layer);
        // The test bot's button: its prefab holds Test, which plays as a new device.
        Root<StartTest>("StartTest");
    }

    /// <summary>The main scene: UIManger wakes before Main (Main.Awake uses UIManger.Instance).</summary>
    public static void BuildMain()
    {
        GameObject layer = new GameObject("UILayer");
        Root<UIManger>("UIManger");
        Root<PayResult>("PayResult");
        // The intro's scale tween also opens the naming screen, as its inspector list does.
        Root<Main>("Main", null, m => m.UILayer = layer, m => EventDelegate.Add(m.TweenScaleInfo.onFinished, m.ShowChangeName));
    }

    /// <summary>A root object with its component and widgets; it wakes when complete.</summary>
    static T Root<T>(string name, Type first = null, Action<T> preset = null, Action<T> wire = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (first != null) go.AddComponent(first);
        T c = go.AddComponent<T>();
        if (preset != null) preset(c);
        Fill(c, typeof(T).Name, new List<Type> { typeof(T) });
        if (wire != null) wire(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>The template for a prefab field, made once.</summary>
    static GameObject Template(string key, string name, Type type)
    {
        GameObject go;
        if (s_Templates.TryGetValue(key, out go) && go != null) return go;
        go = Engine.CreatePrefab(name);
        s_Templates[key] = go;
        if (type != typeof(GameObject))
        {
            Component c = go.AddComponent(type);
            if (type.Assembly == s_Game) Fill(c, type.Name, new List<Type> { type });
        }
        Dictionary<string, float> animations;
        if (Skeletons.TryGetValue(key, out animations))
        {
            Spine.SkeletonData data = new Spine.SkeletonData();
            foreach (KeyValuePair<string, float> a in animations) data.Animations.Add(new Spine.Animation(a.Key, a.Value));
            Spine.Unity.SkeletonDataAsset asset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
            asset.InitializeWithData(data);
            go.GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset = asset;
        }
        return go;
    }

    // ---- the widget builder ------------------------------------------------------------------

    /// <summary>Gives a component of the game the objects its public fields name.</summary>
    static void Fill(Component c, string path, List<Type> above)
    {
        foreach (FieldInfo f in PublicFields(c.GetType()))
        {
            Type t = f.FieldType;
            Func<object> data;
            if (Find(Data, path, c, f, out data))
            {
                f.SetValue(c, data());
                continue;
            }

            object value = f.GetValue(c);
            string key = path + "." + f.Name;
            if (t == typeof(GameObject))
            {
                if ((GameObject)value != null) continue;
                Type prefab;
                if (Find(Prefabs, path, c, f, out prefab))
                    f.SetValue(c, Template(key, f.Name, prefab));
                else if (!f.Name.StartsWith("Prefab", StringComparison.Ordinal))
                    f.SetValue(c, Child(c, f, path, f.Name).gameObject);
            }
            else if (typeof(Component).IsAssignableFrom(t))
            {
                if ((Component)value != null) continue;
                Component made = Make(c, f, path, above, t, f.Name);
                if (made != null) f.SetValue(c, made);
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                int n;
                if (!Find(Counts, path, c, f, out n) || n <= 0) continue;
                Type e = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < n; i++)
                {
                    if (typeof(Component).IsAssignableFrom(e))
                        list.Add(Make(c, f, path, above, e, f.Name + "[" + i + "]"));
                    else
                        list.Add(e.IsValueType ? Activator.CreateInstance(e) : null);
                }
                f.SetValue(c, list);
            }
        }
    }

    /// <summary>A child object holding a component of type t (filled in turn when it is one of
    /// the game's), or null for owner back-references and art.</summary>
    static Component Make(Component owner, FieldInfo f, string path, List<Type> above, Type t, string name)
    {
        if (Art.Contains(t) || t == typeof(UIBase)) return null;
        foreach (Type a in above)
            if (t.IsAssignableFrom(a)) return null;

        // A component the object already holds (added by [RequireComponent]) is the one meant.
        Component own = owner.GetComponent(t);
        if (own != null) return own;

        GameObject child = Child(owner, f, path, name);
        if (t == typeof(Transform)) return child.transform;
        Type concrete;
        if (!Concrete.TryGetValue(t, out concrete)) concrete = t;
        Component c = child.GetComponent(concrete) ?? child.AddComponent(concrete);
        if (concrete.Assembly == s_Game)
        {
            List<Type> next = new List<Type>(above);
            next.Add(concrete);
            Fill(c, path + "." + f.Name, next);
        }
        return c;
    }

    /// <summary>A child object named after the field, under the owner (or under the object of the
    /// field Parents names), with the components Also and ChildWith list for the field.</summary>
    static GameObject Child(Component owner, FieldInfo f, string path, string name)
    {
        Transform parent = owner.transform;
        string other;
        if (Find(Parents, path, owner, f, out other))
        {
            FieldInfo pf = owner.GetType().GetField(other);
            object pv = pf == null ? null : pf.GetValue(owner);
            if (pv is GameObject && (GameObject)pv != null) parent = ((GameObject)pv).transform;
            else if (pv is Component && (Component)pv != null) parent = ((Component)pv).transform;
        }

        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        Type[] also;
        if (Find(Also, path, owner, f, out also))
            foreach (Type t in also) go.AddComponent(t);
        Type inner;
        if (Find(ChildWith, path, owner, f, out inner))
        {
            GameObject g = new GameObject(inner.Name);
            g.transform.SetParent(go.transform, false);
            g.AddComponent(inner);
        }
        return go;
    }

    /// <summary>Public instance fields of the game's classes in a component class, base class
    /// first, without [HideInInspector] and readonly ones.</summary>
    static List<FieldInfo> PublicFields(Type type)
    {
        List<Type> chain = new List<Type>();
        for (Type t = type; t != null && t.Assembly == s_Game; t = t.BaseType) chain.Insert(0, t);
        List<FieldInfo> fields = new List<FieldInfo>();
        foreach (Type t in chain)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                if (!f.IsInitOnly && !f.IsDefined(typeof(HideInInspector), true) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    fields.Add(f);
        return fields;
    }

    /// <summary>Looks a field up by path, then by the component's class, then by the class
    /// declaring it.</summary>
    static bool Find<TV>(Dictionary<string, TV> table, string path, Component c, FieldInfo f, out TV value)
    {
        return table.TryGetValue(path + "." + f.Name, out value)
            || table.TryGetValue(c.GetType().Name + "." + f.Name, out value)
            || table.TryGetValue(f.DeclaringType.Name + "." + f.Name, out value);
    }
}
