using System.Collections.Generic;
using System.Linq;
using PriroNex.BLL.Middleware;
using PriroNex.Common;
using PriroNex.Control;
using PriroNex.Model;
using Xunit;

/// <summary>
/// The club's rules as the game server runs them: upgrade, stories, names on the rank list, delete.
/// </summary>
public class ClubRulesTests
{
    public ClubRulesTests()
    {
        CommonManager.Instance.IsServer = true;
    }

    [Fact]
    public void UpgradeNeedsTheNextGradesFansAndMoney()
    {
        TribeInst tribe = RulesTests.NewClub();
        tribe.Fans = 499;
        tribe.Money = 5000;
        Assert.Equal(1, TribeInfo.Instance.UpgradeTribe(tribe.ID, 2).Grade);
        tribe.Fans = 500;
        tribe.Money = 4999;
        Assert.Equal(1, TribeInfo.Instance.UpgradeTribe(tribe.ID, 2).Grade);
        Assert.Equal(4999, tribe.Money);

        tribe.Fans = 2000;
        tribe.Money = 25000;
        Assert.Equal(2, TribeInfo.Instance.UpgradeTribe(tribe.ID, 2).Grade);
        Assert.Equal(20000, tribe.Money);
        // Grade by grade up to the target while each next one is met: grade 4 wants 6000 fans.
        Assert.Equal(3, TribeInfo.Instance.UpgradeTribe(tribe.ID, 5).Grade);
        Assert.Equal(0, tribe.Money);
    }

    /// <summary>
    /// The first story in table order whose condition holds (and whose parent came) is chosen,
    /// once; the current story is the one not finished; finishing pays its result once.
    /// </summary>
    [Fact]
    public void StoriesTriggerInTableOrderAndPayOnce()
    {
        TribeInst tribe = RulesTests.NewClub();
        int power = tribe.Power;
        Assert.Equal(1, TribeInfo.Instance.TriggerStory(tribe.ID)); // the league's start
        Assert.Equal(0, TribeInfo.Instance.TriggerStory(tribe.ID));
        Assert.Equal(1, TribeInfo.Instance.GetCurStory(tribe.ID));
        Assert.Equal(2, TribeInfo.Instance.TryFinishStory(tribe.ID, 1)[(int)LocalData.ProductTypeEnum.Power]);
        Assert.Null(TribeInfo.Instance.TryFinishStory(tribe.ID, 1));
        Assert.Equal(power + 2, tribe.Power);
        Assert.Equal(0, TribeInfo.Instance.GetCurStory(tribe.ID));

        tribe.Week = 1;
        tribe.Fans = 300;
        Assert.Equal(2, TribeInfo.Instance.TriggerStory(tribe.ID)); // a day passed, before the fans
        Assert.Equal(3, TribeInfo.Instance.TriggerStory(tribe.ID));
        Assert.Equal(6, TribeInfo.Instance.TriggerStory(tribe.ID)); // a week passed, after story 2
        int money = tribe.Money;
        TribeInfo.Instance.TryFinishStory(tribe.ID, 6);
        Assert.Equal(money - 1000, tribe.Money);
    }

    [Fact]
    public void StoryWithANewPlayerPutsHimInTheTeam()
    {
        TribeInst tribe = RulesTests.NewClub();
        tribe.StoryIDs[1] = 1;
        tribe.Grade = 2;
        Assert.Equal(4, TribeInfo.Instance.TriggerStory(tribe.ID));
        int id = TribeInfo.Instance.TryFinishStory(tribe.ID, 4)[(int)LocalData.ProductTypeEnum.AddPlayer];
        Assert.Contains(id, TeamInfo.Instance.GetInst(tribe.TeamInstID).PlayerList);
        List<PlayerInst> players = PlayerInfo.Instance.GetPlayerListByTeam(tribe.TeamInstID, false).DataList;
        Assert.Equal(6, players.Count);
        Assert.Equal(LocalDataManager.Instance.DataBank.PlayerDB.GetDataByKey(8).Name, players.Last().Name);
    }

    /// <summary>
    /// A club is ranked from its first name, once, best fans first, until it is deleted.
    /// </summary>
    [Fact]
    public void NamedClubsAreRankedByFansUntilDeleted()
    {
        TribeInst a = RulesTests.NewClub();
        TribeInst b = RulesTests.NewClub();
        Assert.DoesNotContain(a, TribeRankHelper.GetRankList(RankTypeEnum.Fans));
        TribeInfo.Instance.ChangeTribeName(a.ID, "A");
        TribeInfo.Instance.ChangeTribeName(b.ID, "B");
        TribeInfo.Instance.ChangeTribeName(a.ID, "A2");
        Assert.Equal("A2", TeamInfo.Instance.GetInst(a.TeamInstID).Name);
        b.Fans = a.Fans + 1;
        List<TribeInst> ranked = TribeRankHelper.GetRankList(RankTypeEnum.Fans);
        Assert.Single(ranked, t => t.ID == a.ID);
        Assert.True(ranked.IndexOf(b) < ranked.IndexOf(a));

        int team = b.TeamInstID;
        Assert.True(TribeInfo.Instance.DeleteInst(b.ID));
        Assert.Null(TribeInfo.Instance.GetInst(b.ID));
        Assert.Null(TeamInfo.Instance.GetInst(team));
        Assert.DoesNotContain(b, TribeRankHelper.GetRankList(RankTypeEnum.Fans));
    }
}
