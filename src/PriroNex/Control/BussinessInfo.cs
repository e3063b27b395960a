/*
 * Manages a tribe's timed business activities, kept in a per-tribe cache. CreateBussinessInst
 * checks the tribe's grade, funds and power against the prototype data, charges them and stores a
 * new activity in the Start state. GoBack moves it to Back once its time is up, or earlier if
 * diamonds pay for the time left. FinishBussiness then pays out the prototype's money and fans and
 * removes the activity. Every lookup goes through GetInst, which keys an entry by the tribe id
 * string plus the activity id, so callers must pass the same tribe id throughout.
 */
using System;
using System.Collections.Generic;
using ZyGames.Framework.Cache.Generic;
using ZyGames.Framework.Game.Cache;
using ZyGames.Framework.Model;
using ZyGames.Framework.Game.Lang;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;

namespace PriroNex.Control
{
    /// <summary>
    /// 商业相关操作控制器
    /// </summary>
    public class BussinessInfo
    {
        /// <summary>
        /// Guards only the first creation of the shared instance.
        /// </summary>
        private static object m_lock_inst = new object();
        private static BussinessInfo m_instance;
        /// <summary>
        /// Per-tribe cache of activities; every read, add and delete in this class goes through it.
        /// </summary>
        private PersonalCacheStruct<BussinessInst> m_cache;

        public BussinessInfo()
            : base()
        {
            m_cache = new PersonalCacheStruct<BussinessInst>();
        }

        public static BussinessInfo Instance
        {
            get
            {
                // Double-checked: the unlocked test skips the lock once the instance exists, and
                // the second test inside the lock stops two threads that both saw null from each
                // building one.
                if (m_instance == null)
                {
                    lock (m_lock_inst)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new BussinessInfo();
                        }
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// 更新商业活动
        /// </summary>
        /// <param name="inst"></param>
        public void UpdateInst(BussinessInst inst)
        {
            m_cache.AddOrUpdate(inst);
        }

        /// <summary>
        /// 获取商业活动
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <param name="instid"></param>
        /// <returns></returns>
        public BussinessInst GetInst(int tribeinstid, int instid)
        {
            // The key is the tribe id as a string, then the activity id, then the tribe id again,
            // so a lookup with the wrong tribe id misses even when the activity id exists.
            BussinessInst inst = this.m_cache.FindKey(new Object[] { tribeinstid.ToString(), instid, tribeinstid });
            return inst;
        }

        /// <summary>
        /// 删除商业活动
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <param name="instid"></param>
        /// <returns></returns>
        public bool DelelInst(int tribeinstid, int instid)
        {
            bool rs = false;
            BussinessInst inst = this.GetInst(tribeinstid, instid);
            if (inst != null)
            {
                // Returns false when the activity isn't found; otherwise it returns whatever the
                // cache's Delete reports.
                rs = this.m_cache.Delete(inst);
            }
            return rs;
        }

        /// <summary>
        /// 发起商业活动
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <param name="protoid"></param>
        /// <returns></returns>
        [SubmitMethod(ProtoID = 18001, UpdateTribe = true)]
        public BussinessInst CreateBussinessInst(int tribeinstid, int protoid)
        {
            BussinessInst rs = null;
            // Off the server nothing is checked or changed and null is returned.
            if (CommonManager.Instance.IsServer)
            {
                TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
                BussinessData protodata = LocalDataManager.Instance.DataBank.BussinessDB.GetDataByKey(protoid);
                if (protodata != null && tribe.Grade >= protodata.Grade)
                {
                    // A negative prototype Money is a cost charged at creation, and a non-negative
                    // one skips the funds check. Example: Money = -500 with tribe.Money = 300
                    // fails here, since 300 < 500.
                    if (protodata.Money >= 0 || tribe.Money >= -protodata.Money) //验证俱乐部资金
                    {
                        // Power is taken before money, so if the money charge below fails, the
                        // else branch gives the power back.
                        if (TribeInfo.Instance.UsePower(tribeinstid, protodata.Power)) //扣除体力
                        {
                            if (protodata.Money >= 0 || TribeInfo.Instance.UseMoney(tribeinstid, -protodata.Money, MoneyEventEnum.Bussiness, true)) //扣除俱乐部资金
                            {
                                // The ID comes from the cache's next number. TotalTime is copied
                                // from the prototype, and GoBack measures the remaining time
                                // against it.
                                rs = new BussinessInst
                                {
                                    ID = (int)this.m_cache.GetNextNo(),
                                    TribeInstID = tribeinstid,
                                    CreateTimeOA = CommonManager.Instance.CurDateTimeOA,
                                    ProtoID = protoid,
                                    TotalTime = protodata.TotalTime,
                                    Type = protodata.Type,
                                    State = (int)BussinessStateEnum.Start,
                                };
                                this.m_cache.Add(rs);
                            }
                            else
                            {
                                TribeInfo.Instance.AddPower(tribeinstid, protodata.Power); //返还体力
                            }
                        }
                    }
                }
            }
            return rs;
        }

        /// <summary>
        /// 获取当前商业活动
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <returns></returns>
        [SubmitMethod(ProtoID = 18002)]
        public BussinessInst GetCurBussiness(int tribeinstid)
        {
            BussinessInst rs = null;
            // Returns an activity stored under this tribe's string key, or null if there is none.
            rs = this.m_cache.Find(tribeinstid.ToString());
            return rs;
        }

        /// <summary>
        /// 放弃（立即）回营
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <param name="bussinessinstid"></param>
        /// <returns></returns>
        [SubmitMethod(ProtoID = 18003, UpdateTribe = true)]
        public BussinessInst GoBack(int tribeinstid, int bussinessinstid, bool use_diamond)
        {
            BussinessInst inst = this.GetInst(tribeinstid, bussinessinstid);
            if (inst != null && inst.MyState == BussinessStateEnum.Start)
            {
                // Remaining seconds = TotalTime minus the seconds elapsed since creation. Example:
                // TotalTime 600 with 450 s elapsed leaves 150 s, which ConvertTimeToDiamond turns
                // into the diamond price.
                float seconds = inst.TotalTime - (float)CommonManager.Instance.CompareDateTime(inst.CreateTime).TotalSeconds;
                int diamond = CommonManager.Instance.ConvertTimeToDiamond(seconds);
                // With one second or less left the return is free. Otherwise it needs use_diamond
                // and a successful charge, and short-circuiting means UseDiamond is never called
                // when use_diamond is false.
                if( seconds <= 1f || (use_diamond && TribeInfo.Instance.UseDiamond(tribeinstid, diamond, MoneyEventEnum.BussinessGoBack, true)) ) //扣除钻石
                {
                    inst.ModifyLocked(() =>
                    {
                        inst.State = (int)BussinessStateEnum.Back;
                    });
                }
            }
            // The activity is returned whether or not its state changed (null if not found), so
            // the caller reads the outcome from State.
            return inst;
        }
                        		
        /// <summary>
        /// (领取结果)完成商业活动
        /// </summary>
        /// <param name="tribeinstid"></param>
        /// <param name="bussinessinstid"></param>
        /// <returns></returns>
        [SubmitMethod(ProtoID = 18004, UpdateTribe = true)]
        public Dictionary<int, int> FinishBussiness(int tribeinstid, int bussinessinstid)
        {
            Dictionary<int, int> itemdic = new Dictionary<int, int>();
            TribeInst tribe = TribeInfo.Instance.GetInst(tribeinstid);
            BussinessInst inst = this.GetInst(tribeinstid, bussinessinstid);
            // Only an activity in the Back state can be collected; otherwise the dictionary comes
            // back empty and nothing changes.
            if (inst != null && inst.MyState == BussinessStateEnum.Back)
            {
                BussinessData protodata = LocalDataManager.Instance.DataBank.BussinessDB.GetDataByKey(inst.ProtoID);

                // Adds the prototype's signed Money, the same value that was checked at creation.
                TribeInfo.Instance.AddMoney(tribe.ID, protodata.Money, MoneyEventEnum.Bussiness, false);
                tribe.ModifyLocked(() =>
                {
                    tribe.Fans += protodata.Fans;
                    // Fans never drop below zero: 30 fans with a prototype Fans of -50 ends at 0.
                    if (tribe.Fans < 0)
                    {
                        tribe.Fans = 0;
                    }
                });

                // Only non-zero rewards appear in the result, keyed by item type.
                if (protodata.Money != 0) { itemdic[(int)ItemTypeEnum.Money] = protodata.Money; }
                if (protodata.Fans != 0) { itemdic[(int)ItemTypeEnum.Fans] = protodata.Fans; }

                // After collection the activity is removed from the cache, so a second call finds
                // nothing and returns an empty dictionary.
                inst.State = (int)BussinessStateEnum.Finished; 
                this.DelelInst(tribeinstid, inst.ID);
            }
            return itemdic;
        }
    }
}
