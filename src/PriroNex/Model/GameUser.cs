/*
 * Keeps one user's record with the ids of their clubs, keyed by UserID in a dictionary cache with
 * Redis storage. Removing a club edits the list under the entity's lock and then notifies.
 */
using System;
using ProtoBuf;
using ZyGames.Framework.Cache.Generic;
using ZyGames.Framework.Model;

namespace PriroNex.Model
{
    /// <summary>
    /// Server-side record of one user and the clubs made for them, kept per user id.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [EntityTable(CacheType.Dictionary, StorageType = StorageType.ReadWriteRedis)]
    public class GameUser : BaseEntity
    {
        public GameUser()
        {
        }

        protected override int GetIdentityId()
        {
            return UserID;
        }

        public override int GetID()
        {
            return UserID;
        }

        /// <summary>
        /// The proto tags 1 and 2 fix each field's place in the stored bytes, so changing them
        /// would break reading records already saved.
        /// </summary>
        [EntityField(IsKey = true)]
        [ProtoMember(1)]
        public int UserID { get; set; }

        [ProtoMember(2)]
        public CacheList<int> TribeIDs { get; set; }

        public void DeleteTribe(int tribeinstid)
        {
            ModifyLocked(() =>
            {
                TribeIDs.Remove(tribeinstid);
            });
            // The notify runs after the lock is released, even when the id was not in the list.
            TriggerNotify();
        }
    }
}
