/*
 * Tests for scouting, signing, firing and line-up changes, run against the server-side rule
 * singletons. Most tests build a new club with RulesTests.NewClub, call one rule, then check the
 * state it changes: the tribe's money and power, the scout's player list, the team roster and
 * player positions. Rules that are refused must leave that state as it was.
 */
using System.Collections.Generic;
using System.Linq;
using PriroNex.Common;
using PriroNex.Control;
using PriroNex.Model;
using Xunit;

/// <summary>
/// The squad's rules as the server runs them: scouting, signing, firing and the line-up.
/// </summary>
public class SquadRulesTests
{
    public SquadRulesTests()
    {
        // xUnit builds a new instance for each test, so each test sets IsServer. The tables come
        // from RulesTests' static constructor, which runs before NewClub is first used.
        CommonManager.Instance.IsServer = true;
    }

    /// <summary>Scout 1 (grade 1, ¥1000, power 1, stars 0..1): the players are found at once,
    /// random ones in its star range plus at times one from the player table.</summary>
    [Fact]
    public void ScoutCostsMoneyAndPowerAndFindsPlayersInItsStarRange()
    {
        TribeInst tribe = RulesTests.NewClub();
        // These are read before the scout is created, so the charge can be checked as a
        // difference.
        int money = tribe.Money, power = tribe.Power;
        ScoutInst scout = ScoutInfo.Instance.CreateScoutInst(tribe.ID, 1);
        Assert.Equal(money - 1000, tribe.Money);
        Assert.Equal(power - 1, tribe.Power);
        Assert.Equal(ScoutStateEnum.Back, scout.MyState);
        Assert.Equal(scout.ID, ScoutInfo.Instance.GetCurScout(tribe.ID).ID);
        Assert.InRange(scout.PlayerList.Count, 1, 4);
        foreach (int id in scout.PlayerList)
        {
            PlayerInst p = PlayerInfo.Instance.GetInst(0, id);
            Assert.True(p.ProtoID > 0 || p.Star <= 1, p.Name + " has " + p.Star + " stars");
        }
    }

    /// <summary>A random 3-star player has 20..39 matches, wins under half of them (at least
    /// 5) and MVPs under 4/7 of his wins (at least 1).</summary>
    [Fact]
    public void RandomPlayerHasWinsAndMvpsByHisStars()
    {
        PlayerInst p = PlayerInfo.Instance.CreateRandomPlayerInst(0, 0, false, 3, GameTypeEnum.LOL, 0, 0);
        Assert.InRange(p.Total, 20, 39);
        // Integer division sets the bounds: with Total 20, wins fall in 5..10, and 10 wins allow
        // 1..5 MVPs (40 / 7 = 5).
        Assert.InRange(p.Wins, 5, p.Total / 2);
        Assert.InRange(p.MVPs, 1, p.Wins * 4 / 7);
    }

    [Fact]
    public void ScoutIsRefusedWithoutGradeMoneyOrPower()
    {
        TribeInst tribe = RulesTests.NewClub();
        // A new club's grade does not allow scout 2. Scout 1 is then refused for lack of power,
        // and the club keeps all 10000 of its starting money.
        Assert.Null(ScoutInfo.Instance.CreateScoutInst(tribe.ID, 2));
        tribe.Power = 0;
        Assert.Null(ScoutInfo.Instance.CreateScoutInst(tribe.ID, 1));
        Assert.Equal(10000, tribe.Money);
        tribe.Power = 5;
        // 999 is one short of scout 1's fee, and power stays at 5, so a refused scout spends
        // nothing at all.
        tribe.Money = 999;
        Assert.Null(ScoutInfo.Instance.CreateScoutInst(tribe.ID, 1));
        Assert.Equal(5, tribe.Power);
        Assert.Null(ScoutInfo.Instance.GetCurScout(tribe.ID));
    }

    [Fact]
    public void SigningChargesTheSignFeeAndFinishingDropsTheRest()
    {
        TribeInst tribe = RulesTests.NewClub();
        ScoutInst scout = ScoutInfo.Instance.CreateScoutInst(tribe.ID, 1);
        List<int> found = scout.PlayerList.ToList();
        PlayerInst pick = PlayerInfo.Instance.GetInst(0, found[0]);
        int money = tribe.Money, fee = pick.GetBaseSignFee();
        Assert.Equal(pick.GetBaseSalary() * (pick.IsStar ? 3 : 2), fee);

        PlayerInst signed = ScoutInfo.Instance.SignPlayer(tribe.ID, scout.ID, pick.ID);
        Assert.Equal(tribe.TeamInstID, signed.TeamInstID);
        // The signed player joins the club on the bench, at position 0, not in a line-up slot.
        Assert.Equal(0, signed.Position);
        Assert.Contains(RulesTests.Players(tribe), p => p.ID == pick.ID);
        Assert.Equal(money - fee, tribe.Money);
        Assert.DoesNotContain(pick.ID, scout.PlayerList);

        Assert.True(ScoutInfo.Instance.FinishScount(tribe.ID, scout.ID));
        Assert.Null(ScoutInfo.Instance.GetCurScout(tribe.ID));
        // Finishing deletes the players who were not signed. Signing from the finished scout then
        // returns null.
        Assert.All(found.Skip(1), id => Assert.Null(PlayerInfo.Instance.GetInst(0, id)));
        Assert.Null(ScoutInfo.Instance.SignPlayer(tribe.ID, scout.ID, found.Last()));
    }

    /// <summary>小龙 (1 star, attributes 12+7+6+5): salary ceil((2^5*20 + 30*20) / 7) = 178; firing
    /// costs three salaries, a share pays one.</summary>
    [Fact]
    public void FiringCostsThreeSalariesOrASharePaysOne()
    {
        TribeInst tribe = RulesTests.NewClub();
        PlayerInst top = RulesTests.Players(tribe).First(p => p.Position == 1);
        Assert.Equal(178, top.GetBaseSalary());
        // 533 is 3 * 178 - 1, one short of the fee, so the fire is refused and the roster and
        // money stay the same. 534 is exactly the fee and leaves 0.
        tribe.Money = 533;
        Assert.Null(PlayerInfo.Instance.FirePlayer(tribe.TeamInstID, top.ID, true));
        Assert.Equal(5, RulesTests.Players(tribe).Count);
        Assert.Equal(533, tribe.Money);

        tribe.Money = 534;
        Assert.DoesNotContain(top.ID, PlayerInfo.Instance.FirePlayer(tribe.TeamInstID, top.ID, true).PlayerList);
        Assert.Equal(0, tribe.Money);

        PlayerInst other = RulesTests.Players(tribe).First();
        // Firing for a share adds one base salary instead of charging, and the roster drops from 4
        // to 3.
        PlayerInfo.Instance.FirePlayer(tribe.TeamInstID, other.ID, false);
        Assert.Equal(other.GetBaseSalary(), tribe.Money);
        Assert.Equal(3, RulesTests.Players(tribe).Count);
    }

    /// <summary>The moved player takes the slot and its occupant goes to the bench; a slot weighs
    /// the attributes by its PositionAttribData row.</summary>
    [Fact]
    public void MovingToASlotBenchesItsOccupantAndTheSlotWeighsTheAttributes()
    {
        TribeInst tribe = RulesTests.NewClub();
        PlayerInst top = RulesTests.Players(tribe).First(p => p.Position == 1);
        PlayerInst jungle = RulesTests.Players(tribe).First(p => p.Position == 2);
        // The same player gets different totals in slots 1 and 2, because each slot weighs the
        // attributes by its own row.
        Assert.Equal(15 + 7 + 6 + 3, PlayerInfo.Instance.GetTotalAttribsByPosition(top, 1));
        Assert.Equal(12 + 8 + 4 + 5, PlayerInfo.Instance.GetTotalAttribsByPosition(top, 2));

        PlayerInstData changed = TribeInfo.Instance.ChangePlayerPosition(tribe.ID, top.ID, 2);
        // The changed list holds the benched occupant first and then the moved player. Slot 1 is
        // left empty.
        Assert.Equal(new[] { jungle.ID, top.ID }, changed.DataList.Select(p => p.ID));
        Assert.Equal(2, top.Position);
        Assert.Equal(0, jungle.Position);
        Assert.DoesNotContain(RulesTests.Players(tribe), p => p.Position == 1);
    }
}
