// Stand-in for the server framework's generic caches (ZyGames.Framework.Cache.Generic), kept in
// memory: every cache object of one entity type shares one store, guarded by a lock because the
// rules work on the stores from thread-pool tasks too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using ZyGames.Framework.Model;

namespace ZyGames.Framework.Cache.Generic
{
    /// <summary>
    /// A plain List here, so changing it notifies no one, unlike the framework's CacheList, which
    /// reports changes to the entity that owns it.
    /// </summary>
    public class CacheList<T> : List<T>
    {
    }

    public class CacheDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }

    /// <summary>
    /// The one store of an entity type: its items by personal id (empty for shared entities), the
    /// key properties in declaration order, and the next number handed out.
    /// </summary>
    internal static class EntityStore<T> where T : AbstractEntity
    {
        public static readonly object Lock = new object();
        public static readonly Dictionary<string, List<T>> Groups = new Dictionary<string, List<T>>();
        public static long LastNo;
        public static readonly PropertyInfo[] Keys = typeof(T).GetProperties()
            .Where(p => p.GetCustomAttributes(typeof(EntityFieldAttribute), true).Cast<EntityFieldAttribute>().Any(a => a.IsKey))
            .OrderBy(p => p.MetadataToken)
            .ToArray();

        public static string GroupOf(T item)
        {
            BaseEntity personal = item as BaseEntity;
            return personal != null ? personal.PersonalId : string.Empty;
        }

        /// <summary>
        /// Key values are compared as strings, since callers pass them as strings or ints.
        /// </summary>
        public static bool Matches(T item, object[] keys, int first)
        {
            for (int i = first; i < keys.Length && i - first < Keys.Length; i++)
            {
                object value = Keys[i - first].GetValue(item, null);
                if (Convert.ToString(value) != Convert.ToString(keys[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool SameKeys(T a, T b)
        {
            return Keys.All(p => Equals(p.GetValue(a, null), p.GetValue(b, null)));
        }

        public static List<T> Group(string personalId, bool create)
        {
            List<T> list;
            if (!Groups.TryGetValue(personalId, out list) && create)
            {
                list = new List<T>();
                Groups[personalId] = list;
            }
            return list;
        }

        public static bool Add(T item, bool replace)
        {
            lock (Lock)
            {
                List<T> list = Group(GroupOf(item), true);
                int index = list.FindIndex(t => SameKeys(t, item));
                if (index >= 0)
                {
                    if (!replace)
                    {
                        return false;
                    }
                    list[index] = item;
                }
                else
                {
                    list.Add(item);
                }
                return true;
            }
        }

        public static bool Delete(T item)
        {
            lock (Lock)
            {
                List<T> list = Group(GroupOf(item), false);
                return list != null && list.RemoveAll(t => ReferenceEquals(t, item) || SameKeys(t, item)) > 0;
            }
        }

        public static T Find(string personalId, object[] keys, int first)
        {
            lock (Lock)
            {
                List<T> list = Group(personalId, false);
                return list == null ? null : list.FirstOrDefault(t => Matches(t, keys, first));
            }
        }

        public static long NextNo()
        {
            return Interlocked.Increment(ref LastNo);
        }
    }

    public class ShareCacheStruct<T> where T : ShareEntity, new()
    {
        /// <summary>
        /// periodTime is ignored here and items stay until deleted, while the framework uses it as
        /// the item's lifetime in the cache.
        /// </summary>
        public bool Add(T t, int periodTime = 0)
        {
            return EntityStore<T>.Add(t, false);
        }

        public bool AddOrUpdate(T t, int periodTime = 0)
        {
            return EntityStore<T>.Add(t, true);
        }

        public T FindKey(params object[] keys)
        {
            return EntityStore<T>.Find(string.Empty, keys, 0);
        }

        public List<T> FindAll(Predicate<T> match)
        {
            lock (EntityStore<T>.Lock)
            {
                List<T> list = EntityStore<T>.Group(string.Empty, false);
                return list == null ? new List<T>() : list.FindAll(match);
            }
        }

        public bool Delete(T t)
        {
            return EntityStore<T>.Delete(t);
        }

        public long GetNextNo()
        {
            return EntityStore<T>.NextNo();
        }
    }

    public class PersonalCacheStruct<T> where T : BaseEntity, new()
    {
        public bool Add(T t, int periodTime = 0)
        {
            return EntityStore<T>.Add(t, false);
        }

        public bool AddOrUpdate(T t, int periodTime = 0)
        {
            return EntityStore<T>.Add(t, true);
        }

        /// <summary>
        /// The first value is the personal id; the others are the key values in declaration order.
        /// With the personal id alone, the group's first entity is returned.
        /// </summary>
        public T FindKey(params object[] keys)
        {
            return EntityStore<T>.Find(Convert.ToString(keys[0]), keys, 1);
        }

        public T Find(string personalId)
        {
            return EntityStore<T>.Find(personalId, new object[0], 0);
        }

        public bool Delete(T t)
        {
            return EntityStore<T>.Delete(t);
        }

        public long GetNextNo()
        {
            return EntityStore<T>.NextNo();
        }

        public long GetNextNo(bool isLock)
        {
            return EntityStore<T>.NextNo();
        }

        public int Count
        {
            get
            {
                lock (EntityStore<T>.Lock)
                {
                    return EntityStore<T>.Groups.Values.Sum(l => l.Count);
                }
            }
        }
    }
}
