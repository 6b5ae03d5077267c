// Stand-in for the Unity engine: UnityEngine.Object (null semantics for destroyed objects, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        internal int _id = ++_nextId;
        internal bool _destroyed;
        string _name = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => _name;
        internal virtual void SetName(string value) => _name = value;

        public override string ToString() => _destroyed ? "null" : name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => _id;
        public override bool Equals(object other) => (other == null || other is Object) && Same(this, other as Object);

        /// Unity's comparison: a destroyed object equals null.
        static bool Same(Object a, Object b)
        {
            bool aNull = (object)a == null || a._destroyed, bNull = (object)b == null || b._destroyed;
            if ((object)a == null || (object)b == null) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) => Same(a, b);
        public static bool operator !=(Object a, Object b) => !Same(a, b);

        /// Takes effect at the end of the frame (at the start of the next one when called between frames).
        public static void Destroy(Object obj)
        {
            if ((object)obj != null && !obj._destroyed) Engine._pendingDestroy.Add(obj);
        }

        internal static void DestroyImmediate(Object obj)
        {
            if ((object)obj == null || obj._destroyed) return;
            switch (obj)
            {
                case GameObject go: go.DestroyNow(); break;
                // Written to standard output here; Unity reports this through Debug.LogError.
                case Transform t: Console.Out.WriteLine("Can't destroy Transform component of '" + t.name + "'."); break;
                case Component c: c.DestroyNow(); break;
                default: obj._destroyed = true; break;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// Components on active scene objects.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are gathered, so a GameObject type finds nothing here; Unity returns
            // the active GameObjects.
            var list = new List<T>();
            foreach (var go in Engine.AllGameObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go._components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, (position, rotation));

        /// A GameObject (or a component's GameObject) is cloned deeply: children and components, every instance field
        /// copied, references into the original hierarchy pointing into the clone. Other objects: a memberwise copy.
        static Object Clone(Object original, (Vector3, Quaternion)? at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // Reference fields stay shared with the original here (a Material's colour table,
                // say); a Unity clone is independent.
                var copy = (Object)original.MemberwiseClone();
                copy._id = ++_nextId;
                copy._name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(go, map, pairs);
            root.name = go.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, from.GetType(), map);
            if (at != null) { root.transform.position = at.Value.Item1; root.transform.rotation = at.Value.Item2; }
            Built(root);
            root.RefreshActive();
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false, true) { _activeSelf = src._activeSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            foreach (var c in src._components)
            {
                if (c is Transform) continue;
                var n = (Component)New(c.GetType());
                if (n is Behaviour b) b._enabled = ((Behaviour)c)._enabled;
                go.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in src.transform._children)
                CloneTree(child.gameObject, map, pairs).transform.SetParentRaw(go.transform);
            return go;
        }

        static void Built(GameObject go)
        {
            go._building = false;
            foreach (var child in go.transform._children) Built(child.gameObject);
        }

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (Exception) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        /// Copies the fields declared below the engine's own base classes.
        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            // Every instance field is copied here, dictionaries and private non-serialized ones
            // too; Unity's Instantiate carries over only serialized fields.
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Map(f.GetValue(from), map));
        }

        /// A value as the clone holds it: hierarchy objects remapped, collections and [Serializable] classes copied.
        static object Map(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v is Type || v is MemberInfo) return v;
            if (v is Object) return map.TryGetValue(v, out var o) ? o : v;
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a && a.Rank == 1)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.Namespace == "System.Collections.Generic")
            {
                if (v is IDictionary d)
                {
                    var n = (IDictionary)Activator.CreateInstance(t);
                    map[v] = n;
                    foreach (DictionaryEntry e in d) n[Map(e.Key, map)] = Map(e.Value, map);
                    return n;
                }
                if (v is IList l)
                {
                    var n = (IList)Activator.CreateInstance(t);
                    map[v] = n;
                    foreach (var e in l) n.Add(Map(e, map));
                    return n;
                }
                var args = t.GetGenericArguments();
                if (args.Length == 1 && v is IEnumerable en)
                {
                    var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(args[0]));
                    foreach (var e in en) items.Add(Map(e, map));
                    try { var n = Activator.CreateInstance(t, items); map[v] = n; return n; } catch (Exception) { return v; }
                }
                return v;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly)
            {
                var n = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, Map(f.GetValue(v), map));
                return n;
            }
            return v;
        }
    }
}
