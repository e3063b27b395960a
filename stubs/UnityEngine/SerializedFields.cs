// Stand-in for the engine's serializer, as far as the scripts can see it: which fields of a script
// are serialized (public or [SerializeField], not [NonSerialized], not readonly, of a serializable
// type: primitives, enums, strings, engine objects, engine value types, AnimationCurve, [Serializable]
// plain classes and structs of the game, and one-level arrays/List<> of these), what a freshly
// made component holds in them (strings "", lists and arrays empty, [Serializable] class fields a
// new instance: never null), and how Instantiate copies a GameObject tree (values copied, plain
// classes and lists copied deeply, references to objects inside the cloned tree re-pointed at the
// clones, references outside kept).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        /// <summary>
        /// Unity's serializer stops at a nesting depth of 10 levels; this stub stops nested
        /// [Serializable] instances at 7, so the depth at which defaults and clones turn to null is
        /// lower here.
        /// </summary>
        private const int MaxDepth = 7;
        private static readonly Assembly s_Engine = typeof(Object).Assembly;
        private static readonly Dictionary<Type, FieldInfo[]> s_ComponentFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> s_ClassFields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Serialized fields of a script class (its own classes, not the engine's bases).</summary>
        internal static FieldInfo[] ComponentFields(Type type)
        {
            return Fields(type, true, s_ComponentFields);
        }

        /// <summary>Serialized fields of a plain [Serializable] class.</summary>
        internal static FieldInfo[] ClassFields(Type type)
        {
            return Fields(type, false, s_ClassFields);
        }

        private static FieldInfo[] Fields(Type type, bool stopAtEngine, Dictionary<Type, FieldInfo[]> cache)
        {
            lock (cache)
            {
                FieldInfo[] result;
                if (cache.TryGetValue(type, out result)) return result;
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object) && !(stopAtEngine && t.Assembly == s_Engine); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (IsSerializable(f.FieldType)) list.Add(f);
                    }
                }

                result = list.ToArray();
                cache[type] = result;
                return result;
            }
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (IsList(t)) return IsElement(t.GetGenericArguments()[0]);
            if (t.Assembly == s_Engine) return t.IsValueType || HasSerializable(t);
            return IsPlainClassOrStruct(t);
        }

        private static bool IsElement(Type t)
        {
            return !t.IsArray && !IsList(t) && IsSerializable(t);
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsPlainClassOrStruct(Type t)
        {
            if (!HasSerializable(t) || t.IsAbstract || t.IsInterface || t.IsGenericType || t.IsPointer) return false;
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            var ns = t.Namespace ?? string.Empty;
            return ns != "System" && !ns.StartsWith("System.", StringComparison.Ordinal);
        }

        private static bool IsPlainClass(Type t)
        {
            return !t.IsValueType && (t.Assembly == s_Engine ? HasSerializable(t) && !typeof(Object).IsAssignableFrom(t) : IsPlainClassOrStruct(t));
        }

        private static bool HasSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object TryCreate(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        // ---- defaults ------------------------------------------------------------------------

        /// <summary>Gives a new component's serialized fields the values the engine's serializer
        /// leaves: no null strings, lists, arrays or [Serializable] class instances.</summary>
        internal static void ApplyDefaults(Component c)
        {
            foreach (var f in ComponentFields(c.GetType()))
                f.SetValue(c, Default(f.GetValue(c), f.FieldType, 0, true));
        }

        /// <summary>The same for the fields of a plain [Serializable] object (JsonUtility results);
        /// <paramref name="strings"/> says whether null strings become "" too.</summary>
        internal static void FillDefaults(object o, int depth, bool strings)
        {
            if (o == null || depth >= MaxDepth || !IsPlainClass(o.GetType())) return;
            foreach (var f in ClassFields(o.GetType()))
                f.SetValue(o, Default(f.GetValue(o), f.FieldType, depth + 1, strings));
        }

        private static object Default(object value, Type type, int depth, bool strings = true)
        {
            if (value != null)
            {
                if (IsPlainClass(type)) FillDefaults(value, depth, strings);
                return value;
            }

            if (type == typeof(string)) return strings ? string.Empty : null;
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (IsList(type)) return Activator.CreateInstance(type);
            if (IsPlainClass(type) && depth < MaxDepth)
            {
                var o = TryCreate(type);
                FillDefaults(o, depth, strings);
                return o;
            }

            return null;
        }

        // ---- cloning -----------------------------------------------------------------------

        /// <summary>Copies the serialized fields of a script component onto its clone.</summary>
        internal static void CopyComponent(Component source, Component clone, Func<Object, Object> remap)
        {
            foreach (var f in ComponentFields(source.GetType()))
                f.SetValue(clone, CloneValue(f.GetValue(source), f.FieldType, remap, 0));
        }

        private static object CloneValue(object value, Type type, Func<Object, Object> remap, int depth)
        {
            if (value == null) return Default(null, type, depth);
            var uo = value as Object;
            if (uo != null) return remap(uo);
            if (type.IsValueType || value is string) return value;
            if (type.IsArray)
            {
                var src = (Array)value;
                var elem = type.GetElementType();
                var dst = Array.CreateInstance(elem, src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CloneValue(src.GetValue(i), elem, remap, depth + 1), i);
                return dst;
            }

            if (IsList(type))
            {
                var elem = type.GetGenericArguments()[0];
                var dst = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) dst.Add(CloneValue(item, elem, remap, depth + 1));
                return dst;
            }

            if (IsPlainClass(type))
            {
                if (depth >= MaxDepth) return null;
                var copy = TryCreate(type);
                if (copy == null) return value;
                foreach (var f in ClassFields(type))
                    f.SetValue(copy, CloneValue(f.GetValue(value), f.FieldType, remap, depth + 1));
                return copy;
            }

            return value;
        }
    }

    /// <summary>Instantiate's copy of a GameObject tree.</summary>
    internal static class Cloner
    {
        internal static GameObject CloneTree(GameObject original, Component want, out Component mapped)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = Build(original, null, map, pairs);
            Func<Object, Object> remap = o =>
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            };
            foreach (var p in pairs)
            {
                p.Value.CopyEngineState(p.Key);
                SerializedFields.CopyComponent(p.Key, p.Value, remap);
            }

            root.name = original.name + "(Clone)";
            if (original.transform.parent != null) root.transform.position = original.transform.position;
            mapped = want == null ? null : (Component)map[want];
            Engine.AwakeTree(root);
            return root;
        }

        private static GameObject Build(GameObject src, GameObject parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.transform, go.transform));
            if (parent != null)
            {
                go.transform.m_Parent = parent.transform;
                parent.transform.m_Children.Add(go.transform);
            }

            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachNew(nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }

            foreach (var child in src.transform.m_Children)
                Build(child.m_GameObject, go, map, pairs);
            return go;
        }
    }
}
