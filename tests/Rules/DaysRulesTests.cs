/*
 * Checks the server-side rules on the day counter, the run table, the shop and power regrowth by
 * calling TribeInfo directly on new clubs. A test changes a club's fields to set up a case, calls
 * one rule and compares the fields with the expected results. Wealth reads a club's diamonds,
 * money, power and fans in a fixed order, and Won adds the prizes of table items to that array, so
 * spins can be checked without knowing what they will draw.
 */
using System.Collections.Generic;
using System.Linq;
using PriroNex.Common;
using PriroNex.Control;
using PriroNex.Model;
using Xunit;
using static PriroNex.Common.LocalData;

/// <summary>
/// The rules under the days, the run table and the shop, as the game server runs them.
/// </summary>
public class DaysRulesTests
{
    static TribeInfo Rules
    {
        get { return TribeInfo.Instance; }
    }

    /// <summary>
    /// A new league (round 0) lets day 6 pass, so these clubs stand at the week's end at once.
    /// </summary>
    [Fact]
    public void DebtAtTheWeeksEndIsPaidOnceBySharingThenByGoingDownAGrade()
    {
        // The club is grade 1 with no money at day 6: neither the day passing nor going down a
        // grade moves TotalDay off 6.
        TribeInst tribe = RulesTests.NewClub();
        tribe.Day = 6;
        tribe.Money = 0;
        Rules.GoNextDay(tribe.ID);
        Rules.DownGradeToPayDebt(tribe.ID);
        Assert.Equal(6, tribe.TotalDay);

        // With 50 money, sharing clears the debt once: money ends at 0, the day passes to 7 and
        // the NoMoney share event is recorded.
        tribe.Money = 50;
        Rules.ShareToPayDebt(tribe.ID);
        Assert.Equal((7, 0, true), (tribe.TotalDay, tribe.Money, tribe.HasShareEvent(ShareEventEnum.NoMoney)));

        // Once the share event is recorded, the second debt at grade 2 is settled by going down to
        // grade 1, which brings TotalDay to 14.
        tribe.Day = 6;
        tribe.Grade = 2;
        Rules.ShareToPayDebt(tribe.ID);
        Assert.Equal(13, tribe.TotalDay);
        Rules.DownGradeToPayDebt(tribe.ID);
        Assert.Equal((14, 1, 0), (tribe.TotalDay, tribe.Grade, tribe.Money));
    }

    [Fact]
    public void TableRunsFreeOnceADayThenForDiamondsAndGivesWhatItWins()
    {
        TribeInst tribe = RulesTests.NewClub();
        // A new club's free spin is refused until its last login is put back one day, since OA
        // times count in days.
        Assert.Empty(Rules.RunTable(tribe.ID, true, 1));

        tribe.LastLoginTimeOA = CommonManager.Instance.CurDateTimeOA - 1;
        int[] before = Wealth(tribe);
        // Asking for 10 free spins still answers exactly one item.
        List<int> free = Rules.RunTable(tribe.ID, true, 10);
        Assert.Single(free);
        Assert.Equal(1, LocalDataManager.Instance.DataBank.TableItemDB.GetDataByKey(free[0]).Type);
        Assert.Equal(Won(before, free), Wealth(tribe));
        Assert.Empty(Rules.RunTable(tribe.ID, true, 1));

        before = Wealth(tribe);
        List<int> paid = Rules.RunTable(tribe.ID, false, 10);
        Assert.Equal(10, paid.Count);
        int[] expected = Won(before, paid);
        // Ten paid spins cost 90 diamonds on top of what they win.
        expected[0] -= 90;
        Assert.Equal(expected, Wealth(tribe));

        // A count of 3 is refused; with 399 diamonds, 50 spins are refused too and no diamonds are
        // taken.
        Assert.Empty(Rules.RunTable(tribe.ID, false, 3));
        tribe.Diamond = 399;
        Assert.Empty(Rules.RunTable(tribe.ID, false, 50));
        Assert.Equal(399, tribe.Diamond);
    }

    [Fact]
    public void GoodsAreSoldForTheirPriceOnlyToAClubThatHasIt()
    {
        TribeInst tribe = RulesTests.NewClub();
        Assert.Equal(5, Rules.BuyGoods(tribe.ID, 1)[(int)ProductTypeEnum.Power]);
        Assert.Equal(2, Rules.BuyGoods(tribe.ID, 2)[(int)ProductTypeEnum.Power]);
        Assert.Equal(10000, Rules.BuyGoods(tribe.ID, 3)[(int)ProductTypeEnum.Money]);
        // After goods 1, 2 and 3 the club holds 10 diamonds, 18000 money, 17 power and 0 fans.
        Assert.Equal(new[] { 10, 18000, 17, 0 }, Wealth(tribe));

        tribe.Diamond = 9;
        tribe.Money = 1999;
        Assert.Null(Rules.BuyGoods(tribe.ID, 1));
        Assert.Null(Rules.BuyGoods(tribe.ID, 2));
        // Goods 1 is refused at 9 diamonds and goods 2 at 1999 money, and nothing changes.
        Assert.Equal(new[] { 9, 1999, 17, 0 }, Wealth(tribe));
    }

    [Fact]
    public void PowerComesBackOneEachAddPowerPerSecsUpToTheGradesMax()
    {
        TribeInst tribe = RulesTests.NewClub();
        Assert.True(Rules.UsePower(tribe.ID, 4));
        // 650 seconds are moved back in days; the clock advances only 600 seconds, so the other 50
        // carry over to the next gain.
        double start = tribe.AddPowerTimeOA - 650 / 86400.0;
        tribe.AddPowerTimeOA = start;
        Rules.TryAddPowerByTime(tribe.ID);
        Assert.Equal(8, tribe.Power);
        Assert.Equal(start + 600 / 86400.0, tribe.AddPowerTimeOA, 6);

        // Going back a whole day refills power only up to 10.
        tribe.AddPowerTimeOA -= 1;
        Rules.TryAddPowerByTime(tribe.ID);
        Assert.Equal(10, tribe.Power);
    }

    /// <summary>Diamonds, money, power and fans.</summary>
    static int[] Wealth(TribeInst tribe)
    {
        return new[] { tribe.Diamond, tribe.Money, tribe.Power, tribe.Fans };
    }

    static int[] Won(int[] before, List<int> items)
    {
        // Works on a copy, so the caller's before array stays as it was.
        int[] after = (int[])before.Clone();
        ProductTypeEnum[] order = { ProductTypeEnum.Diamond, ProductTypeEnum.Money, ProductTypeEnum.Power, ProductTypeEnum.Fans };
        foreach (TableItemData item in items.Select(id => LocalDataManager.Instance.DataBank.TableItemDB.GetDataByKey(id)))
        {
            // Each item's ItemID is read as a product type and mapped to its slot in Wealth's
            // order.
            after[System.Array.IndexOf(order, (ProductTypeEnum)item.ItemID)] += item.ItemCount;
        }
        return after;
    }
}
