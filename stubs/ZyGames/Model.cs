// Stand-in for the server framework's entity model (ZyGames.Framework.Model): the attributes the
// entities carry and the two entity bases. Entities live in memory only, so TriggerNotify has
// nothing to persist or sync.
using System;

namespace ZyGames.Framework.Model
{
    public enum CacheType
    {
        Entity,
        Dictionary,
    }

    [Flags]
    public enum StorageType
    {
        ReadWriteRedis = 1,
    }

    public enum AccessLevel
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class EntityTableAttribute : Attribute
    {
        public EntityTableAttribute(CacheType cacheType)
        {
        }

        public StorageType StorageType { get; set; }
    }

    /// <summary>
    /// IsKey marks the properties that, in declaration order, identify an entity within its cache.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EntityFieldAttribute : Attribute
    {
        public EntityFieldAttribute()
        {
        }

        public EntityFieldAttribute(bool isKey)
        {
            IsKey = isKey;
        }

        public bool IsKey { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class EntityFieldExtendAttribute : Attribute
    {
    }

    /// <summary>
    /// Common part of both entity kinds: changes run under the entity's own lock.
    /// </summary>
    public abstract class AbstractEntity
    {
        public abstract int GetID();

        public void ModifyLocked(Action action)
        {
            lock (this)
            {
                action();
            }
        }

        public void TriggerNotify()
        {
        }
    }

    /// <summary>
    /// An entity kept per person: the cache groups entities by GetIdentityId.
    /// </summary>
    public abstract class BaseEntity : AbstractEntity
    {
        protected BaseEntity()
        {
        }

        protected virtual int GetIdentityId()
        {
            return 0;
        }

        public string PersonalId
        {
            get { return GetIdentityId().ToString(); }
        }
    }

    /// <summary>
    /// An entity shared by everyone, found by its keys alone.
    /// </summary>
    public abstract class ShareEntity : AbstractEntity
    {
        protected ShareEntity()
        {
        }
    }
}
