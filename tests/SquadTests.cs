using System;
using System.Linq;
using PriroNex.Model;
using UnityEngine;
using Xunit;

/// <summary>
/// The squad's jobs as the taps run them: the main scene the host builds, for a new club that has
/// its name, against the stand-in servers. The club starts with the five players of the player
/// table's league 1 rows, all on the line-up.
/// </summary>
[Collection("GameServer")]
public class SquadTests : IDisposable
{
    public SquadTests(GameServerFixture server)
    {
        server.Client();
        GameServerFixture.LoginNewDevice();
        GameServerFixture.Reply<TribeInst>(cb => TribeInfoParser.SubmitChangeTribeName(AccountInfo.TribeInstID, "squad", cb));
        GameServerFixture.Reply<TeamInst>(cb => TeamInfoParser.SubmitGetInst(AccountInfo.MyTribe.TeamInstID, cb));
        HostScenes.Register();
        Engine.LoadScene("main");
        Assert.True(Until(() => Engine.ActiveSceneName == "main" && Last<UIHome>() != null), "no home");
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    static T Last<T>() where T : Component
    {
        return (T)HostCommands.Active(typeof(T).Name).LastOrDefault();
    }

    static bool Until(Func<bool> done)
    {
        return GameServerFixture.StepUntil(done);
    }

    static UIPlayerItem[] OpenPlayerList()
    {
        UIPlayerList list = (UIPlayerList)UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIPlayerList);
        Assert.True(Until(() => list.GetComponentsInChildren<UIPlayerItem>().Length == 5), "the list did not fill");
        return list.GetComponentsInChildren<UIPlayerItem>();
    }

    /// <summary>Opened first, the formation fetches the roster before it rates the line-up: BP
    /// 30, 22, 22, 22, 22 of 200 give no whole star and (0.75 + 4 * 0.55) / 5 of one.</summary>
    [Fact]
    public void FormationMovesAPlayerToASlot()
    {
        UIFormation ui = (UIFormation)UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIFormation);
        Assert.True(Until(() => !string.IsNullOrEmpty(ui.UILabelLeague.text)), "no league record");
        Assert.Equal("0%", ui.UILabelWinRate.text);
        Assert.Equal(0.59f, ui.StarList[0].fillAmount, 3);
        Assert.False(ui.StarList[1].gameObject.activeSelf);

        ui.SlotList[1].OnClickSlot();
        Assert.Equal("+25%", ui.UILabelPosAttribList[1].text);
        Assert.True(Until(() => ui.GridRoot.GetComponentsInChildren<UIPlayerItem>().Length == 5));
        UIPlayerItem top = ui.GridRoot.GetComponentsInChildren<UIPlayerItem>().First(i => i.MyInst.Position == 1);
        top.OnClickOnPosition();
        // Tapped once it is open: a dialog closed while it still opens takes the screens with it.
        GameServerFixture.StepUntil(() => false, 0.5);
        Last<UIConfirmDlg>().OnClickConfirm();
        Assert.True(Until(() => ui.SlotList[1].UILabelName.text == "小龙"), "no move");
        Assert.Equal(string.Empty, ui.SlotList[0].UILabelName.text);
        Assert.Equal("31", ui.SlotList[1].UIlabelAttriTotal.text); // ceil(12 + 7 * 1.25 + 6 * 0.75 + 5)
    }

    /// <summary>A slot's bonus shows the percent its multiplier stands for, though 1.2 and 0.8 are
    /// a little above and below it as floats.</summary>
    [Fact]
    public void FormationSlotShowsABonusAsItsPercent()
    {
        UIFormation ui = (UIFormation)UIManger.Instance.CreateMainUI(UIManger.Instance.PrefabUIFormation);
        UIAttribPlus plus = ui.SlotList[0].AttribList[0];
        plus.Create(PriroNex.Common.LocalData.AttribTypeEnum.AttIntel, 1.2f);
        Assert.Equal("+20%", plus.UILabelValue.text);
        plus.Create(PriroNex.Common.LocalData.AttribTypeEnum.AttTeamwork, 0.8f);
        Assert.Equal("-20%", plus.UILabelValue.text);
    }

    [Fact]
    public void PlayerInfoShowsAPlayerOfTheList()
    {
        OpenPlayerList().First(i => i.MyInst.Position == 1).OnClickInfo();
        UIPlayerItem info = Last<UIPlayerInfo>().MyItem;
        Assert.Equal("小龙", info.UILabelName.text);
        Assert.Equal("12", info.UILabelIntel.text);
        Assert.Equal("1星", info.UILabelStar.text);
        Assert.Equal("¥178", info.UILabelSalary.text);
        Assert.Equal("上单", info.UILabelPosition.text);
    }

    /// <summary>Both are on the line-up, so each asks first; the fee is three salaries of ¥58,
    /// the share pays one.</summary>
    [Fact]
    public void FiringForTheFeeOrForAShare()
    {
        new GameObject("ShareManager").AddComponent<ShareManager>();
        int money = AccountInfo.MyTribe.Money;
        UIPlayerItem[] items = OpenPlayerList();

        items.First(i => i.MyInst.Position == 2).OnClickFire();
        Last<UIFirePlayer>().OnClickFireWithMoney();
        Last<UIConfirmDlg>().OnClickConfirm();
        Assert.True(Until(() => AccountInfo.MyTribe.Money == money - 174 && AccountInfo.MyTeam.PlayerList.Count == 4), "no fire");

        items.First(i => i.MyInst.Position == 3).OnClickFire();
        Last<UIFirePlayer>().OnClickShare();
        Last<UIConfirmDlg>().OnClickConfirm();
        Assert.True(Until(() => AccountInfo.MyTribe.Money == money - 174 + 58 && AccountInfo.MyTeam.PlayerList.Count == 3), "no share");
    }

    [Fact]
    public void ScoutingFindsPlayersToSign()
    {
        Main.Instance.OnClickScout();
        UIScoutBoard board = null;
        Assert.True(Until(() => (board = Last<UIScoutBoard>()) != null && board.GetComponentsInChildren<UIScoutBtn>().Length == 3));
        board.GetComponentsInChildren<UIScoutBtn>()[0].OnClickCreateScout();
        UIScoutItem scout = board.MyScout;
        Assert.True(Until(() => scout.GridRoot.GetComponentsInChildren<UIPlayerItem>().Length > 0), "no players found");

        // Going back asks for the scout again (17000) and lists its players anew.
        UIPlayerItem first = scout.GridRoot.GetComponentsInChildren<UIPlayerItem>()[0];
        scout.OnClickGoBack();
        Assert.True(Until(() => first == null && scout.GridRoot.GetComponentsInChildren<UIPlayerItem>().Length > 0), "no go back");

        int money = AccountInfo.MyTribe.Money;
        UIPlayerItem pick = scout.GridRoot.GetComponentsInChildren<UIPlayerItem>()[0];
        int id = pick.MyInst.ID, fee = pick.MyInst.GetBaseSignFee();
        pick.OnClickSign();
        Assert.True(Until(() => AccountInfo.MyTeam.PlayerList.Contains(id) && AccountInfo.MyTribe.Money == money - fee), "no sign");

        // Finished (by hand, or by signing the last one), the board shows its menu again.
        if (scout != null) scout.OnClickFinish();
        Assert.True(Until(() => { UIScoutBoard b = Last<UIScoutBoard>(); return b != null && b != board && b.MenuRoot.activeSelf; }), "no finish");
    }
}
