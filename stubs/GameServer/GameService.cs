// Stand-in for the game server (part of the GameServer stand-in, see Program.cs). A request is the
// signed form string stubs/Net writes (actionId, the Action's fields, Sid, Uid, sign); the reply is
// DefaultHeadFormater's layout (int32 total length, int32 status, int32 msg id, string description,
// int32 action id, string time; int32 little-endian, string = int32 byte count + UTF-8), then the
// body the Action<id> class reads. Status 0 is success; any refusal or error is status 1 with the
// reason as description and no body.
//   1001  token -> user -> club: the first login (or the first after the club was deleted) makes
//         the club with TribeInfo.CreateTribeInst and records it in the user's GameUser.
//   1004  a page of TribeRankHelper.GetRankList for the rank type asked, and the caller's place.
//   1005  an order id; 1006 answers unpaid (nothing granted): billing is not rebuilt; nor does
//         11013 sell goods priced in real money.
//   other the [SubmitMethod(ProtoID = id)] method of a PriroNex.Control class, called on its
//         Instance with the fields as arguments by parameter name; its return value written as
//         the Action reads it: int; bool as "true"/"false"; Dictionary<int,int> and List<int> as a
//         count then the items (null as count 0); any other type as "true" then its protobuf bytes,
//         or "false" for null.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PriroNex.BLL.Middleware;
using PriroNex.Common;
using PriroNex.Control;
using PriroNex.Model;
using ZyGames.Framework.Cache.Generic;

class GameService
{
    class Refusal : Exception
    {
        public Refusal(string message) : base(message)
        {
        }
    }

    readonly AccountServer m_accounts;
    readonly Dictionary<string, AccountServer.Account> m_sessions = new Dictionary<string, AccountServer.Account>();
    readonly Dictionary<int, MethodInfo> m_methods = new Dictionary<int, MethodInfo>();
    int m_last_order;

    internal GameService(AccountServer accounts)
    {
        m_accounts = accounts;
        foreach (Type type in typeof(TribeInfo).Assembly.GetTypes().Where(t => t.Namespace == "PriroNex.Control"))
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                SubmitMethodAttribute submit = method.GetCustomAttribute<SubmitMethodAttribute>();
                if (submit != null)
                {
                    m_methods[submit.ProtoID] = method;
                }
            }
        }
    }

    /// <summary>
    /// The reply to the body of a request to the game URL.
    /// </summary>
    internal byte[] Handle(string request)
    {
        int action_id = 0;
        bool sign_ok;
        Dictionary<string, string> fields = AccountServer.ReadSigned(request, Uri.UnescapeDataString, out _, out sign_ok);
        string log = string.Join(" ", fields.Where(f => f.Key != "actionId").Select(f => f.Key + "=" + f.Value));
        BodyWriter body = new BodyWriter();
        int status = 0;
        string description = string.Empty;
        try
        {
            string text;
            if (!fields.TryGetValue("actionId", out text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out action_id))
            {
                throw new Refusal("no actionId");
            }
            if (!sign_ok)
            {
                throw new Refusal("bad sign");
            }
            Run(action_id, fields, body);
        }
        catch (Exception e)
        {
            Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            status = 1;
            description = inner is Refusal ? inner.Message : inner.GetType().Name + ": " + inner.Message;
            body = new BodyWriter();
            if (!(inner is Refusal))
            {
                Console.WriteLine(inner);
            }
        }
        Console.WriteLine(Program.Stamp() + "game " + action_id + " " + log + " -> " + (status == 0 ? "ok, " + body.Length + " bytes" : "status " + status + ", " + description));

        BodyWriter head = new BodyWriter();
        head.WriteInt(status);
        head.WriteInt(0);
        head.WriteString(description);
        head.WriteInt(action_id);
        head.WriteString(CommonManager.Instance.CurDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        byte[] head_bytes = head.ToArray();
        byte[] body_bytes = body.ToArray();
        BodyWriter reply = new BodyWriter();
        reply.WriteInt(4 + head_bytes.Length + body_bytes.Length);
        reply.WriteRaw(head_bytes);
        reply.WriteRaw(body_bytes);
        return reply.ToArray();
    }

    void Run(int action_id, Dictionary<string, string> fields, BodyWriter body)
    {
        switch (action_id)
        {
            case 1001:
                Login(fields, body);
                return;
            case 1004:
                RankList(fields, body);
                return;
            case 1005:
                string order = (++m_last_order).ToString(CultureInfo.InvariantCulture);
                body.WriteString(order);
                body.WriteString(order);
                return;
            case 1006:
                body.WriteInt(0);
                return;
            case 11013:
                // Goods priced in real money are paid through the store, and billing is not
                // rebuilt: they are never sold here (unpaid, nothing granted).
                LocalData.GoodsData goods = LocalDataManager.Instance.DataBank.GoodsDB.GetDataByKey(IntField(fields, "goodsid"));
                if (goods != null && goods.MyPriceType == LocalData.ProductTypeEnum.RMB)
                {
                    body.WriteInt(0);
                    return;
                }
                break;
        }

        MethodInfo method;
        if (!m_methods.TryGetValue(action_id, out method))
        {
            throw new Refusal("no method for action " + action_id);
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            string text;
            if (fields.TryGetValue(parameters[i].Name, out text))
            {
                args[i] = Convert.ChangeType(text, parameters[i].ParameterType, CultureInfo.InvariantCulture);
            }
            else if (parameters[i].HasDefaultValue)
            {
                args[i] = parameters[i].DefaultValue;
            }
            else
            {
                throw new Refusal("no field " + parameters[i].Name);
            }
        }
        object instance = method.DeclaringType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        object ret = method.Invoke(instance, args);

        Type rtype = method.ReturnType;
        if (rtype == typeof(int))
        {
            body.WriteInt((int)ret);
        }
        else if (rtype == typeof(bool))
        {
            body.WriteString((bool)ret ? "true" : "false");
        }
        else if (rtype == typeof(Dictionary<int, int>))
        {
            Dictionary<int, int> dic = (Dictionary<int, int>)ret;
            body.WriteInt(dic == null ? 0 : dic.Count);
            if (dic != null)
            {
                foreach (KeyValuePair<int, int> pair in dic)
                {
                    body.WriteInt(pair.Key);
                    body.WriteInt(pair.Value);
                }
            }
        }
        else if (rtype == typeof(List<int>))
        {
            List<int> list = (List<int>)ret;
            body.WriteInt(list == null ? 0 : list.Count);
            if (list != null)
            {
                foreach (int item in list)
                {
                    body.WriteInt(item);
                }
            }
        }
        else
        {
            body.WriteString(ret != null ? "true" : "false");
            if (ret != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    ProtoBuf.Serializer.NonGeneric.Serialize(stream, ret);
                    body.WriteBytes(stream.ToArray());
                }
            }
        }
    }

    void Login(Dictionary<string, string> fields, BodyWriter body)
    {
        string token;
        fields.TryGetValue("Token", out token);
        AccountServer.Account account = m_accounts.FindByToken(token);
        if (account == null)
        {
            throw new Refusal("unknown token");
        }

        PersonalCacheStruct<GameUser> users = new PersonalCacheStruct<GameUser>();
        GameUser user = users.FindKey(account.UserID.ToString(CultureInfo.InvariantCulture));
        if (user == null)
        {
            user = new GameUser { UserID = account.UserID, TribeIDs = new CacheList<int>() };
            users.Add(user);
        }
        TribeInst tribe = CurrentTribe(user);
        if (tribe == null)
        {
            tribe = TribeInfo.Instance.CreateTribeInst(account.UserID, string.Empty);
            user.ModifyLocked(() => user.TribeIDs.Add(tribe.ID));
            user.TriggerNotify();
        }
        string session = Guid.NewGuid().ToString("N");
        m_sessions[session] = account;

        body.WriteInt(tribe.ID);
        body.WriteString(session);
        body.WriteString(account.UserID.ToString(CultureInfo.InvariantCulture));
        body.WriteInt(0);
        body.WriteString(CommonManager.Instance.CurDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        body.WriteInt(0);
        body.WriteString(account.PassportId);
    }

    void RankList(Dictionary<string, string> fields, BodyWriter body)
    {
        RankTypeEnum rank_type = (RankTypeEnum)IntField(fields, "RankType");
        int page_index = Math.Max(1, IntField(fields, "pageIndex"));
        int page_size = Math.Max(1, IntField(fields, "PageSize"));
        List<TribeInst> ranked = TribeRankHelper.GetRankList(rank_type);

        int my_rank = 0;
        string session;
        AccountServer.Account account;
        if (fields.TryGetValue("Sid", out session) && m_sessions.TryGetValue(session, out account))
        {
            GameUser user = new PersonalCacheStruct<GameUser>().FindKey(account.UserID.ToString(CultureInfo.InvariantCulture));
            TribeInst mine = user == null ? null : CurrentTribe(user);
            my_rank = mine == null ? 0 : ranked.FindIndex(t => t.ID == mine.ID) + 1;
        }

        int first = (page_index - 1) * page_size;
        int count = Math.Max(0, Math.Min(page_size, ranked.Count - first));
        body.WriteInt((ranked.Count + page_size - 1) / page_size);
        body.WriteInt(count);
        for (int i = first; i < first + count; i++)
        {
            body.WriteInt(i + 1);
            body.WriteInt(ranked[i].ID);
            body.WriteString(ranked[i].Name);
            body.WriteInt(TribeRankHelper.GetScore(ranked[i], rank_type));
        }
        body.WriteInt(my_rank);
    }

    /// <summary>
    /// The user's latest club that still exists.
    /// </summary>
    static TribeInst CurrentTribe(GameUser user)
    {
        if (user.TribeIDs == null)
        {
            return null;
        }
        for (int i = user.TribeIDs.Count - 1; i >= 0; i--)
        {
            TribeInst tribe = TribeInfo.Instance.GetInst(user.TribeIDs[i]);
            if (tribe != null)
            {
                return tribe;
            }
        }
        return null;
    }

    static int IntField(Dictionary<string, string> fields, string name)
    {
        string text;
        int value;
        if (!fields.TryGetValue(name, out text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
        {
            throw new Refusal("no field " + name);
        }
        return value;
    }

    /// <summary>
    /// Ints little-endian; a string or byte block as an int32 byte count then the bytes.
    /// </summary>
    class BodyWriter
    {
        readonly MemoryStream m_stream = new MemoryStream();

        public int Length
        {
            get { return (int)m_stream.Length; }
        }

        public void WriteInt(int value)
        {
            byte[] bytes = new byte[4];
            BinaryPrimitives.WriteInt32LittleEndian(bytes, value);
            WriteRaw(bytes);
        }

        public void WriteString(string value)
        {
            WriteBytes(Encoding.UTF8.GetBytes(value ?? string.Empty));
        }

        public void WriteBytes(byte[] bytes)
        {
            WriteInt(bytes.Length);
            WriteRaw(bytes);
        }

        public void WriteRaw(byte[] bytes)
        {
            m_stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] ToArray()
        {
            return m_stream.ToArray();
        }
    }
}
