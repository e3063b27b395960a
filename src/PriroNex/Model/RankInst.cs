/*
 * Plain, uncached result shapes for a ranking view. RankInst carries one page of RankData rows
 * with a page count and the caller's own rank ID, and each row gives a tribe, a name and a score.
 */
using System.Collections.Generic;
using ZyGames.Framework.Common;
using ZyGames.Framework.Common.IO;
using ZyGames.Framework.Model;
using ZyGames.Framework.Cache.Generic;
using ProtoBuf;

namespace PriroNex.Model
{
	public class RankInst
	{	
	    public RankInst()
	    {
	    }
	    
        /// <summary>
        /// Items starts as an empty list, so rows can be added without a null check.
        /// </summary>
        public List<RankData> Items = new List<RankData>();

        public int PageCount;

        public int MyRankID;
	}
	
	public class RankData
	{
        public int RankID;
        public int TribeID;
        public string Name;
        public int Score;
    }
}
