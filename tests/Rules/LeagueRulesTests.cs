using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PriroNex.Common;
using PriroNex.Control;
using PriroNex.Model;
using Xunit;
using ZyGames.Framework.Cache.Generic;
using ZyGames.Framework.Common.Serialization;
using static PriroNex.Common.LocalData;

/// <summary>
/// The league's rules as the server runs them: a match from its talk screen to its end, the
/// result from the teams' attributes, the table after a round, the reward and the next league.
/// </summary>
public class LeagueRulesTests
{
    public LeagueRulesTests()
    {
        CommonManager.Instance.IsServer = true;
        LocalDataReader.InitialDatas(false, false);
    }

    static void SetAttribs(int team, int value)
    {
        foreach (PlayerInst p in PlayerInfo.Instance.GetPlayerListByTeam(team, true).DataList)
        {
            p.AttIntel = p.AttReaction = p.AttGrowth = p.AttTeamwork = value;
        }
    }

    /// <summary>
    /// A match the client plays: the slot machine and the first half while it is prepared, then
    /// the talk game of the second half and the end; each little game is paid from the league
    /// row, and refused without the money.
    /// </summary>
    [Fact]
    public void MatchGoesFromTheTalkScreenToItsEndWithPaidLittleGames()
    {
        TribeInst tribe = RulesTests.NewClub();
        LeagueInst league = TribeInfo.Instance.GetCurLeagueInst(tribe.ID);
        LeagueData row = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(league.Grade);
        MatchInst match = LeagueInfo.Instance.GetCurMatchInst(tribe.ID, league.ID);
        SetAttribs(tribe.TeamInstID, 2); // far weaker: the first half stops for the talk game
        int me = tribe.TeamInstID;

        Assert.Equal(MatchStateEnum.Prepare, MatchInfo.Instance.StartMatch(league.ID, match.ID, me, false).MyState);
        Assert.Equal(LeagueStateEnum.Start, league.MyState);
        tribe.Money = row.SlotGame - 1;
        MatchInfo.Instance.DoMatchGame(league.ID, match.ID, me, 4);
        Assert.Equal(0, match.LittleGameCount);
        tribe.Money = 10000;
        MatchInfo.Instance.DoMatchGame(league.ID, match.ID, me, 4);
        Assert.Equal(1, match.LittleGameCount);
        Assert.Equal(10000 - row.SlotGame, tribe.Money);

        List<MatchProgInst> first = MatchInfo.Instance.EndMatchGame(league.ID, match.ID, me).DataList;
        Assert.Equal(MatchProgTypeEnum.Game, first.Last().MyType);
        Assert.Equal(0, match.Winner);
        Assert.Equal(MatchStateEnum.Start, match.MyState);
        Assert.Null(MatchInfo.Instance.EndMatchGame(league.ID, match.ID, me));
        Assert.Equal(MatchStateEnum.Start, MatchInfo.Instance.EndMatch(league.ID, match.ID).MyState);

        tribe.Money = row.TalkGame3 - 1;
        Assert.Null(MatchInfo.Instance.EndMatchTalk(league.ID, match.ID, me, 3));
        tribe.Money = 10000;
        List<MatchProgInst> second = MatchInfo.Instance.EndMatchTalk(league.ID, match.ID, me, 3).DataList;
        Assert.Equal(10000 - row.TalkGame3, tribe.Money);
        Assert.True(second[0].TimeSecs >= first.Last().TimeSecs);
        Assert.Contains(match.Winner, match.TeamList);
        Assert.Equal(MatchStateEnum.Complete, MatchInfo.Instance.EndMatch(league.ID, match.ID).MyState);
    }

    /// <summary>
    /// The stronger side wins whether it is listed first or second, and the simulation keeps a
    /// morale for both sides.
    /// </summary>
    [Fact]
    public void TheStrongerTeamWinsFirstOrSecond()
    {
        TribeInst tribe = RulesTests.NewClub();
        LeagueInst league = LeagueInfo.Instance.GetInst(tribe.ID, tribe.LeagueInstID);
        for (int strong = 0; strong < 2; strong++)
        {
            // Grade 99: teams of their own, which no league draws.
            TeamInst a = TeamInfo.Instance.CreateTeamInst(0, 0, 99, false);
            TeamInst b = TeamInfo.Instance.CreateTeamInst(0, 0, 99, false);
            SetAttribs(a.ID, strong == 0 ? 20 : 8);
            SetAttribs(b.ID, strong == 0 ? 8 : 20);
            MatchInst match = MatchInfo.Instance.CreateMatchInst(league, 0, a.ID, b.ID);
            MatchInfo.Instance.StartMatch(league.ID, match.ID, 0, true);
            Assert.Equal(match.TeamList[strong], match.Winner);
            Assert.DoesNotContain(match.Momentums, float.IsNaN);
        }
    }

    /// <summary>
    /// A match of no club (a league of tribe 0) is played and ends: its teams count it.
    /// </summary>
    [Fact]
    public void MatchOfNoClubEnds()
    {
        TeamInst a = TeamInfo.Instance.CreateTeamInst(0, 0, 99, false);
        TeamInst b = TeamInfo.Instance.CreateTeamInst(0, 0, 99, false);
        LeagueInst league = new LeagueInst { ID = 1, TribeInstID = 0, Members = new CacheList<int> { a.ID, b.ID }, Matches = new CacheList<int>() };
        LeagueInfo.Instance.UpdateInst(league);
        MatchInst match = MatchInfo.Instance.CreateMatchInst(league, 0, a.ID, b.ID);
        MatchInfo.Instance.StartMatch(league.ID, match.ID, 0, true);
        Assert.Equal(MatchStateEnum.Complete, MatchInfo.Instance.EndMatch(league.ID, match.ID).MyState);
        Assert.Equal(1, a.Total);
    }

    /// <summary>
    /// A member without an entry in the table is passed over when a match's point is added.
    /// </summary>
    [Fact]
    public void PointIsAddedWhenAMemberHasNoEntry()
    {
        TribeInst tribe = RulesTests.NewClub();
        LeagueInst league = LeagueInfo.Instance.GetInst(tribe.ID, tribe.LeagueInstID);
        LeagueRankInfo.Instance.DelelInst(league.ID, league.Members[1]);
        LeagueRankInfo.Instance.AddMatchPoint(league, tribe.TeamInstID, 1);
        LeagueRankInst mine = LeagueRankInfo.Instance.GetInst(league.ID, tribe.TeamInstID);
        Assert.Equal(1, mine.Point);
        Assert.Equal(1, mine.Rank);
    }

    /// <summary>
    /// A league written as the store and the network write it and read back keeps its matches.
    /// </summary>
    [Fact]
    public void LeagueKeepsItsMatchesWhenWrittenAndRead()
    {
        TribeInst tribe = RulesTests.NewClub();
        LeagueInst league = LeagueInfo.Instance.GetInst(tribe.ID, tribe.LeagueInstID);
        using (MemoryStream stream = new MemoryStream())
        {
            ProtoBuf.Serializer.Serialize(stream, league);
            Assert.Equal(league.Matches, ProtoBufUtils.Deserialize<LeagueInst>(stream.ToArray()).Matches);
        }
    }

    /// <summary>
    /// After each round every match of it is played and each team's place follows its points.
    /// </summary>
    [Fact]
    public void TableAfterEachRoundFollowsThePoints()
    {
        TribeInst tribe = RulesTests.NewClub();
        for (int round = 0; round < 2; round++)
        {
            LeagueInst league = TribeInfo.Instance.GetCurLeagueInst(tribe.ID);
            Assert.Equal(round, league.CurRound);
            RulesTests.PlayOwnMatch(tribe);
            Assert.True(SpinWait.SpinUntil(() => league.MyState == LeagueStateEnum.AfterRound, 5000));
            Assert.All(MatchInfo.Instance.GetMatchListByLeague(tribe.ID, league.ID, round).DataList,
                m => Assert.Equal(MatchStateEnum.Complete, m.MyState));
            List<LeagueRankInst> table = LeagueRankInfo.Instance.GetLeagueRankList(tribe.ID, league.ID).DataList;
            Assert.Equal(4 * (round + 1), table.Sum(r => r.Point));
            Assert.All(table, r => Assert.Equal(1 + table.Count(o => o.Point > r.Point), r.Rank));
            TribeInfo.Instance.GoNextDay(tribe.ID);
        }
    }

    /// <summary>
    /// At the league's end the club gets the prize money of its place, once, and the next league
    /// is a grade up for the first, a grade down for the last, the same grade otherwise.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 2)]
    [InlineData(10, 1, 10)]
    [InlineData(2, 4, 2)]
    [InlineData(2, 8, 1)]
    [InlineData(1, 8, 1)]
    public void RewardByPlaceAndNextLeague(int grade, int rank, int next)
    {
        TribeInst tribe = RulesTests.NewClub();
        LeagueInst league = LeagueInfo.Instance.CreateLeagueInst(tribe.ID, grade);
        int[] others = Enumerable.Range(1, 8).Where(x => x != rank).ToArray();
        int k = 0;
        foreach (LeagueRankInst r in LeagueRankInfo.Instance.GetRankListByLeague(league))
        {
            r.Rank = r.TeamInstID == tribe.TeamInstID ? rank : others[k++];
        }
        Assert.Empty(LeagueInfo.Instance.GetLeagueReward(tribe.ID, league.ID));
        league.CurRound = league.Rounds - 1;
        league.State = (int)LeagueStateEnum.AfterRound;

        int money = tribe.Money;
        int prize = LocalDataManager.Instance.DataBank.LeagueDB.GetDataByKey(grade).TopMoneyList[rank - 1];
        Assert.Equal(prize, LeagueInfo.Instance.GetLeagueReward(tribe.ID, league.ID)[(int)ItemTypeEnum.Money]);
        Assert.Equal(money + prize, tribe.Money);
        Assert.Empty(LeagueInfo.Instance.GetLeagueReward(tribe.ID, league.ID));

        LeagueInst nextLeague = LeagueInfo.Instance.FinishAndStartNextLeague(tribe.ID, league.ID);
        Assert.Equal(next, nextLeague.Grade);
        Assert.Equal(nextLeague.ID, tribe.LeagueInstID);
        Assert.Equal(0, nextLeague.CurRound);
    }
}
