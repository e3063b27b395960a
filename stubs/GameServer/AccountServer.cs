// Stand-in for the game's account server (part of the GameServer stand-in, see Program.cs).
// Handler=LoginIMEI&IMEI=<id>&sign=<md5>, values URL-encoded: the sign must be
// NetWriter.getMd5String of the query before "&sign=" followed by the key
// ActionCommon.RequestAccountServer sets. Each IMEI (decoded) gets one user id and one token,
// answered in the JSON Login.LoginResult reads. A bad signature, another handler or a missing
// IMEI gets an empty reply, which the client reads as no result.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

class AccountServer
{
    /// <summary>
    /// The key the client signs with (ActionCommon.RequestAccountServer).
    /// </summary>
    internal const string SignKey = "YOUR_SIGN_KEY";

    internal class Account
    {
        public int UserID;
        public string Token;
        public string PassportId;
    }

    readonly Dictionary<string, Account> m_by_imei = new Dictionary<string, Account>();
    readonly Dictionary<string, Account> m_by_token = new Dictionary<string, Account>();
    int m_last_user_id;

    internal Account FindByToken(string token)
    {
        Account account;
        m_by_token.TryGetValue(token ?? string.Empty, out account);
        return account;
    }

    /// <summary>
    /// The reply to the query string (without '?') of a request to the account URL.
    /// </summary>
    /// <summary>
    /// The fields of a query or form signed as the client signs it: the MD5 of the text before
    /// "&sign=" with the key after it. decode reads a name or value as sent (the game's form and
    /// the account query escape them).
    /// </summary>
    internal static Dictionary<string, string> ReadSigned(string text, Func<string, string> decode, out string signed, out bool sign_ok)
    {
        int at = text.LastIndexOf("&sign=", StringComparison.Ordinal);
        signed = at < 0 ? text : text.Substring(0, at);
        sign_ok = at >= 0 && string.Equals(text.Substring(at + 6), NetWriter.getMd5String(signed + SignKey), StringComparison.OrdinalIgnoreCase);
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (string pair in signed.Split('&'))
        {
            int eq = pair.IndexOf('=');
            if (eq > 0)
            {
                fields[decode(pair.Substring(0, eq))] = decode(pair.Substring(eq + 1));
            }
        }
        return fields;
    }

    internal string Handle(string query)
    {
        string refusal = null;
        string signed;
        bool sign_ok;
        Dictionary<string, string> fields = ReadSigned(query, Uri.UnescapeDataString, out signed, out sign_ok);
        string handler, imei;
        fields.TryGetValue("Handler", out handler);
        fields.TryGetValue("IMEI", out imei);
        if (!sign_ok)
        {
            refusal = "bad sign";
        }
        else if (handler != "LoginIMEI")
        {
            refusal = "unknown handler " + handler;
        }
        else if (string.IsNullOrEmpty(imei))
        {
            refusal = "no IMEI";
        }
        if (refusal != null)
        {
            Console.WriteLine(Program.Stamp() + "account " + signed + " -> refused: " + refusal);
            return string.Empty;
        }

        Account account;
        if (!m_by_imei.TryGetValue(imei, out account))
        {
            account = new Account();
            account.UserID = ++m_last_user_id;
            account.Token = Guid.NewGuid().ToString("N");
            account.PassportId = "Z" + account.UserID;
            m_by_imei[imei] = account;
            m_by_token[account.Token] = account;
        }
        Console.WriteLine(Program.Stamp() + "account " + signed + " -> user " + account.UserID);
        return JsonConvert.SerializeObject(new
        {
            StateCode = 0,
            StateDescription = string.Empty,
            Vesion = "1.0",
            Handler = handler,
            Data = new { PassportId = account.PassportId, UserID = account.UserID, Token = account.Token, IsGuest = true, UserType = 0 },
        });
    }
}
