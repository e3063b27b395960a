/*
 * Checks day change, the run table, the shop, payments and the shared screen machinery by logging
 * in through direct server calls, loading the main scene and calling managers and screens in code
 * rather than only through clicks. StartMain prepares a named club in the main scene on the
 * collection's shared server. FreeRunOfANewDayNeedsNoDiamonds starts a private server whose clock
 * ClockBetweenTwoDays sets. The form-stack, looping-row and submit-lock tests reset the engine
 * alone and need no login. Every test writes to the same static AccountInfo and engine singletons,
 * so each starts from a reset or a fresh Client().
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriroNex.Model;
using UnityEngine;
using Xunit;
using static GameServerFixture;
using static GameServerFixture;
using static PriroNex.Common.LocalData;

/// <summary>
/// The days, the run table, the shop and the screens' common parts, through the main scene the
/// host builds, against the stand-in servers.
/// </summary>
[Collection("GameServer")]
public class DaysTests
{
    /// <summary>
    /// The collection's shared server, kept so StartMain can build a fresh client against it.
    /// </summary>
    readonly GameServerFixture m_server;

    public DaysTests(GameServerFixture server)
    {
        m_server = server;
    }

    /// <summary>A new named club in the main scene; lastRunYesterday: its last free run was yesterday.</summary>
    void StartMain(bool lastRunYesterday = false)
    {
        m_server.Client();
        LoginNewDevice();
        // The club is named on the server directly, so the main scene loads without the naming
        // screen.
        Reply<TribeInst>(cb => TribeInfoParser.SubmitChangeTribeName(AccountInfo.TribeInstID, "club", cb));
        // An OLE Automation date counts days, so subtracting 1 moves the last login one day back
        // and the main scene then treats this as the day's first login.
        AccountInfo.MyTribe.LastLoginTimeOA -= lastRunYesterday ? 1 : 0;
        HostScenes.Register();
        Engine.LoadScene("main");
        Assert.True(StepUntil(() => Active<UIHome>() != null));
    }

    /// <summary>
    /// Shorthand for the current club id, which changes with every login of a new device.
    /// </summary>
    static int Tribe
    {
        get { return AccountInfo.TribeInstID; }
    }

    [Fact]
    public void NextDayInDebtOffersTheWaysOutAndSharingPaysIt()
    {
        StartMain();
        LeagueInst league = Reply<LeagueInst>(cb => TribeInfoParser.SubmitGetCurLeagueInst(Tribe, cb));
        MatchInst match = Reply<MatchInst>(cb => LeagueInfoParser.SubmitGetCurMatchInst(Tribe, league.ID, cb));
        Reply<MatchInst>(cb => MatchInfoParser.SubmitStartMatch(league.ID, match.ID, AccountInfo.MyTeam.ID, true, cb));
        Reply<MatchInst>(cb => MatchInfoParser.SubmitEndMatch(league.ID, match.ID, cb));
        // Each poll is a full server reply; the league has to reach round 1 after the ended match
        // before the next day is checked.
        Assert.True(StepUntil(() => Reply<LeagueInst>(cb => TribeInfoParser.SubmitGetCurLeagueInst(Tribe, cb)).CurRound == 1));
        // Six buys of goods 2 bring the money to exactly 0, which the next line checks.
        for (int i = 0; i < 6; i++)
        {
            Reply<Dictionary<int, int>>(cb => TribeInfoParser.SubmitBuyGoods(Tribe, 2, cb));
        }
        Assert.Equal(0, Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(Tribe, cb)).Money);

        // Built directly instead of through a click, so the screen's labels alone are checked.
        UIGoNextDay day = (UIGoNextDay)UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIGoNextDay);
        Assert.True(StepUntil(() => day.UILabelPlayerSalary.text != ""));
        // With no money, what remains is the salary as a debt, written with a leading minus.
        Assert.Equal("-" + day.UILabelPlayerSalary.text, day.UILabelRemain.text);
        // The other outgoings label must equal 10000 plus the match win reward label.
        Assert.Equal(10000 + int.Parse(day.UILabelMatchWinReward.text), int.Parse(day.UILabelOutOther.text));
        GameObject[] roots = { day.PaySalaryRoot, day.DowngradeRoot, day.OtherRoot, day.ShareRoot, day.BussinessRoot, day.ReplayRoot };
        // Paying the salary and downgrading are hidden, and the other four ways out are offered.
        Assert.Equal(new[] { false, false, true, true, true, true }, roots.Select(r => r.activeSelf));

        // Gives OnClickShare a ShareManager to find in the scene.
        new GameObject("ShareManager").AddComponent<ShareManager>();
        Assert.Null(HostCommands.Click("UIGoNextDay", "OnClickShare", null));
        Assert.True(StepUntil(() => Active<UIStoryBoard>() != null));
        // After sharing, the day has moved to 1, the money is still 0 and the tribe holds the
        // NoMoney share event.
        Assert.Equal((1, 0, true), (AccountInfo.MyTribe.TotalDay, AccountInfo.MyTribe.Money, AccountInfo.MyTribe.HasShareEvent(ShareEventEnum.NoMoney)));
    }

    [Fact]
    public void RunTableIsFreeOnTheDaysFirstLoginThenRunsForDiamondsOrSendsToTheShop()
    {
        StartMain(true);
        // On the day's first login the run table opens by itself with its tip shown and its first
        // button hidden.
        UITableBoard free = Active<UITableBoard>();
        Assert.True(free.UILabelTip.gameObject.activeSelf);
        Assert.False(free.UIButtonList[0].gameObject.activeSelf);
        free.OnClickClose();
        // The closed board's component compares equal to null once destroyed, as Unity objects do.
        Assert.True(StepUntil(() => free == null));

        Main.Instance.OnClickRunTable();
        // One short frame lets the reopened board build before its button is clicked.
        Engine.Step(0.02f);
        Assert.Null(HostCommands.Click("UITableBoard", "OnClickRun1", null));
        Assert.True(StepUntil(() => Active<UIGetReward>() != null, 30));
        // Either balance counts: the paid spin may leave 90 or 110 diamonds.
        Assert.True(StepUntil(() => AccountInfo.MyTribe.Diamond == 90 || AccountInfo.MyTribe.Diamond == 110));

        Assert.Null(HostCommands.Click("UITableBoard", "OnClickRun50", null));
        // Fifty runs cost more diamonds than the club has, so a confirm dialog comes up instead;
        // its title is compared as the exact text the game shows.
        Assert.Equal("钻石不足", Active<UIConfirmDlg>().UILabelTitle.text);
        Assert.Null(HostCommands.Click("UIConfirmDlg", "OnClickConfirm", null));
        Assert.True(StepUntil(() => Active<UIBuyGoods>() != null));
        // Confirming leads to the shop, which offers two diamond packs.
        Assert.Equal(new[] { "+60", "+300" }, HostCommands.Active("UIGoodsItem").Select(i => ((UIGoodsItem)i).ProductItem.UILabelCount.text));
    }

    /// <summary>
    /// The free spin of a new day takes no diamonds: a club that has none gets it and its prize.
    /// The day turns on a server of its own, whose clock ClockBetweenTwoDays sets.
    /// </summary>
    [Fact]
    public void FreeRunOfANewDayNeedsNoDiamonds()
    {
        string clock = ClockBetweenTwoDays();
        // Disposing this private server resets the engine; the clock file is deleted only
        // afterwards because the server process reads it.
        using (GameServerFixture server = new GameServerFixture(clock))
        {
            server.Client();
            LoginNewDevice();
            Reply<TribeInst>(cb => TribeInfoParser.SubmitChangeTribeName(Tribe, "club", cb));
            // Goods 3, 1 and 1 together spend all the club's diamonds, checked on the next line.
            foreach (int goods in new[] { 3, 1, 1 })
            {
                Reply<Dictionary<int, int>>(cb => TribeInfoParser.SubmitBuyGoods(Tribe, goods, cb));
            }
            Assert.Equal(0, Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(Tribe, cb)).Diamond);
            DateTime created = AccountInfo.MyTribe.LastLoginTime;
            // ValidToken is sent on every poll so the game clock follows the server's CurTime;
            // once the private server's local clock lands on another calendar day, CheckNotToday
            // becomes true. The first clock jump is three seconds out, well inside the 30-second
            // limit.
            Assert.True(StepUntil(() =>
            {
                ValidToken(AccountInfo.Token);
                return PriroNex.Common.CommonManager.Instance.CheckNotToday(created);
            }, 30));

            HostScenes.Register();
            Engine.LoadScene("main");
            // With the day changed, the run table opens as on a first login, and its single run
            // must succeed at zero diamonds.
            Assert.True(StepUntil(() => Active<UITableBoard>() != null));
            Assert.Null(HostCommands.Click("UITableBoard", "OnClickRun1", null));
            Assert.True(StepUntil(() => Active<UIGetReward>() != null, 30));
        }
        File.Delete(clock);
    }

    /// <summary>
    /// A tz file (TZif) whose clock goes back and forth between UTC-12 and UTC+14, 26 hours apart and
    /// so always on two calendar days: in three seconds, then every ten seconds for ten minutes.
    /// </summary>
    static string ClockBetweenTwoDays()
    {
        MemoryStream file = new MemoryStream();
        // TZif stores every count, time and offset as a 32-bit big-endian integer, hence the
        // network-order conversion.
        Action<int> put = value => file.Write(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(value)));
        file.Write(System.Text.Encoding.ASCII.GetBytes("TZif"));
        // One version byte of zero (the first TZif version) followed by 15 reserved bytes.
        file.Write(new byte[16]);
        // The six header counts in TZif order: UT indicators, standard indicators, leap seconds,
        // transition times, local time types and abbreviation bytes; so 60 transitions, 2 time
        // types and 4 abbreviation bytes follow.
        foreach (int count in new[] { 0, 0, 0, 60, 2, 4 })
        {
            put(count);
        }
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Transition times, ten seconds apart from three seconds after now: now+3, now+13, up to
        // now+593.
        for (int i = 0; i < 60; i++)
        {
            put((int)(now + 3 + 10 * i));
        }
        for (int i = 0; i < 60; i++)
        {
            // Transition i switches to type (i + 1) % 2, so i = 0 goes to type 1 (UTC+14), i = 1
            // to type 0 (UTC-12), and so on alternately.
            file.WriteByte((byte)((i + 1) % 2));
        }
        // Each time type is a UTC offset in seconds followed by a zero standard-time flag and a
        // zero index into the abbreviations.
        put(-12 * 3600);
        file.Write(new byte[2]);
        put(14 * 3600);
        file.Write(new byte[2]);
        // The abbreviation "TZ" with its terminator and one pad byte, the four bytes the header
        // promised.
        file.Write(System.Text.Encoding.ASCII.GetBytes("TZ\0\0"));
        string path = Path.Combine(Path.GetTempPath(), "clock-" + Guid.NewGuid().ToString("N"));
        File.WriteAllBytes(path, file.ToArray());
        return path;
    }

    [Fact]
    public void ShopSellsForDiamondsAndPaymentsGrantNothingUnpaid()
    {
        StartMain();
        // The power goods list opens; the buy below costs 10 diamonds and brings power to 15.
        UIManger.Instance.ShowGoodsList(ProductTypeEnum.Power);
        Assert.True(StepUntil(() => Active<UIGoodsItem>() != null));
        Assert.Equal("10", Active<UIGoodsItem>().PriceItem.UILabelCount.text);
        Assert.Null(HostCommands.Click("UIGoodsItem", "OnClickBuy", null));
        Assert.True(StepUntil(() => Active<UIGetReward>() != null && AccountInfo.MyTribe.Power == 15));
        Assert.Equal(90, AccountInfo.MyTribe.Diamond);

        // Buying goods 4 directly from the server grants nothing.
        Assert.Empty(Reply<Dictionary<int, int>>(cb => TribeInfoParser.SubmitBuyGoods(Tribe, 4, cb)));
        WithLog(log =>
        {
            new GameObject("store").AddComponent<AppStore>().SendTestHTTP(true);
            // The console log is read for the pay server's reply to the test request.
            Assert.True(StepUntil(() => log.ToString().Contains("token = {\"StateCode\":1")));
            Assert.Null(HostCommands.Click("AppStore", "GoOnSuccess", "\"receipt\""));
            Assert.Null(HostCommands.Click("PayResult", "ALiPaySuccess", "{\"alipay_trade_app_pay_response\":{\"total_amount\":\"6.00\"}}"));
            // Neither payment success leads to any item being granted, which the log reports as a
            // count of zero.
            Assert.True(StepUntil(() => log.ToString().Contains("发放物品个数0")));
        });
        // The server still holds the 90 diamonds left after the shop purchase.
        Assert.Equal(90, Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(Tribe, cb)).Diamond);
    }

    /// <summary>
    /// Screens stack at rising panel depths with the dark mask under the top one that asks for
    /// it; closing a screen closes those above it and gives its depths back.
    /// </summary>
    [Fact]
    public void FormStackGivesDepthsAndMovesTheMask()
    {
        StartMain();
        UIManger ui = UIManger.Instance;
        int home = ui.CurMainUI.MyUIPanel.depth;
        int forms = ui.CurUIFormCount;
        UIBuyGoods shop = ui.ShowGoodsList(ProductTypeEnum.Power);
        UIConfirmDlg dlg = ui.ShowConfirmDlg("t", "c");
        Engine.Step(0.02f);
        // The shop sits one depth above home, the dialog two, and the form count rose by two.
        Assert.Equal((home + 1, home + 2, forms + 2), (shop.MyUIPanel.depth, dlg.MyUIPanel.depth, ui.CurUIFormCount));
        UIBaseMask mask = Active<UIBaseMask>();
        // The mask sits one depth under the dialog, the screen on top.
        Assert.Equal(home + 1, mask.MyUIPanel.depth);

        dlg.OnClickConfirm();
        // Checked without a frame: closing the dialog moves the mask down to home's depth at once.
        Assert.Equal(home, mask.MyUIPanel.depth);
        // The next dialog gets home+3, not the depth the closed dialog had.
        Assert.Equal(home + 3, ui.ShowConfirmDlg("t", "c").MyUIPanel.depth);
        Engine.Step(0.02f);
        shop.CloseUI();
        Engine.Step(0.02f);
        // The tuple is read left to right, so the form count is taken before the new dialog opens;
        // closing the shop closed the dialog above it, and a dialog opened afterwards gets home+2.
        Assert.Equal((forms, home + 2), (ui.CurUIFormCount, ui.ShowConfirmDlg("t", "c").MyUIPanel.depth));
        Assert.Null(Active<UIBuyGoods>());
    }

    /// <summary>
    /// A screen closed before it opened leaves the screens under it; a section with no screen
    /// changes nothing; ClearAll closes every screen on the stack.
    /// </summary>
    [Fact]
    public void FormStackKeepsScreensUnderOneClosedUnopenedAndClearAllClosesThemAll()
    {
        StartMain();
        UIManger ui = UIManger.Instance;
        UIBase home = ui.CurMainUI;
        int forms = ui.CurUIFormCount;
        UIBuyGoods shop = ui.ShowGoodsList(ProductTypeEnum.Power);
        Engine.Step(0.02f);
        ui.ShowConfirmDlg("t", "c");
        // The second dialog is shown before any frame runs, while the first has not yet opened.
        UIConfirmDlg dlg = ui.ShowConfirmDlg("t", "c");
        Engine.Step(0.02f);
        // Only two forms are counted, the shop and one dialog, and home and the shop are still
        // alive.
        Assert.Equal((forms + 2, true, true), (ui.CurUIFormCount, home != null, shop != null));

        // Asking for the Live section changes nothing: the current main screen stays home.
        ui.ShowTopMainUI(UIManger.MainUIEnum.Live);
        Assert.Same(home, ui.CurMainUI);

        ui.ClearAll();
        Engine.Step(0.02f);
        // After ClearAll and one frame, no form is counted and home, the shop and the dialog are
        // all destroyed.
        Assert.Equal((0, true, true, true), (ui.CurUIFormCount, home == null, shop == null, dlg == null));
    }

    /// <summary>
    /// Exposes the item's protected TryDoSubmit so the test can take the submit lock.
    /// </summary>
    class ItemProbe : UIItemBase
    {
        public bool Try()
        {
            return TryDoSubmit("go");
        }
    }

    [Fact]
    public void ItemSubmitLockThatRunsOutClosesTheLoadingPopup()
    {
        StartMain();
        ItemProbe item = new GameObject("item").AddComponent<ItemProbe>();
        Assert.True(item.Try());
        // The loading popup is found by its name prefix among the live objects.
        GameObject loading = Engine.LiveObjects.Single(o => o.name.StartsWith("PrefabUIPopUILoading"));
        Assert.True(loading.activeSelf);
        // At 0.25 s of game time per frame the lock's expiry comes within a few frames, and the
        // popup must then be hidden.
        Assert.True(StepUntil(() => !loading.activeSelf, 10, 0.25f));
    }

    /// <summary>
    /// A looping row moves its far end item beside the visible end, one cell out.
    /// </summary>
    [Fact]
    public void LoopingRowMovesTheHiddenEndBesideTheVisibleOne()
    {
        Engine.Reset();
        GameObject row = new GameObject("row");
        // Each grid cell is 100 wide, so one cell out is 100 units.
        row.AddComponent<UIGrid>().cellWidth = 100f;
        row.AddComponent<SZUILoopScrollView>();
        List<UISprite> items = new List<UISprite>();
        for (int i = 0; i < 3; i++)
        {
            items.Add(new GameObject("item").AddComponent<UISprite>());
            items[i].transform.parent = row.transform;
        }
        // The third item is disabled before the first frame lays the row out.
        items[2].enabled = false;
        Engine.Step(0.02f);
        // -100 is one cellWidth on the negative side of the origin.
        Assert.Equal(-100f, items[2].transform.localPosition.x);
    }

    [Fact]
    public void RewardPopupPicksItsLayoutAndClosesItselfAndTheAvatarIdles()
    {
        StartMain();
        // An empty reward opens no popup and returns null.
        Assert.Null(UIManger.Instance.ShowGetReward(new Dictionary<int, int>()));
        UIGetReward one = UIManger.Instance.ShowGetReward(new Dictionary<int, int> { [1] = 5 });
        // A single reward gets the one-item layout, and two rewards the general prefab, whose
        // instance name follows the prefab name with "(".
        Assert.StartsWith("PrefabUIGetRewardOne", one.name);
        UIGetReward two = UIManger.Instance.ShowGetReward(new Dictionary<int, int> { [1] = 5, [4] = 100 });
        Assert.StartsWith("PrefabUIGetReward(", two.name);
        // The one-item popup closes first while the other's countdown shows 3; the second then
        // closes within five seconds.
        Assert.True(StepUntil(() => one == null && two.UILabelCountdown.text == "3"));
        Assert.True(StepUntil(() => two == null, 5));

        AvatarSpineController avatar = Main.Instance.RootAvatar.GetComponentInChildren<AvatarSpineController>();
        // The avatar's track 0 plays the Idle animation.
        Assert.Equal("Idle", avatar.skeletonAnimation.state.GetCurrent(0).Animation.Name);
    }

    /// <summary>
    /// Exposes UIBase's protected submit lock under one key, "go".
    /// </summary>
    class Probe : UIBase
    {
        public bool Try()
        {
            return TryDoSubmit("go");
        }

        public void Finish()
        {
            FinishSubmit("go");
        }
    }

    [Fact]
    public void RepeatedSubmitIsRefusedUntilFinishedOrThreeSecondsOld()
    {
        Engine.Reset();
        Probe probe = new GameObject("probe").AddComponent<Probe>();
        Assert.True(probe.Try());
        Assert.False(probe.Try());
        probe.Finish();
        Assert.True(probe.Try());
        // Eleven steps of 0.25 s make 2.75 s of game time, still under three seconds, so the lock
        // holds.
        for (int i = 0; i < 11; i++)
        {
            Engine.Step(0.25f);
        }
        Assert.False(probe.Try());
        // The twelfth step reaches 3.0 s and the lock is released.
        Engine.Step(0.25f);
        Assert.True(probe.Try());
    }
}
