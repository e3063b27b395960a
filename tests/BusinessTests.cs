/*
 * Runs business, work and the transfer list end to end: each test logs in a new device and reads
 * its club through Club, and later checks compare against that club's starting values. Business is
 * driven through screens with Open and Click. Work and the transfer list go straight through the
 * parsers' Submit calls, whose replies Reply waits for. Because xUnit builds a new instance for
 * every test, every test starts from a login of its own.
 */
using System.Collections.Generic;
using System.Linq;
using PriroNex.Model;
using UnityEngine;
using Xunit;
using static GameServerFixture;

/// <summary>
/// Business (from the main screen), work and the transfer list against the stand-in server.
/// </summary>
[Collection("GameServer")]
public class BusinessTests
{
    public BusinessTests(GameServerFixture server)
    {
        server.Client();
        GameServerFixture.LoginNewDevice();
    }

    static TribeInst Club()
    {
        // Asks for the club of the device that is logged in now, so after a second LoginNewDevice
        // it returns the new club.
        return GameServerFixture.Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, cb));
    }

    /// <summary>Runs frames until a screen of that class is open and its opening has ended.</summary>
    static void Open(string screen)
    {
        Assert.True(GameServerFixture.StepUntil(() => HostCommands.Active(screen).Count == 1), screen);
        // The condition is never true, so StepUntil keeps running frames for the whole 0.5 it is
        // given.
        GameServerFixture.StepUntil(() => false, 0.5);
    }

    [Fact]
    public void BusinessStartsEndsEarlyForDiamondsAndShowsItsReward()
    {
        // Read before anything changes, so that its Diamond and Money stay the baselines for the
        // checks below.
        TribeInst tribe = Club();
        HostScenes.Register();
        Engine.LoadScene("main");
        Open("UITribeChangeName");
        // The club's id is part of the name, so clubs of different devices get different names.
        Click("UIInput", "set_value", "Club" + tribe.ID);
        Click("UITribeChangeName", "OnClickConfirm");
        Open("UIConfirmDlg");
        Click("UIConfirmDlg", "OnClickConfirm");
        Click("Main", "OnClickBussiness");
        Assert.True(GameServerFixture.StepUntil(() => HostCommands.Active("UIBussinessBtn").Count == 3));
        Click("UIBussinessBtn", "OnClickCreateInst");
        Assert.True(GameServerFixture.StepUntil(() => HostCommands.Active("UIBussinessItem").Count == 1 && AccountInfo.MyTribe.Power == 9));

        Click("UIBussinessItem", "OnClickGoBack");
        Open("UIConfirmDlg");
        Click("UIConfirmDlg", "OnClickConfirm");
        // Ending the business early is confirmed when exactly one diamond has gone from the
        // starting count.
        Assert.True(GameServerFixture.StepUntil(() => AccountInfo.MyTribe.Diamond == tribe.Diamond - 1));
        Click("UIBussinessItem", "OnClickFinish");
        // The reward pop-up shows the row's money and fans, and the club has them.
        Assert.True(GameServerFixture.StepUntil(() => HostCommands.Screen().Contains("资金\n    UILabelCount: +800")
            && HostCommands.Screen().Contains("粉丝\n    UILabelCount: +30")));
        // Waits for the money rather than reading it once, since the reward reaches AccountInfo
        // only after some frames.
        Assert.True(GameServerFixture.StepUntil(() => AccountInfo.MyTribe.Money == tribe.Money + 800));
        Assert.Equal(30, AccountInfo.MyTribe.Fans);
    }

    [Fact]
    public void WorkIsCreatedReadEndedEarlyAndFinished()
    {
        TribeInst tribe = Club();
        List<PlayerInst> players = GameServerFixture.Reply<PlayerInstData>(cb => PlayerInfoParser.SubmitGetPlayerListByTeam(tribe.TeamInstID, false, cb)).DataList;
        int intel = players[0].AttIntel;
        // Assigns the first two players of the team, and the reply must list them in that same
        // order.
        WorkInst work = GameServerFixture.Reply<WorkInst>(cb => WorkInfoParser.SubmitCreateWorkInst(tribe.ID, 1, players[0].ID, players[1].ID, 0, 0, 0, cb));
        Assert.Equal(new[] { players[0].ID, players[1].ID }, work.PlayerList);
        Assert.Equal(WorkStateEnum.Start, GameServerFixture.Reply<WorkInst>(cb => WorkInfoParser.SubmitGetInst(tribe.ID, work.ID, cb)).MyState);
        // SubmitGoBack with true ends the work early, and the state moves from Start to Back.
        Assert.Equal(WorkStateEnum.Back, GameServerFixture.Reply<WorkInst>(cb => WorkInfoParser.SubmitGoBack(tribe.ID, work.ID, true, cb)).MyState);
        Dictionary<int, int> paid = GameServerFixture.Reply<Dictionary<int, int>>(cb => WorkInfoParser.SubmitFinishWork(tribe.ID, work.ID, cb));
        Assert.Equal(new Dictionary<int, int> { { 4, 800 }, { 5, 30 } }, paid);
        // Reads the player again after finishing, so the check sees the stored value and not the
        // copy taken before the work.
        Assert.Equal(intel + 1, GameServerFixture.Reply<PlayerInst>(cb => PlayerInfoParser.SubmitGetInst(tribe.TeamInstID, players[0].ID, cb)).AttIntel);
    }

    [Fact]
    public void BenchPlayerIsListedFoundByStarsAndTransferred()
    {
        TribeInst seller = Club();
        PlayerInst player = GameServerFixture.Reply<PlayerInstData>(cb => PlayerInfoParser.SubmitGetPlayerListByTeam(seller.TeamInstID, false, cb)).DataList[0];
        int id = player.ID;
        GameServerFixture.Reply<PlayerInstData>(cb => TribeInfoParser.SubmitChangePlayerPosition(seller.ID, id, 0, cb));
        // Lists the player, removes it, then lists it again, which shows that removing frees the
        // player for a new listing.
        Assert.NotNull(GameServerFixture.Reply<ListInst>(cb => ListInfoParser.SubmitCreateListInst(seller.TeamInstID, id, 10, cb)));
        Assert.True(GameServerFixture.Reply<bool>(cb => ListInfoParser.SubmitRemoveListInst(id, cb)));
        ListInst listing = GameServerFixture.Reply<ListInst>(cb => ListInfoParser.SubmitCreateListInst(seller.TeamInstID, id, 10, cb));
        // Min and max star are both the player's own, so the search must find it at exactly that
        // star.
        Assert.Contains(id, GameServerFixture.Reply<PlayerInstData>(cb => ListInfoParser.SubmitGetListingPlayers(player.Star, player.Star, cb)).DataList.Select(p => p.ID));

        // Logs in a second device, which becomes the buyer, while the first club stays the seller.
        GameServerFixture.LoginNewDevice();
        TribeInst buyer = Club();
        PlayerInst moved = GameServerFixture.Reply<PlayerInst>(cb => ListInfoParser.SubmitTransferPlayerOnListing(buyer.ID, seller.TeamInstID, id, cb));
        Assert.Equal(buyer.TeamInstID, moved.TeamInstID);
        // The buyer pays the listing's price and the player's base sign fee on top of it.
        Assert.True(GameServerFixture.StepUntil(() => AccountInfo.MyTribe.Money == buyer.Money - listing.Price - player.GetBaseSignFee()));
    }
}
