// Stand-in for the engine's Component and Behaviour: a component belongs to one GameObject and
// forwards the component lookups to it; a Behaviour can be enabled or disabled. A component made
// with `new` and never attached compares equal to null, as in the engine.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Started;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return ReferenceEquals(m_GameObject, null) ? null : m_GameObject.transform; }
        }

        internal override bool IsAliveInternal()
        {
            return !m_Destroyed && !ReferenceEquals(m_GameObject, null);
        }

        internal override string GetNameInternal()
        {
            return ReferenceEquals(m_GameObject, null) ? base.GetNameInternal() : m_GameObject.name;
        }

        internal override void SetNameInternal(string value)
        {
            if (ReferenceEquals(m_GameObject, null)) base.SetNameInternal(value);
            else m_GameObject.name = value;
        }

        /// <summary>Copies the engine-side state (not the script fields) of a component being cloned
        /// by Instantiate.</summary>
        internal virtual void CopyEngineState(Component source)
        {
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        /// <summary>Enabled behaviours on objects active in the hierarchy get Start/Update/LateUpdate.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        internal override void CopyEngineState(Component source)
        {
            base.CopyEngineState(source);
            m_Enabled = ((Behaviour)source).m_Enabled;
        }
    }
}
