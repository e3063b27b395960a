/*
 * Holds the process-wide helpers for a game: a clock that can be shifted, conversions of products,
 * money, time and queue slots into diamonds, string length limits and scrubbing, and binary
 * serialization by reflection. CommonManager is reached through the lazily created Instance, and
 * DiamondToMoney and MyCommonData lazily read from LocalDataManager.Instance.DataBank. Time
 * helpers all read CurDateTime, which adds a stored offset to the local clock. Both binary writers
 * and the reader take only properties marked with IndexAttribute and sort them by name first, so a
 * record written by either writer is read back in the same field order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PriroNex.Common.LocalData;
using System.IO;
using ZeroFormatter;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Security;
using System.Text;

namespace PriroNex.Common
{
	public class CommonManager
	{
        /// <summary>
        /// Created on first access with no locking, and never replaced after that.
        /// </summary>
        public static CommonManager Instance
        {
            get
            {
                if (m_instance == null )
                {
                    m_instance = new CommonManager();
                }
                return m_instance;
            }
        }
        public LocalData.CommonData MyCommonData
        {
            get
            {
                // If LocalDataManager or its DataBank is not ready yet, null is returned and
                // nothing is cached, so a later call tries again.
                if (m_common_data == null && LocalDataManager.Instance != null && LocalDataManager.Instance.DataBank != null)
                {
                    m_common_data = LocalDataManager.Instance.DataBank.GetCommonData();
                    // A bank that has no common data still yields an empty CommonData, so once the
                    // bank exists callers never get null.
                    if (m_common_data == null)
                    {
                        m_common_data = new LocalData.CommonData();
                    }
                }
                return m_common_data;
            }
        }
        private static CommonManager m_instance;
        public bool IsServer; 
        public bool UseRedis;
        public UInt32 CurVersion;
        public int FakeAccountID = 999999999;
        private LocalData.CommonData m_common_data;
        private int m_diamond_to_money;
        private int m_tmp_inst_id;
        /// <summary>
        /// Offset in OLE Automation days (1.0 is 24 hours) added to the local clock; set through
        /// CurDateTimeOA.
        /// </summary>
        private double m_delta_timeoa;
        private WordsFilter m_words_filter;
        
        private object m_lock_id_obj = new object();
        private object m_lock_tmp_id_obj = new object();
        private object m_lock_tribeid_obj = new object();
       
        public CommonManager()
        {
            IsServer=true;
        }
        public int DiamondToMoney
        {
            get
            {
                // Zero means not loaded yet, so the rate is read once from product 1 and then
                // kept.
                if (m_diamond_to_money == 0)
                {
                    var product = LocalDataManager.Instance.DataBank.GetProductData(1);
                    m_diamond_to_money = product.Money;
                    // A product priced at 0 is mapped to 1 so the divisions in the Convert methods
                    // never divide by zero.
                    if(m_diamond_to_money == 0)
                    {
                        m_diamond_to_money = 1;
                    }
                }
                return m_diamond_to_money;
            }
        }
        public int GetTmpInstID()
        {
            // The ID is incremented and read inside the same lock, so two callers cannot get the
            // same value.
            lock(m_lock_tmp_id_obj)
            {
                System.Threading.Interlocked.Increment(ref m_tmp_inst_id);
                return m_tmp_inst_id;
            }
        }
      
        
        public string GetRedisKeyToday(string key)
        {
            // The date comes from the shifted clock, so a key such as "login" gains a
            // ":yyyy-MM-dd" suffix and moves to a new key when CurDateTime passes midnight.
            return key + ":" + CurDateTime.ToString("yyyy-MM-dd");
        }
        
       
        /// <summary>
        /// Returns grade_rate raised to the grade gap, using 1/grade_rate when the target is below
        /// the base; for example target 5, base 3 and rate 1.1 give 1.21, target 1 and base 3 give
        /// about 0.826, and equal grades give 1.
        /// </summary>
        public static double GetGradeUp(int target_grade, int base_grade, double grade_rate)
        {
            double grade_up = 1f;
            int gap_grade = target_grade - base_grade;
            if (gap_grade != 0)
            {
                double real_grade_rate = grade_rate;
                if (gap_grade < 0)
                {
                    real_grade_rate = 1 / grade_rate;
                }
                
                grade_up = Math.Pow(real_grade_rate, Math.Abs(gap_grade));
            }
            
            return grade_up;
        }

        public DateTime CurDateTime
        {
            get
            {
                return DateTime.FromOADate(CurDateTimeOA);
            }
        }
        /// <summary>
        /// The getter returns local time plus m_delta_timeoa; the setter takes a reference time and
        /// keeps only its difference from the local clock, so later reads keep moving with the
        /// local clock from that reference.
        /// </summary>
        public double CurDateTimeOA
        {
            get
            {
                return DateTime.Now.ToOADate() + m_delta_timeoa;
            }
            set{
                m_delta_timeoa = value - DateTime.Now.ToOADate();
            }
        }
       
        /// <summary>
        /// Seconds left of totaltime since datetime, never below 0; for example totaltime 300 with
        /// datetime 120 s ago gives 180, and a datetime in the future gives the full 300 because
        /// CompareDateTime returns zero then.
        /// </summary>
        public float GetRemainTime(DateTime datetime, float totaltime)
        {
            float tempSecond = totaltime - (float)CompareDateTime(datetime).TotalSeconds;
            if (tempSecond < 0)
            {
                tempSecond = 0;
            }
            return tempSecond;
        }
        /// <summary>
        /// Elapsed time from datetime to now, with zero instead of a negative span when datetime is
        /// in the future.
        /// </summary>
        public TimeSpan CompareDateTime(DateTime datetime)
        {
            TimeSpan the_span = new TimeSpan(0);
            if (CurDateTime > datetime)
            {
                the_span = CurDateTime - datetime;
            }
            return the_span;
        }
        public bool CheckNotToday(DateTime other_time)
        {
            DateTime temp_time = CurDateTime;
            // Compares year and day of year, so the same calendar day in another year still counts
            // as not today.
            if (temp_time.DayOfYear != other_time.DayOfYear ||
                temp_time.Year != other_time.Year)
                return true;
            return false;
        }
        public bool CheckNotSameDay(DateTime other_time, DateTime the_time)
        {
            if (the_time.DayOfYear != other_time.DayOfYear ||
                the_time.Year != other_time.Year)
                return true;
            return false;
        }
        /// <summary>
        /// Product price times count, divided by the diamond rate and rounded up; for example Money
        /// 150, nums 2 and a rate of 100 give 3. An unknown product ID gives 0.
        /// </summary>
        public int ConvertProductToDiamond(int product_id, int nums)
        {
            int product_diamond_nums = 0;
            var product = LocalDataManager.Instance.DataBank.GetProductData(product_id);
            if (product != null)
                product_diamond_nums += (int)Math.Ceiling((float)product.Money * nums / DiamondToMoney);
            return product_diamond_nums;
        }
        /// <summary>
        /// Sums the per-product result for each ID and count in the dictionary, so rounding up
        /// happens per product rather than on the total.
        /// </summary>
        public int ConvertProductsToDiamond(Dictionary<int, int> products)
        {
            int product_diamond_nums = 0;
            foreach (var item in products)
            {
                product_diamond_nums += ConvertProductToDiamond(item.Key, item.Value);
            }
            return product_diamond_nums;
        }
        /// <summary>
        /// Computes the same rounded-up value as ConvertProductToDiamond for one product.
        /// </summary>
        public int ConvertProductsToDiamond(int product_id, int nums)
        {
            int product_diamond_nums = 0;
            var product = LocalDataManager.Instance.DataBank.GetProductData(product_id);
            if (product != null)
                product_diamond_nums += (int)Math.Ceiling((float)product.Money * nums / DiamondToMoney);
            return product_diamond_nums;
        }
        public int ConvertMoneyToDiamond(int money)
        {
            // Rounds up, so any positive money below one diamond's worth still costs 1 diamond.
            int diamond_num = (int)System.Math.Ceiling( (float)money / DiamondToMoney);
            return diamond_num;
        }
        /// <summary>
        /// Looks up the cost in the DiamondByTimeDB table, interpolating linearly between
        /// neighboring entries; this assumes entries are ordered by ascending TimeSecond.
        /// </summary>
        public int ConvertTimeToDiamond(float time)
        {
            if(time< 0)
            {
                time = 0;
            }
            int diamond_num = 0;
            int back_sec = 0;
            int back_diamond = 0;
            var times = LocalDataManager.Instance.DataBank.DiamondByTimeDB.DataList;
            for (int i = 0; i < times.Count; i++)
			{
                var item = times[i];
                // An exact match on a table entry uses that entry's Diamond value directly.
                if (time == item.TimeSecond)
                {
                    diamond_num = item.Diamond;
                    break;
                }

                // The first interval starts at 0 seconds and 0 diamonds. For entries (60 s, 1) and
                // (3600 s, 10), time 1830 gives floor(9 / 3540 * 1770) + 1 = 5. A time of 0, or
                // one beyond the last entry, matches nothing and leaves the result at 0.
                if( time > back_sec && time < item.TimeSecond)
                {
                    int diamond_diff = item.Diamond - back_diamond;
                    diamond_num = (int)System.Math.Floor((float)diamond_diff / (item.TimeSecond - back_sec) * (time - back_sec)) + back_diamond;
                    break;
                }
                back_sec = item.TimeSecond;
                back_diamond = item.Diamond;
            }
            if(diamond_num < 0 )
            {
                diamond_num = 0;
            }
            return diamond_num;
        }
        
        public int ConvertQueueNumToDiamond(int building_id, int cur_queuenum)
        {
            // Grows as 3 * ceil(1.5^n): n = 0 gives 3, n = 2 gives 9 and n = 3 gives 12;
            // building_id does not affect the result.
            int diamond_num = 3 * (int)Math.Ceiling(Math.Pow(1.5f, cur_queuenum));
            return diamond_num;
        }
        public static void DebugLog(string line_text)
        {
            Console.WriteLine(DateTime.Now.ToString("[MM/dd HH:mm:ss] ") + line_text);
        }
        public bool CheckDNARewardChance(int seed)
        {
            // Seeded, so the same seed always gives the same answer; Next(0, 100) returns 0 to 99,
            // and only 61 to 99 pass, which is 39 of the 100 values.
            System.Random ran = new System.Random(seed);
            int RandKey = ran.Next(0, 100);
            if (RandKey > 60)
            {
                return true;
            }
            return false;
        }
        public bool CheckStringLength(ref string str, int length)
        {
            bool IsLegal = true;
            int Count = 0;
            StringBuilder SchBuilder = new StringBuilder();

            for (int i = 0; i < str.Length; i++)
            {
                string tempSubString = str[i].ToString();

                Regex regex = new Regex(@"[\u4e00-\u9fa5]+$");

                if (regex.IsMatch(tempSubString))
                {
                    Count += 2;
                }
                else
                {
                    Count += 1;
                }
                if (Count <= length * 2)
                {
                    SchBuilder.Append(tempSubString);
                }
                else
                {
                    IsLegal = false;
                    break;
                }
            }
            str = SchBuilder.ToString();
            return IsLegal;
        }

        public string CheckStringValidate(string str, int length)
        {
            // The string is truncated before keywords are replaced, and the legality result is
            // ignored, so the returned text may still be shorter or longer after the replacements.
            CheckStringLength(ref str, length);

            string keyWord = "exec |insert |select |delete |update |count |chr |mid |master |truncate |char |declare |int ";//sql敏感字符串   
            // Each keyword keeps its trailing space and matching is case-sensitive, so "select "
            // is replaced but "SELECT " and "select" are not.
            string[] arrayWord = keyWord.Split('|');
            for (int i = 0; i < arrayWord.Length; i++)
            {
                str = str.Replace(arrayWord[i], "?");
            }
            str = str.Replace("\\", "?");
            str = str.Replace("'", "?");
            str = str.Replace("\"", "?");
            str = str.Replace("\n", "?");
            str = str.Replace("\t", "?");
            str = str.Replace("&", "?");
            str = str.Replace("%", "?");
            str = str.Replace("{", "?");
            str = str.Replace("}", "?");
            str = str.Replace("(", "?");
            str = str.Replace(")", "?");
            return str;
        }
        /// <summary>
        /// Get Bytes By Boolean
        /// </summary>
        /// <param name="IsOrNot">If set to <c>true</c> is or not.</param>
        public static Byte GetByteByBoolean(bool IsOrNot)
        {
            if (IsOrNot)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Get Boolean By Bytes 
        /// </summary>
        /// <returns> TRUE / FALSE </returns>
        /// <param name="org_byte"> org_byte </param>
        public static bool GetBooleanByByte(Byte org_byte)
        {
            // Only 1 maps to true; 0 and every other byte value give false.
            if (org_byte == 1)
            {
                return true;
            }

            return false;
        }
        public static void AddItemToDictionary(ref Dictionary<int, int> dics, Dictionary<int, int> ads)
        {
            // A null source is ignored; dics itself must not be null.
            if (ads != null)
            {
                foreach (var data in ads)
                {
                    AddItemToDictionary(ref dics, data.Key, data.Value);
                }
            }
        }
        public static void AddItemToDictionary(ref Dictionary<int, int> dics, int key, int count)
        {
            // Counts of zero or below are skipped, so they never create a key or reduce an
            // existing total.
            if (count > 0)
            {
                if (!dics.ContainsKey(key))
                {
                    dics[key] = count;
                }
                else
                {
                    dics[key] += count;
                }
            }
        }
        /// <summary>
        /// Used to sort properties by name in every serializer here, because GetProperties does not
        /// guarantee a fixed order; the writers and ReadBinaryData must sort the same way or fields
        /// would be read back out of place.
        /// </summary>
        public int ComparePropertyInfos(PropertyInfo item0, PropertyInfo item1)
        {
            return item0.Name.CompareTo(item1.Name);
        }
        /// <summary>
        /// Writes each IndexAttribute property of data in name order, as int, float, double, bool
        /// or string; properties of other types write nothing, and the reader likewise reads
        /// nothing for them.
        /// </summary>
        public void WriteBinaryData<T>(T data, ref BinaryWriter bw)
        {
            Type t = typeof(T);
            PropertyInfo[] vPropertyInfos = t.GetProperties();
            List<PropertyInfo> plist = new List<PropertyInfo>(vPropertyInfos);
            plist.Sort(Instance.ComparePropertyInfos);
            for (int i = 0; i < plist.Count; i++)
            {
                var item = plist[i];
                if (!item.IsDefined(typeof(IndexAttribute), false))
                {
                    continue;
                }
                // Each value goes through ToString and back via Convert.ChangeType under the
                // current culture; a null property value becomes an empty string.
                string value = Convert.ToString(item.GetValue(data, null));
                if (item.PropertyType == typeof(int))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        value = "0";
                    }
                    bw.Write((int)Convert.ChangeType(value, item.PropertyType));
                }
                else if (item.PropertyType == typeof(float))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        value = "0";
                    }
                    bw.Write((float)Convert.ChangeType(value, item.PropertyType));
                }
                else if (item.PropertyType == typeof(double))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        value = "0";
                    }
                    bw.Write((double)Convert.ChangeType(value, item.PropertyType));
                }
                else if (item.PropertyType == typeof(bool))
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        value = "FALSE";
                    }
                    bw.Write((bool)Convert.ChangeType(value, item.PropertyType));
                }
                else if (item.PropertyType == typeof(string))
                {
                    bw.Write((string)Convert.ChangeType(value, item.PropertyType));
                }
            }
        }
        public T ReadBinaryData<T>(ref BinaryReader br)
        {
            Type t = typeof(T);
            PropertyInfo[] vPropertyInfos = t.GetProperties();
            // T needs a public parameterless constructor.
            T data = (T)Activator.CreateInstance(t);
            List<PropertyInfo> plist = new List<PropertyInfo>(vPropertyInfos);
            plist.Sort(ComparePropertyInfos);
            for (int i = 0; i < plist.Count; i++)
            {
                var item = plist[i];
                // A failure is logged and reading moves on to the next property, which keeps its
                // default value.
                try
                {
                    if (!item.IsDefined(typeof(IndexAttribute), false))
                    {
                        continue;
                    }
                    object value = null;
                    if (item.PropertyType == typeof(int))
                    {
                        value = br.ReadInt32();
                    }
                    else if (item.PropertyType == typeof(float))
                    {
                        value = br.ReadSingle();
                    }
                    else if (item.PropertyType == typeof(double))
                    {
                        value = br.ReadDouble();
                    }
                    else if (item.PropertyType == typeof(bool))
                    {
                        value = br.ReadBoolean();
                    }
                    else if (item.PropertyType == typeof(string))
                    {
                        value = br.ReadString();
                    }
                    if (value != null)
                    {
                        // Properties of unsupported types leave value null and keep their default.
                        item.SetValue(data, Convert.ChangeType(value, item.PropertyType), null);
                    }
                }
                catch (System.Exception e)
                {                    
                    CommonManager.DebugLog("ReadBinaryData ERROR : " + t.Name + ", field = " + item.Name + ", " + e.ToString());
                }

            }
            return data;
        }

        /// <summary>
        /// Shows at most two units: the largest nonzero one plus the next one if it is nonzero. For
        /// example 90061 s gives "1天1小时", 3605 s gives "1小时" with the seconds dropped, and 0 gives
        /// "0秒".
        /// </summary>
        public string GetTimeStringBySeconds(int total_seconds, bool is_short)
        {
            const int SECOND_PER_MIN = 60;
            const int SECOND_PER_HOUR = 60 * SECOND_PER_MIN;
            const int SECOND_PER_DAY = 24 * SECOND_PER_HOUR;


            int day = total_seconds / SECOND_PER_DAY;
            int hour = (total_seconds / SECOND_PER_HOUR) % 24;
            int min = (total_seconds / SECOND_PER_MIN) % 60;
            int sec = total_seconds % 60;

            StringBuilder sb = new StringBuilder();

            if (day > 0)
            {
                sb.Append(day);
                sb.Append("天");
                if (hour > 0)
                {
                    sb.Append(hour);
                    sb.Append("小时");
                }
            }
            else if( hour > 0)
            {
                sb.Append(hour);
                sb.Append("小时");
                if (min > 0)
                {
                    sb.Append(min);
                    sb.Append("分");
                }
            }
            else if (min > 0)
            {
                sb.Append(min);
                sb.Append("分");
                if (sec > 0)
                {
                    sb.Append(sec);
                    sb.Append("秒");
                }
            }
            else
            {
                sb.Append(sec);
                sb.Append("秒");
            }
           
            return sb.ToString();
        }
        //文本过滤
        public bool TryWordsFilter(ref string txt)
        {
            bool is_filter = false;
            // The filter is built only from a non-empty filter text; while none exists the text is
            // returned unchanged and the method returns false.
            if (m_words_filter == null)
            {
                string filtertxt = string.Empty;
                if (!string.IsNullOrEmpty(filtertxt))
                {
                    m_words_filter = new WordsFilter(filtertxt);
                }
            }
            if (m_words_filter != null)
            {
                is_filter = m_words_filter.Filter(ref txt);
            }

            return is_filter;
        }
        #region Read Info From Config
        /// <summary>
        /// Missing, blank or unparseable attributes write 0 (or false), so every indexed field is
        /// always written and the record keeps its layout.
        /// </summary>
        public static void WriteBinaryData<T>(SecurityElement child_node, ref BinaryWriter bw)
        {
            Type t = typeof(T);
            PropertyInfo[] vPropertyInfos = t.GetProperties();
            List<PropertyInfo> plist = new List<PropertyInfo>(vPropertyInfos);
            plist.Sort(Instance.ComparePropertyInfos);
            for (int i = 0; i < plist.Count; i++)
            {
                var item = plist[i];
                if (!item.IsDefined(typeof(IndexAttribute), false))
                {
                    continue;
                }
                try
                {
                    string value = string.Empty;
                    // Attributes are looked up by the exact property name and trimmed, so a padded
                    // value such as " 12 " still parses as an int.
                    if (child_node.Attributes[item.Name] != null)
                    {
                        value = child_node.Attributes[item.Name].ToString().Trim();
                    }
                    if (item.PropertyType == typeof(int))
                    {
                        if (string.IsNullOrEmpty(value))
                        {
                            value = "0";
                        }
                        bw.Write((int)Convert.ChangeType(value, item.PropertyType));
                    }
                    else if (item.PropertyType == typeof(float))
                    {
                        if (string.IsNullOrEmpty(value))
                        {
                            value = "0";
                        }
                        bw.Write((float)Convert.ChangeType(value, item.PropertyType));
                    }
                    else if (item.PropertyType == typeof(double))
                    {
                        if (string.IsNullOrEmpty(value))
                        {
                            value = "0";
                        }
                        bw.Write((double)Convert.ChangeType(value, item.PropertyType));
                    }
                    else if (item.PropertyType == typeof(bool))
                    {
                        if (string.IsNullOrEmpty(value))
                        {
                            value = "FALSE";
                        }
                        bw.Write((bool)Convert.ChangeType(value, item.PropertyType));
                    }
                    else if (item.PropertyType == typeof(string))
                    {
                        bw.Write((string)Convert.ChangeType(value, item.PropertyType));
                    }
                }
                catch (System.Exception)
                {
                    CommonManager.DebugLog("WriteBinaryData Error = " + t.ToString() + ", vPropertyInfo = " + item.Name);
                    if (item.PropertyType == typeof(int)) { bw.Write(0); }
                    else if (item.PropertyType == typeof(float)) { bw.Write(0f); }
                    else if (item.PropertyType == typeof(double)) { bw.Write(0d); }
                    else if (item.PropertyType == typeof(bool)) { bw.Write(false); }
                }
            }
        }

        /// <summary>
        /// Builds a T from the attributes of one config element, unlike WriteBinaryData, which
        /// writes straight to the stream.
        /// </summary>
        public static T GenerateTData<T>(SecurityElement child_node)
        {
            Type t = typeof(T);
            PropertyInfo[] vPropertyInfos = t.GetProperties();
            T fin_tdata = (T)Activator.CreateInstance(t);
            IObjectData data = fin_tdata as IObjectData;
            if (data != null )
            {
                // The automatic ID is assigned before attributes are applied, so an ID attribute
                // in the element replaces it.
                if (data.GetID() <= 0)
                {
                    data.AutoID();
                }
                
            }
            else
            {
                // Types that are not IObjectData get no ID handling but still have their
                // properties filled.
                CommonManager.DebugLog(t.Name + " IS NOT IObjectData!!!");
            }
            // Properties are filled in reflection order without sorting, because each is matched
            // by name rather than by position.
            for (int i = 0; i < vPropertyInfos.Length; i++)
            {
                PropertyInfo vPropertyInfo = vPropertyInfos[i];
                if (vPropertyInfo.IsDefined(typeof(IndexAttribute), false) == false)
                {
                    continue;
                }
                if (child_node.Attributes[vPropertyInfo.Name] == null)
                {
                    continue;
                }
                string value = child_node.Attributes[vPropertyInfo.Name].ToString().Trim();
                // Missing or blank attributes leave the property at its constructor value; a value
                // that fails to convert is logged and skipped.
                if (value != string.Empty)
                {
                    try
                    {
                        vPropertyInfo.SetValue(fin_tdata, Convert.ChangeType(value, vPropertyInfo.PropertyType), null);
                    }
                    catch (System.Exception e)
                    {
                        CommonManager.DebugLog("GenerateTData Error: " + e.Message + "\n" + ", TName = " + t.Name + ", " + vPropertyInfo.Name + " = " + value);
                        
                    }
                }
            }
            return fin_tdata;
        }
        #endregion
        
    }
}
