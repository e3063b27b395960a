using System;
using System.Collections.Generic;
using System.Reflection;

namespace PriroNex.Common
{
    /// <summary>
    /// One design table: the rows in load order, found by the property marked
    /// ObjectKey(PrimaryKey = true) (else ID), or listed by a property marked
    /// ObjectKey(KeyOfList = true). One instance per row type for the whole process.
    /// </summary>
    public class DataCache<T>
    {
        static DataCache<T> m_instance = new DataCache<T>();
        static PropertyInfo m_key_property = FindKeyProperty();
        List<T> m_list = new List<T>();
        Dictionary<int, T> m_by_key = new Dictionary<int, T>();

        public static DataCache<T> Instance
        {
            get { return m_instance; }
        }

        public List<T> DataList
        {
            get { return m_list; }
        }

        /// <summary>
        /// Replaces the whole table; with two rows of one key the first is found.
        /// </summary>
        public void Initial(List<T> list)
        {
            Dictionary<int, T> by_key = new Dictionary<int, T>();
            for (int i = 0; i < list.Count; i++)
            {
                int key = (int)m_key_property.GetValue(list[i], null);
                if (!by_key.ContainsKey(key))
                {
                    by_key[key] = list[i];
                }
            }
            m_by_key = by_key;
            m_list = list;
        }

        /// <summary>
        /// The row of that key, or null.
        /// </summary>
        public T GetDataByKey(int key)
        {
            T data;
            m_by_key.TryGetValue(key, out data);
            return data;
        }

        /// <summary>
        /// A new list of the rows whose property equals value, in load order; empty, never null.
        /// </summary>
        public List<T> GetDataListByKey(string property_name, int value)
        {
            List<T> rows = new List<T>();
            PropertyInfo property = typeof(T).GetProperty(property_name);
            for (int i = 0; i < m_list.Count; i++)
            {
                if ((int)property.GetValue(m_list[i], null) == value)
                {
                    rows.Add(m_list[i]);
                }
            }
            return rows;
        }

        static PropertyInfo FindKeyProperty()
        {
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                foreach (ObjectKeyAttribute key in property.GetCustomAttributes(typeof(ObjectKeyAttribute), true))
                {
                    if (key.PrimaryKey)
                    {
                        return property;
                    }
                }
            }
            return typeof(T).GetProperty("ID");
        }
    }
}
