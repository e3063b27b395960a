/*
 * Masks blocked words in text with asterisks. Keywords arrive as one '|'-separated string and are
 * grouped by first character, so Filter only compares the words that start with the character at
 * the current position.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace PriroNex.Common
{
    /// <summary>
    /// 敏感词过滤(单向)
    /// </summary>
    class WordsFilter
    {
        private Dictionary<Char, List<string>> keyDict;

        /// <summary>
        /// 敏感词过滤构造函数，可多次调用
        /// </summary>
        /// <param name="keyList">以|分割的关键词字符串</param>
        public WordsFilter(string keyList)
        {
            HandleKeyWords(keyList);
        }

        /// <summary>
        /// 建立敏感词词典
        /// </summary>
        /// <param name="text">以|分割的关键词字符串</param>
        private void HandleKeyWords(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                keyDict = new Dictionary<char, List<string>>();
                return;
            }
            string[] key_words = text.Split('|');
            // The capacity is only a size hint; empty segments, as between "||", are skipped.
            keyDict = new Dictionary<char, List<string>>(key_words.Length/4);
            foreach (string word in key_words)
            {
                if (word == string.Empty) continue;
                if (keyDict.ContainsKey(word[0]))
                {
                    keyDict[word[0]].Add(word);
                }
                else
                {
                    keyDict.Add(word[0], new List<string>() { word });
                }
            }
        }

        /// <summary>
        /// 替换敏感字
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <returns>返回true代表没有找到敏感字</returns>
        public bool Filter(ref string str)
        {
            bool clean = true;
            // Null or empty input returns false and leaves str unchanged, so false does not by
            // itself mean that a word was found.
            if (string.IsNullOrEmpty(str))
            {
                clean = false;
                return clean;
            }
            int len = str.Length;
            StringBuilder sb = new StringBuilder(len);
            try
            {
                bool find;
                for (int i = 0; i < len; i++)
                {
                    char w1 = str[i];
                    if (keyDict.ContainsKey(w1))
                    {
                        find = true;
                        // Keywords are tried in insertion order and the first full match wins, not
                        // the longest: with "ab|abc", "abcd" becomes "**cd".
                        foreach (string keyWord in keyDict[w1])
                        {
                            find = true;
                            int s = i;
                            foreach (char w2 in keyWord)
                            {
                                // A keyword that would run past the end of str fails here, since s
                                // must stay below len.
                                if (s < len && w2 == str[s++]) continue;
                                find = false;
                                break;
                            }
                            if (find)
                            {
                                // Skips the matched span so masked characters are not scanned
                                // again; the loop's i++ supplies the final step.
                                i += keyWord.Length - 1;
                                sb.Append('*', keyWord.Length);
                                clean = false;//敏感词
                                break;
                            }
                        }
                        if (!find) sb.Append(w1);
                        continue;
                    }
                    sb.Append(w1);
                }

            }
            catch (Exception e)
            {
                // After a logged exception, str still receives whatever was built so far.
                CommonManager.DebugLog("Filter Error, " + e.ToString());
            }
            str = sb.ToString();
            return clean;
        }

    }
}
