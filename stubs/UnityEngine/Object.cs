// Stand-in for the engine's UnityEngine.Object: the base of every engine object, with the engine's
// null semantics (a destroyed object, or a component made with `new` and never attached to a
// GameObject, compares equal to null and converts to false), a name, deferred Destroy,
// DontDestroyOnLoad and Instantiate.
using System;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        internal bool m_Destroyed;
        private string m_Name = string.Empty;
        private int m_InstanceId = System.Threading.Interlocked.Increment(ref s_NextInstanceId);

        public string name
        {
            get { return GetNameInternal(); }
            set { SetNameInternal(value); }
        }

        internal virtual string GetNameInternal()
        {
            return m_Name;
        }

        internal virtual void SetNameInternal(string value)
        {
            m_Name = value ?? string.Empty;
        }

        /// <summary>True while the object exists for the engine (not destroyed, and attached where
        /// it has to be).</summary>
        internal virtual bool IsAliveInternal()
        {
            return !m_Destroyed;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || !o.IsAliveInternal();
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Destroys the object at the end of the current frame: OnDestroy is called on the
        /// components that were awoken, a GameObject takes its children and components with it.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.QueueDestroy(obj);
        }

        /// <summary>Keeps a root GameObject (or the GameObject of a component) alive across scene
        /// loads. As in the engine, it has no effect on an object that is not a root.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        /// <summary>Clones a GameObject tree (or the tree of a component, returning the matching
        /// component) as a live object in the current scene and runs Awake on the clones.</summary>
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            Component mapped;
            if (original is GameObject)
                return Cloner.CloneTree((GameObject)original, null, out mapped);
            if (original is Component)
            {
                Cloner.CloneTree(((Component)original).gameObject, (Component)original, out mapped);
                return mapped;
            }
            var copy = (Object)original.MemberwiseClone();
            copy.m_Destroyed = false;
            copy.m_InstanceId = System.Threading.Interlocked.Increment(ref s_NextInstanceId);
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
