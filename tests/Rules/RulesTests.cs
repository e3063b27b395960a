using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using PriroNex.Common;
using PriroNex.Control;
using PriroNex.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The shared rules as the game server runs them: IsServer on, tables loaded by LocalDataReader.
/// </summary>
public class RulesTests
{
    static RulesTests()
    {
        LocalDataReader.InitialDatas(false, false);
    }

    public RulesTests()
    {
        CommonManager.Instance.IsServer = true;
    }

    static int m_user = 1000;

    internal static TribeInst NewClub()
    {
        return TribeInfo.Instance.CreateTribeInst(++m_user, "");
    }

    internal static List<PlayerInst> Players(TribeInst tribe)
    {
        return PlayerInfo.Instance.GetPlayerListByTeam(tribe.TeamInstID, false).DataList;
    }

    internal static MatchInst PlayOwnMatch(TribeInst tribe)
    {
        LeagueInst league = TribeInfo.Instance.GetCurLeagueInst(tribe.ID);
        MatchInst match = LeagueInfo.Instance.GetCurMatchInst(tribe.ID, league.ID);
        MatchInfo.Instance.StartMatch(league.ID, match.ID, 0, true);
        return MatchInfo.Instance.EndMatch(league.ID, match.ID);
    }

    [Fact]
    public void NewClubPlaysItsFirstLeagueMatch()
    {
        TribeInst tribe = NewClub();
        TeamInst team = TeamInfo.Instance.GetInst(tribe.TeamInstID);
        Assert.Equal(5, team.PlayerList.Count);
        Assert.Equal(5, PlayerInfo.Instance.GetPlayerListByTeam(team.ID, true).DataList.Count);
        LeagueInst league = LeagueInfo.Instance.GetInst(tribe.ID, tribe.LeagueInstID);
        Assert.Equal(8, league.Members.Count);
        Assert.Equal(14, league.Rounds);
        Assert.Equal(56, league.Matches.Count);

        MatchInst match = PlayOwnMatch(tribe);
        Assert.Equal(MatchStateEnum.Complete, match.MyState);
        Assert.Contains(match.Winner, match.TeamList);
        List<LeagueRankInst> ranks = LeagueRankInfo.Instance.GetLeagueRankList(tribe.ID, league.ID).DataList;
        Assert.Equal(1, ranks.First(r => r.TeamInstID == match.Winner).Point);
        Assert.Equal(1, ranks.First(r => r.TeamInstID == match.Winner).Rank);
    }

    /// <summary>
    /// The server plays the round's other matches on a pool thread; when they are done the league
    /// is after its round, and the next read of the league moves it to the next round.
    /// </summary>
    [Fact]
    public void RoundEndsWhenTheOtherMatchesAreDone()
    {
        TribeInst tribe = NewClub();
        LeagueInst league = LeagueInfo.Instance.GetInst(tribe.ID, tribe.LeagueInstID);
        PlayOwnMatch(tribe);
        SpinWait.SpinUntil(() => league.MyState == LeagueStateEnum.AfterRound, 5000);
        MatchInstData round = MatchInfo.Instance.GetMatchListByLeague(tribe.ID, league.ID, 0);
        Assert.All(round.DataList, m => Assert.Equal(MatchStateEnum.Complete, m.MyState));
        Assert.Equal(4, LeagueRankInfo.Instance.GetRankListByLeague(league).Sum(r => r.Point));

        Assert.Equal(1, TribeInfo.Instance.GetCurLeagueInst(tribe.ID).CurRound);
        Assert.Equal(LeagueStateEnum.Start, league.MyState);
    }

    /// <summary>
    /// A day passes only once its match is played, also when asked at once, before the round's
    /// other matches are done; the week's end pays the salaries.
    /// </summary>
    [Fact]
    public void DayPassesAfterItsMatchAndTheWeekPaysSalaries()
    {
        TribeInst tribe = NewClub();
        TribeInfo.Instance.GoNextDay(tribe.ID);
        Assert.Equal(0, tribe.TotalDay);

        for (int day = 0; day < 7; day++)
        {
            PlayOwnMatch(tribe);
            int money = tribe.Money;
            TribeInfo.Instance.GoNextDay(tribe.ID);
            Assert.Equal(day + 1, tribe.TotalDay);
            if (day == 6)
            {
                int salaries = PlayerInfo.Instance.GetPlayerListByTeam(tribe.TeamInstID, false).DataList.Sum(p => p.Salary);
                Assert.Equal(money - salaries, tribe.Money);
                Assert.Empty(tribe.IncomeFlows);
            }
        }
    }

    /// <summary>
    /// Binary records of a table row read back field by field: a row whose texts are unset (no
    /// Icon or Info), and a config element whose ItemCount does not parse (written as 0).
    /// </summary>
    [Fact]
    public void BinaryRecordsOfATableRowReadBack()
    {
        LocalData.TableItemData row = LocalDataManager.Instance.DataBank.TableItemDB.GetDataByKey(1);
        SecurityElement node = new SecurityElement("Data");
        node.AddAttribute("ItemCount", "5O0");
        node.AddAttribute("ItemID", "4");
        node.AddAttribute("Name", row.Name);
        node.AddAttribute("Weight", "40");
        MemoryStream stream = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(stream);
        CommonManager.Instance.WriteBinaryData(row, ref bw);
        CommonManager.WriteBinaryData<LocalData.TableItemData>(node, ref bw);

        stream.Position = 0;
        BinaryReader br = new BinaryReader(stream);
        LocalData.TableItemData read = CommonManager.Instance.ReadBinaryData<LocalData.TableItemData>(ref br);
        Assert.Equal((1, 4, 500, 40, "资金"), (read.ID, read.ItemID, read.ItemCount, read.Weight, read.Name));
        read = CommonManager.Instance.ReadBinaryData<LocalData.TableItemData>(ref br);
        Assert.Equal((4, 0, 40, "资金"), (read.ItemID, read.ItemCount, read.Weight, read.Name));
    }
}
