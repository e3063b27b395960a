using System.Collections.Generic;
using System.Linq;
using PriroNex.Common;
using PriroNex.Control;
using PriroNex.Model;
using Xunit;

/// <summary>
/// The state rules of businesses, work and the transfer list, as the server runs them.
/// </summary>
public class BusinessRulesTests
{
    public BusinessRulesTests()
    {
        CommonManager.Instance.IsServer = true;
    }

    /// <summary>
    /// A business starts only with its power and its cost on hand.
    /// </summary>
    [Fact]
    public void BusinessIsRefusedWithoutWhatItCosts()
    {
        TribeInst tribe = RulesTests.NewClub();
        tribe.Money = 499;
        Assert.Null(BussinessInfo.Instance.CreateBussinessInst(tribe.ID, 2));
        Assert.Equal(10, tribe.Power);
        tribe.Power = 0;
        Assert.Null(BussinessInfo.Instance.CreateBussinessInst(tribe.ID, 1));
        tribe.Money = 500;
        tribe.Power = 1;
        Assert.NotNull(BussinessInfo.Instance.CreateBussinessInst(tribe.ID, 2));
        Assert.Equal(0, tribe.Money);
        Assert.Equal(0, tribe.Power);
    }

    /// <summary>
    /// Work 1 needs two players: one player named in both slots is one player.
    /// </summary>
    [Fact]
    public void WorkIsRefusedWithOnePlayerTwice()
    {
        TribeInst tribe = RulesTests.NewClub();
        PlayerInst player = RulesTests.Players(tribe)[0];
        Assert.Null(WorkInfo.Instance.CreateWorkInst(tribe.ID, 1, player.ID, player.ID));
        Assert.Equal(PlayerStateEnum.Normal, player.MyState);
    }

    /// <summary>
    /// A work one of whose players was fired still finishes, frees the other and can run again.
    /// </summary>
    [Fact]
    public void WorkFinishesAfterOneOfItsPlayersIsFired()
    {
        TribeInst tribe = RulesTests.NewClub();
        List<PlayerInst> players = RulesTests.Players(tribe);
        WorkInst work = WorkInfo.Instance.CreateWorkInst(tribe.ID, 1, players[0].ID, players[1].ID);
        PlayerInfo.Instance.FirePlayer(tribe.TeamInstID, players[0].ID, false);
        work.CreateTimeOA -= 120 / 86400.0;
        WorkInfo.Instance.GoBack(tribe.ID, work.ID, false);

        Assert.Equal(new Dictionary<int, int> { { 4, 800 }, { 5, 30 } }, WorkInfo.Instance.FinishWork(tribe.ID, work.ID));
        Assert.Equal(PlayerStateEnum.Normal, players[1].MyState);
        Assert.NotNull(WorkInfo.Instance.CreateWorkInst(tribe.ID, 1, players[1].ID, players[2].ID));
    }

    /// <summary>
    /// A running business or work is not finished before its time without its diamonds; with
    /// them, or when its time has passed, it comes back and pays what its row gives.
    /// </summary>
    [Fact]
    public void RunningJobIsNotFinishedEarlyWithoutItsDiamonds()
    {
        TribeInst tribe = RulesTests.NewClub();
        List<PlayerInst> players = RulesTests.Players(tribe);
        int intel = players[0].AttIntel;
        BussinessInst bussiness = BussinessInfo.Instance.CreateBussinessInst(tribe.ID, 1);
        WorkInst work = WorkInfo.Instance.CreateWorkInst(tribe.ID, 1, players[0].ID, players[1].ID);
        int money = tribe.Money;

        tribe.Diamond = 0;
        foreach (bool use_diamond in new[] { false, true })
        {
            Assert.Equal(BussinessStateEnum.Start, BussinessInfo.Instance.GoBack(tribe.ID, bussiness.ID, use_diamond).MyState);
            Assert.Equal(WorkStateEnum.Start, WorkInfo.Instance.GoBack(tribe.ID, work.ID, use_diamond).MyState);
            Assert.Empty(BussinessInfo.Instance.FinishBussiness(tribe.ID, bussiness.ID));
            Assert.Empty(WorkInfo.Instance.FinishWork(tribe.ID, work.ID));
        }
        Assert.Equal(money, tribe.Money);

        tribe.Diamond = 100;
        Assert.Equal(BussinessStateEnum.Back, BussinessInfo.Instance.GoBack(tribe.ID, bussiness.ID, true).MyState);
        Assert.Equal(99, tribe.Diamond); // under 60 s left: 1 (DiamondByTimeData)
        work.CreateTimeOA -= 120 / 86400.0; // the work's time has passed: it comes back for nothing
        Assert.Equal(WorkStateEnum.Back, WorkInfo.Instance.GoBack(tribe.ID, work.ID, false).MyState);
        Assert.Equal(99, tribe.Diamond);
        Dictionary<int, int> paid = new Dictionary<int, int> { { 4, 800 }, { 5, 30 } };
        Assert.Equal(paid, BussinessInfo.Instance.FinishBussiness(tribe.ID, bussiness.ID));
        Assert.Equal(paid, WorkInfo.Instance.FinishWork(tribe.ID, work.ID));
        Assert.Equal(money + 1600, tribe.Money);
        Assert.Equal(60, tribe.Fans);
        Assert.Equal(intel + 1, players[0].AttIntel);
        Assert.Equal(PlayerStateEnum.Normal, players[0].MyState);
        Assert.Null(BussinessInfo.Instance.GetCurBussiness(tribe.ID));
    }

    /// <summary>
    /// Only a bench player who is neither at work nor listed goes on the list; taking him off
    /// frees him; the list answers its players by stars.
    /// </summary>
    [Fact]
    public void PlayerAtWorkOrOnTheListIsNotListedAgain()
    {
        TribeInst tribe = RulesTests.NewClub();
        List<PlayerInst> players = RulesTests.Players(tribe);
        int team = tribe.TeamInstID;
        Assert.Null(ListInfo.Instance.CreateListInst(team, players[4].ID, 0));
        Assert.Equal(PlayerStateEnum.Normal, players[4].MyState);
        players.ForEach(p => p.Position = 0);

        WorkInfo.Instance.CreateWorkInst(tribe.ID, 1, players[0].ID, players[1].ID);
        Assert.Null(ListInfo.Instance.CreateListInst(team, players[0].ID, 0));
        Assert.NotNull(ListInfo.Instance.CreateListInst(team, players[2].ID, 0));
        Assert.Null(ListInfo.Instance.CreateListInst(team, players[2].ID, 0));
        Assert.Equal(PlayerStateEnum.Listing, players[2].MyState);

        int star = players[2].Star;
        Assert.Contains(players[2], ListInfo.Instance.GetListingPlayers(star, star).DataList);
        Assert.DoesNotContain(players[2], ListInfo.Instance.GetListingPlayers(star + 1, 9).DataList);
        Assert.DoesNotContain(players[3], ListInfo.Instance.GetListingPlayers(0, 9).DataList);

        Assert.True(ListInfo.Instance.RemoveListInst(players[2].ID));
        Assert.False(ListInfo.Instance.RemoveListInst(players[2].ID));
        Assert.Equal(PlayerStateEnum.Normal, players[2].MyState);
        Assert.DoesNotContain(players[2], ListInfo.Instance.GetListingPlayers(0, 9).DataList);
    }

    /// <summary>
    /// A transferred player is the buyer's alone, with his match record: the seller's team keeps
    /// no record of him.
    /// </summary>
    [Fact]
    public void TransferredPlayerLeavesNoRecordWithTheSeller()
    {
        TribeInst seller = RulesTests.NewClub(), buyer = RulesTests.NewClub();
        PlayerInst player = RulesTests.Players(seller).First(p => p.Position == 1);
        player.Position = 0;
        ListInfo.Instance.CreateListInst(seller.TeamInstID, player.ID, 0);

        PlayerInst moved = ListInfo.Instance.TransferPlayerOnListing(buyer.ID, seller.TeamInstID, player.ID);
        Assert.Equal(buyer.TeamInstID, moved.TeamInstID);
        Assert.Equal((20, 10, 2), (moved.Total, moved.Wins, moved.MVPs)); // 小龙's row
        Assert.Same(moved, PlayerInfo.Instance.GetInst(buyer.TeamInstID, player.ID));
        Assert.Null(PlayerInfo.Instance.GetInst(seller.TeamInstID, player.ID));
    }
}
