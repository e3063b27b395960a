// Stand-in for the client network library's request writer (NetWriter); compiled into the game
// assembly with the rest of stubs/Net.
//
// The wire of this stand-in library (stubs/GameServer reads the same):
//   request = a UTF-8 form string "key=value&key=value..." POSTed to the URL of SetUrl, each value
//   URL-encoded (Uri.EscapeDataString), ints as decimal text, bools as "true"/"false". Net.Send
//   writes "actionId" first, then the Action's own fields (SendParameter); PostData adds the
//   session ("Sid" = AccountInfo.SessionID, "Uid" = AccountInfo.UserID) and ends with
//   "sign" = getMd5String(everything before "&sign=" followed by the key of SetMd5Key).
//   The reply layout is in NetReader.cs.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

public class NetWriter
{
    static readonly NetWriter s_instance = new NetWriter();
    static string s_url = string.Empty;
    static string s_md5_key = string.Empty;

    readonly StringBuilder m_fields = new StringBuilder();

    public static NetWriter Instance
    {
        get { return s_instance; }
    }

    public static void SetUrl(string url)
    {
        s_url = url;
    }

    internal static string Url
    {
        get { return s_url; }
    }

    public static void SetMd5Key(string key)
    {
        s_md5_key = key ?? string.Empty;
    }

    public static string GetMd5Key()
    {
        return s_md5_key;
    }

    /// <summary>
    /// The MD5 of the UTF-8 bytes of s, as 32 lower-case hex digits.
    /// </summary>
    public static string getMd5String(string s)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(s ?? string.Empty));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    /// <summary>
    /// Clears the fields written into the shared instance.
    /// </summary>
    public static void resetData()
    {
        s_instance.m_fields.Clear();
    }

    public void writeInt32(string name, int v)
    {
        Append(name, v.ToString(CultureInfo.InvariantCulture));
    }

    public void writeString(string name, string v)
    {
        Append(name, v);
    }

    public void writeBool(string name, bool v)
    {
        Append(name, v ? "true" : "false");
    }

    /// <summary>
    /// The request body: the fields written so far, the session, and the signature over them.
    /// </summary>
    public byte[] PostData()
    {
        StringBuilder body = new StringBuilder(m_fields.ToString());
        AppendTo(body, "Sid", AccountInfo.SessionID);
        AppendTo(body, "Uid", AccountInfo.UserID.ToString(CultureInfo.InvariantCulture));
        string unsigned = body.ToString();
        AppendTo(body, "sign", getMd5String(unsigned + s_md5_key));
        return Encoding.UTF8.GetBytes(body.ToString());
    }

    void Append(string name, string value)
    {
        AppendTo(m_fields, name, value);
    }

    static void AppendTo(StringBuilder body, string name, string value)
    {
        if (body.Length > 0)
        {
            body.Append('&');
        }
        body.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value ?? string.Empty));
    }
}
