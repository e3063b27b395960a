/*
 * Exercises the account and game server directly through the client's network code: logins of new
 * devices, token validation with 1001, deletion of a club, and raw HTTP with a wrong signature.
 * The constructor builds a fresh client on the shared server for every test, so each test's
 * AccountInfo starts from what its own login returns.
 */
using System;
using System.Net.Http;
using PriroNex.Model;
using UnityEngine;
using Xunit;

/// <summary>
/// The stand-in account and game server, run as its own process, as the client's login meets it.
/// </summary>
[Collection("GameServer")]
public class GameServerTests
{
    public GameServerTests(GameServerFixture server)
    {
        server.Client();
    }

    [Fact]
    public void NewDeviceGetsANewClubWithATeamAndKeepsIt()
    {
        int user = GameServerFixture.LoginNewDevice();
        int tribeid = AccountInfo.TribeInstID;
        Assert.True(tribeid > 0);
        TribeInst tribe = GameServerFixture.Reply<TribeInst>(cb => TribeInfoParser.SubmitGetInst(tribeid, cb));
        // The new club belongs to the user that just logged in, and its team has five players.
        Assert.Equal(user, tribe.UserID);
        TeamInst team = GameServerFixture.Reply<TeamInst>(cb => TeamInfoParser.SubmitGetInst(tribe.TeamInstID, cb));
        Assert.Equal(5, team.PlayerList.Count);

        // Validating the same token again keeps the same club.
        GameServerFixture.ValidToken(AccountInfo.Token);
        Assert.Equal(tribeid, AccountInfo.TribeInstID);

        Assert.True(GameServerFixture.Reply<bool>(cb => TribeInfoParser.SubmitDeleteInst(tribeid, cb)));
        // After the club is deleted, validating again gives the user a new club with another
        // positive id.
        GameServerFixture.ValidToken(AccountInfo.Token);
        Assert.NotEqual(tribeid, AccountInfo.TribeInstID);
        Assert.True(AccountInfo.TribeInstID > 0);
    }

    [Fact]
    public void DeviceIdsThatDifferAfterAnAmpersandAreTwoUsers()
    {
        string id = Guid.NewGuid().ToString("N");
        // The ids differ only after an ampersand, the query-string separator, yet the two logins
        // still return different user ids.
        Assert.NotEqual(GameServerFixture.LoginNewDevice(id + "&1"), GameServerFixture.LoginNewDevice(id + "&2"));
    }

    [Fact]
    public void BadSignatureGetsNoLogin()
    {
        string query = "Handler=LoginIMEI&IMEI=" + Guid.NewGuid();
        // Signed with the MD5 of the query and a wrong key, so the server must not log the device
        // in.
        string sign = NetWriter.getMd5String(query + "NOT_THE_KEY");
        string reply = new HttpClient().GetStringAsync(CommonLocal.Instance.LoginURL + "?" + query + "&sign=" + sign).Result;
        Assert.Null(JsonUtility.FromJson<Login.LoginResult>(reply));
    }

    [Fact]
    public void UnknownTokenGetsNoCallback()
    {
        bool called = false;
        GameServerFixture.WithLog(log =>
        {
            ActionParam args = new ActionParam();
            args["Token"] = "no-such-token";
            NetWriter.SetUrl(CommonLocal.Instance.GameURL);
            Net.Instance.Send(1001, r => called = true, args, true);
            // The server logs the unknown token; the short wait afterwards gives a late callback
            // time to arrive before called is checked.
            Assert.True(GameServerFixture.StepUntil(() => log.ToString().Contains("unknown token")));
            GameServerFixture.StepUntil(() => called, 0.2);
        });
        Assert.False(called);
    }
}
