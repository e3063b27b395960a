// Stand-in for the engine's GameObject: a named node holding a Transform and components, with its
// own active flag. AddComponent runs Awake at once when the object is live and active in the
// hierarchy (otherwise when it is first activated) and honours [RequireComponent]; GetComponent
// lookups return subclasses.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        internal bool m_IsPrefabTemplate;
        private readonly Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.RegisterGameObject(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; t != null; t = t.parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        /// <summary>True for an object of the running game: not destroyed and not part of a prefab
        /// template.</summary>
        internal bool IsLive
        {
            get { return !m_Destroyed && !m_Transform.root.m_GameObject.m_IsPrefabTemplate; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.OnHierarchyActiveChanged(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract ||
                componentType == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add a component of type " + componentType + " to " + name);
                return null;
            }

            // Only the first type each RequireComponent attribute names is checked and added in
            // this stub; Unity also adds the second and third types the attribute can name.
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null)
                    AddComponent(rc.m_Type0);

            var c = (Component)Activator.CreateInstance(componentType, true);
            AttachNew(c);
            SerializedFields.ApplyDefaults(c);
            if (IsLive && activeInHierarchy) Engine.AwakeComponent(c);
            return c;
        }

        /// <summary>Attaches a freshly made component without running Awake (used by AddComponent
        /// and by Instantiate).</summary>
        internal void AttachNew(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            Engine.RegisterComponent(c);
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T) results.Add((T)(object)c);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(this, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>Components of this object and all its descendants, depth first, the object's
        /// own first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(this, includeInactive, list, false);
            return list.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_Components)
            {
                if (!c.m_Destroyed && c is T)
                {
                    list.Add((T)(object)c);
                    if (firstOnly) return;
                }
            }

            foreach (var child in go.m_Transform.m_Children.ToArray())
            {
                CollectInChildren(child.m_GameObject, includeInactive, list, firstOnly);
                if (firstOnly && list.Count > 0) return;
            }
        }
    }
}
