using System.Collections.Generic;
using PriroNex.Control;
using PriroNex.Model;

namespace PriroNex.BLL.Middleware
{
    /// <summary>
    /// The clubs on the rank lists: a club joins when it gets its first name.
    /// </summary>
    public static class TribeRankHelper
    {
        static List<int> m_tribe_ids = new List<int>();

        public static void Append(TribeInst tribe)
        {
            lock (m_tribe_ids)
            {
                if (!m_tribe_ids.Contains(tribe.ID))
                {
                    m_tribe_ids.Add(tribe.ID);
                }
            }
        }

        /// <summary>
        /// The clubs still there, best first for the rank type; equal scores keep joining order.
        /// </summary>
        public static List<TribeInst> GetRankList(RankTypeEnum rtype)
        {
            List<TribeInst> list = new List<TribeInst>();
            lock (m_tribe_ids)
            {
                for (int i = 0; i < m_tribe_ids.Count; i++)
                {
                    TribeInst tribe = TribeInfo.Instance.GetInst(m_tribe_ids[i]);
                    if (tribe != null)
                    {
                        list.Add(tribe);
                    }
                }
            }
            List<TribeInst> ranked = new List<TribeInst>();
            foreach (TribeInst tribe in System.Linq.Enumerable.OrderByDescending(list, t => GetScore(t, rtype)))
            {
                ranked.Add(tribe);
            }
            return ranked;
        }

        public static int GetScore(TribeInst tribe, RankTypeEnum rtype)
        {
            return tribe.Fans;
        }
    }
}
