/*
 * Manages a tribe's work assignments (WorkInst) through a shared singleton backed by one personal
 * cache. CreateWorkInst validates the prototype, tribe grade and players, charges power and money,
 * stores the instance under a new ID, records it in the tribe's WorkIDs by prototype ID, and sets
 * its players to Work. GoBack moves a Start instance to Back once its time is nearly up or
 * diamonds are paid. FinishWork pays out money, fans and player attributes, returns the players to
 * Normal, and removes the instance from the cache and from the tribe. Each step checks the state
 * the previous one left, so the calls must follow this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZyGames.Framework.Common.Log;
using ZyGames.Framework.Game.Context;
using ZyGames.Framework.Game.Service;
using ZyGames.Framework.Common;
using ZyGames.Framework.Net;
using ZyGames.Framework.RPC.Sockets;
using ZyGames.Framework.Cache.Generic;
using ZyGames.Framework.Game.Lang;
using PriroNex.Common;
using static PriroNex.Common.LocalData;
using PriroNex.Model;

namespace PriroNex.Control
{
    //类定义区域
    public class WorkInfo
    {
        //////////////////////////////////////////////////////////////////////////////
        public WorkInfo()
        {
            m_cache = new PersonalCacheStruct<WorkInst>();
        }

        //////////////////////////////////////////////////////////////////////////////
        public static WorkInfo Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from each creating an
                // instance.
                if (m_instance == null)
                {
                    lock (m_lock_inst)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new WorkInfo();
                        }
                    }
                }

                return m_instance;
            }
        }

        //////////////////////////////////////////////////////////////////////////////
        public void UpdateInst(WorkInst inst)
        {
            m_cache.AddOrUpdate(inst);
        }

        //////////////////////////////////////////////////////////////////////////////
        [SubmitMethod(ProtoID = 21000)]
        public WorkInst GetInst(int tribeinstid, int instid)
        {
            var inst = m_cache.FindKey(tribeinstid.ToString(), instid, tribeinstid);
            return inst;
        }
        //////////////////////////////////////////////////////////////////////////////
        public bool DelelInst(int tribeinstid, int instid)
        {
            var ret = false;
            var inst = GetInst(tribeinstid, instid);
            if (inst != null)
            {
                ret = m_cache.Delete(inst);
            }

            return ret;
        }

        //////////////////////////////////////////////////////////////////////////////
        [SubmitMethod(ProtoID = 21001, UpdateTribe = true)]
        public WorkInst CreateWorkInst(int tribeinstid, int protoid,
            int player1 = 0, int player2 = 0, int player3 = 0, int player4 = 0, int player5 = 0)
        {
            WorkInst inst = null;
            if (CommonManager.Instance.IsServer == false)
            {//仅供服务器端调用
                return null;
            }
            // Only positive IDs are kept, so unused slots left at 0 drop out; for example,
            // player1=7, player2=0, player3=9 gives [7, 9].
            var players = new CacheList<int>();
            if (player1 > 0)
            {
                players.Add(player1);
            }
            if (player2 > 0)
            {
                players.Add(player2);
            }
            if (player3 > 0)
            {
                players.Add(player3);
            }
            if (player4 > 0)
            {
                players.Add(player4);
            }
            if (player5 > 0)
            {
                players.Add(player5);
            }

            var tribe = TribeInfo.Instance.GetInst(tribeinstid);

            //有效性检查
            var sdata  = LocalDataManager.Instance.DataBank.WorkDB.GetDataByKey(protoid);
            // WorkIDs holds at most one work per protoid, so a prototype the tribe is already
            // running is rejected here.
            if (sdata == null ||
                tribe.Grade < sdata.Grade || //等级检查
                players.Count < sdata.PlayerCount ||
                tribe.WorkIDs.ContainsKey(protoid)) //已经存在
            {
                return null;
            }

            //将不是Normal状态的父代踢除
            var plist = new CacheList<int>();
            // Only team players in the Normal state are kept, and repeats are skipped; [5, 5]
            // passes the earlier count check for PlayerCount 2 but shrinks to [5] here.
            for (int i = 0; i < players.Count; i++)
            {
                var player = PlayerInfo.Instance.GetInst(tribe.TeamInstID, players[i]);
                if (player == null || player.MyState != PlayerStateEnum.Normal || plist.Contains(players[i]))
                {
                    continue;
                }
                plist.Add(players[i]);
            }
            //检查父代人数是否够
            if (plist.Count != sdata.PlayerCount)
            {
                return null;
            }

            //检查俱乐部钱和活力是否够
            if (sdata.Money < 0 &&
                tribe.Money < -sdata.Money)
            {
                return null;
            }
            // Power is taken first; if the money spend below fails, the power is added back so
            // that neither charge is left applied alone.
            if (!TribeInfo.Instance.UsePower(tribeinstid, sdata.Power)) //尝试扣除活力
            {
                return null;
            }
            if (sdata.Money < 0 &&
                !TribeInfo.Instance.UseMoney(tribeinstid, -sdata.Money,//尝试花费俱乐部资金
                    MoneyEventEnum.Bussiness, true))
            {
                TribeInfo.Instance.AddPower(tribeinstid, sdata.Power); //资金失败，退还活力
                return null;
            }

            inst = new WorkInst()
            {
                ID = (int)m_cache.GetNextNo(false),//主键
                TribeInstID = tribeinstid,//俱乐部ID
                CreateTimeOA = CommonManager.Instance.CurDateTimeOA,//开始时间
                ProtoID = protoid, //原型ID
                TotalTime = sdata.TotalTime, //完成时间段
                Type = sdata.Type, //类型
                State = (int)WorkStateEnum.Start, //状态
                PlayerList = plist, //队员ID列表
            };
            m_cache.Add(inst);

            // This entry is what blocks a second run of the same protoid until FinishWork removes
            // it.
            tribe.WorkIDs[protoid] = inst.ID;//记录到俱乐部中
            tribe.TriggerNotify();

            // Players set to Work fail the Normal filter of any further CreateWorkInst until
            // FinishWork sets them back to Normal.
            for (int i = 0; i < plist.Count; i++)
            {
                //改变父代状态为工作
                PlayerInfo.Instance.ChangePlayerState(tribe.TeamInstID, plist[i], PlayerStateEnum.Work);
            }

            return inst;
        }
        //////////////////////////////////////////////////////////////////////////////
        [SubmitMethod(ProtoID = 21003, UpdateTribe = true)]
        public WorkInst GoBack(int tribeinstid, int workinstid, bool use_diamond)
        {
            var inst = GetInst(tribeinstid, workinstid);
            // A missing instance, or one not in Start, is returned as it is, so callers read State
            // to learn whether anything changed.
            if (inst == null || inst.MyState != WorkStateEnum.Start)
            {
                return inst;
            }
            // Remaining seconds are TotalTime minus the seconds elapsed since CreateTime; for
            // example, 600 with 590 elapsed leaves 10, and the value turns negative once the work
            // is overdue.
            var remain_time = inst.TotalTime - (float)CommonManager.Instance.CompareDateTime(inst.CreateTime).TotalSeconds;
            var cost_diamond = CommonManager.Instance.ConvertTimeToDiamond(remain_time);
            //花费钻石终止
            if (remain_time <= 1f ||
                (use_diamond && 
                TribeInfo.Instance.UseDiamond(tribeinstid, cost_diamond, MoneyEventEnum.WorkGoBack, true)))
            {
                inst.ModifyLocked(() =>
                {
                    inst.State = (int)WorkStateEnum.Back;
                });
            }

            return inst;
        }

        //////////////////////////////////////////////////////////////////////////////
        [SubmitMethod(ProtoID = 21004, UpdateTribe = true)]
        public Dictionary<int, int> FinishWork(int tribeinstid, int workinstid)
        {
            var ret = new Dictionary<int, int>();
            var tribe = TribeInfo.Instance.GetInst(tribeinstid);
            var inst = GetInst(tribeinstid, workinstid);
            // Only Back instances pay out, and a finished instance is deleted below, so the payout
            // cannot be collected twice.
            if (inst == null || inst.MyState != WorkStateEnum.Back)
            {
                return ret;
            }
            var sdata = LocalDataManager.Instance.DataBank.WorkDB.GetDataByKey(inst.ProtoID);
            //更新俱乐部的信息
            TribeInfo.Instance.AddMoney(tribe.ID, sdata.Money, MoneyEventEnum.Work, false);
            // Fans are clamped at zero: 3 fans with sdata.Fans of -5 ends at 0, while the returned
            // dictionary still reports -5.
            tribe.ModifyLocked(()=>
            {
                tribe.Fans += sdata.Fans;
                if (tribe.Fans < 0)
                {
                    tribe.Fans = 0;
                }
            });
            ret[(int)PlayerPropEnum.Money] = sdata.Money;
            ret[(int)PlayerPropEnum.Fans] = sdata.Fans;
            
            //父代的属性
            for (int i = 0; i < inst.PlayerList.Count; i++)
            {
                // Players who are no longer found are skipped, and only positive attribute deltas
                // are applied, so no attribute is lowered here.
                var player = PlayerInfo.Instance.GetInst(tribe.TeamInstID, inst.PlayerList[i]);
                if (player == null)
                {//已解约的选手
                    continue;
                }
                if (sdata.AttIntel > 0)
                {
                    player.AttIntel += sdata.AttIntel;
                }
                if (sdata.AttGrowth > 0)
                {
                    player.AttGrowth += sdata.AttGrowth;
                }
                if (sdata.AttReaction > 0)
                {
                    player.AttReaction += sdata.AttReaction;
                }
                if (sdata.AttTeamwork > 0)
                {
                    player.AttTeamwork += sdata.AttTeamwork;
                }
                //父代状态改回Normal
                PlayerInfo.Instance.ChangePlayerState(tribe.TeamInstID, player.ID,PlayerStateEnum.Normal);
            }

            // After the instance is deleted and its WorkIDs entry removed, the same protoid can be
            // created again; TriggerNotify runs after these changes.
            inst.State = (int)WorkStateEnum.Finish;
            DelelInst(tribeinstid, inst.ID);//从俱乐部中清除
            tribe.WorkIDs.Remove(inst.ProtoID);
            tribe.TriggerNotify();
            

            return ret;
        }

        //类成员区域
        private static WorkInfo m_instance;
        private static object m_lock_inst = new object();

        private PersonalCacheStruct<WorkInst> m_cache;
    }
}
