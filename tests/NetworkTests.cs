using System.Collections.Generic;
using System.Net;
using PriroNex.Common;
using PriroNex.Control;
using PriroNex.Model;
using Xunit;

/// <summary>
/// The client's parsers and Action classes against the stand-in server, one reply kind each.
/// </summary>
[Collection("GameServer")]
public class NetworkTests
{
    public NetworkTests(GameServerFixture server)
    {
        // Points the client at the fixture's server before the login, which needs it.
        server.Client();
        GameServerFixture.LoginNewDevice();
    }

    [Fact]
    public void ParserGetsTheClubInItsCallbackAndTheCache()
    {
        TribeInst tribe = GameServerFixture.Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, cb));
        Assert.Equal(AccountInfo.TribeInstID, tribe.ID);
        Assert.Equal(AccountInfo.UserID, tribe.UserID);
        // The callback's object and the cached club are one instance, not two equal copies.
        Assert.Same(tribe, AccountInfo.MyTribe);
    }

    [Fact]
    public void PlayerListFillsTheCacheAndTotalBPMatchesIt()
    {
        TribeInst tribe = GameServerFixture.Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, cb));
        GameServerFixture.Reply<TeamInst>(cb => TeamInfoParser.SubmitGetInst(tribe.TeamInstID, cb));
        PlayerInstData players = GameServerFixture.Reply<PlayerInstData>(cb => PlayerInfoParser.SubmitGetPlayerListByTeam(tribe.TeamInstID, true, cb));
        Assert.Equal(5, players.DataList.Count);
        // The team must be fetched first; the player cache here is looked up by team and player
        // ID.
        Assert.Same(players.DataList[0], PlayerInfo.Instance.GetInst(tribe.TeamInstID, players.DataList[0].ID));

        int total = GameServerFixture.Reply<int>(cb => TribeInfoParser.SubmitGetTotalBP(tribe.TeamInstID, cb));
        Assert.True(total > 0);
        // The server's total must equal the client's own sum over the cached players.
        Assert.Equal(TribeInfo.Instance.GetTotalBP(tribe.TeamInstID), total);
    }

    [Fact]
    public void BuyGoodsAnswersWhatItGaveAndRefreshesTheClub()
    {
        int diamond = GameServerFixture.Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(AccountInfo.TribeInstID, cb)).Diamond;
        Dictionary<int, int> got = GameServerFixture.Reply<Dictionary<int, int>>(cb => TribeInfoParser.SubmitBuyGoods(AccountInfo.TribeInstID, 1, cb));
        Assert.Equal(new Dictionary<int, int> { { 2, 5 } }, got);
        // The reply comes before the refreshed club, so frames are stepped until the diamond count
        // drops by 10.
        Assert.True(GameServerFixture.StepUntil(() => AccountInfo.MyTribe.Diamond == diamond - 10));
    }

    [Fact]
    public void ReplyCutShortHasNoHead()
    {
        // A bare listener on a free port stands in for the game server, so the reply bytes can be
        // chosen by hand.
        string url = "http://127.0.0.1:" + GameServerFixture.FreePort() + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        try
        {
            GameServerFixture.WithLog(log =>
            {
                // Two bytes: not even the length of the head.
                listener.GetContextAsync().ContinueWith(t => t.Result.Response.Close(new byte[] { 2, 0 }, false));
                ActionParam args = new ActionParam();
                args["Token"] = AccountInfo.Token;
                NetWriter.SetUrl(url);
                // Action 1001 is sent with only the token; its reply is the two bytes above, and
                // the log must report a missing head.
                Net.Instance.Send(1001, null, args, false);
                Assert.True(GameServerFixture.StepUntil(() => log.ToString().Contains("the reply has no valid head")));
            });
        }
        finally
        {
            listener.Close();
        }
    }

    [Fact]
    public void RunTableAnswersOneTableItemPerSpin()
    {
        // A spin with false is paid, unlike the free daily spin in DaysRulesTests, which answers a
        // type 1 item; here 10 paid spins must each answer a type 0 item.
        List<int> items = GameServerFixture.Reply<List<int>>(cb => TribeInfoParser.SubmitRunTable(AccountInfo.TribeInstID, false, 10, cb));
        Assert.Equal(10, items.Count);
        Assert.All(items, id => Assert.Equal(0, LocalDataManager.Instance.DataBank.TableItemDB.GetDataByKey(id).Type));
    }
}
