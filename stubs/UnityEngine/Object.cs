// Stand-in for UnityEngine.Object: name, Unity's fake null after Destroy, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
#pragma warning disable SYSLIB0050 // the serialization flags tell what Unity would serialize

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }
        public HideFlags hideFlags { get; set; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool x = Dead(a), y = Dead(b); return x || y ? x && y : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives, for example, "Enemy (GameObject)" with the bare type name; Unity writes the
        /// type's full name, namespace included, as in "Enemy (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        // Instantiate: a GameObject or component is cloned with its children and components; the clone's
        // Awake and OnEnable run now, its Start before its first update.
        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, false, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => Clone(original, parent, instantiateInWorldSpace, null, null);

        public static void Destroy(Object obj, float t = 0f) => Host.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g != null) g.transform.root.go.keep = true;
        }

        static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot) where T : Object
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null) { var m = (Object)original.MemberwiseClone(); m.name = original.name + "(Clone)"; return (T)m; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
            Transform rt = root.transform, st = src.transform;
            if (pos.HasValue) { rt.SetParentRaw(parent); rt.position = pos.Value; rt.rotation = rot.Value; }
            else if (parent != null && !worldStays) rt.SetParentRaw(parent);
            else { rt.position = st.position; rt.rotation = st.rotation; if (parent != null) rt.SetParent(parent, true); }
            Host.Activate(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name, s.tag, s.layer, s.activeSelf);
            map[s] = g; map[s.transform] = g.transform;
            Transform t = g.transform, st = s.transform;
            t.localPosition = st.localPosition; t.localScale = st.localScale;
            if (st.parentTr == null) t.localEulerAngles = st.localEulerAngles; else t.localRotation = st.localRotation;
            foreach (Component c in s.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g; g.comps.Add(n);
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                map[c] = n;
            }
            foreach (Transform ch in st.children)
            {
                GameObject cg = CloneTree(ch.go, map);
                cg.template = ch.go.template;
                cg.transform.SetParentRaw(t);
            }
            return g;
        }

        // Game scripts: the fields Unity serializes (public or [SerializeField], not [NonSerialized]);
        // stand-in components (this assembly and the other stand-ins): all their own fields.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in Fields(t))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var fs)) return fs;
            bool script = !Host.IsStandIn(t.Assembly);
            var list = new List<FieldInfo>();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly && script) continue;
                if (script && ((f.Attributes & FieldAttributes.NotSerialized) != 0 || !(f.IsPublic || HasAttr(f, "SerializeField")))) continue;
                if (script && !Serializable(f.FieldType)) continue;
                list.Add(f);
            }
            return fieldCache[t] = list.ToArray();
        }
        static bool HasAttr(FieldInfo f, string n) { foreach (var a in f.GetCustomAttributes(true)) if (a.GetType().Name == n) return true; return false; }
        static bool Marked(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0;
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // An array or List whose element is itself an array or List counts as serializable
            // here, so nested containers are copied into clones; Unity serializes no jagged arrays
            // or nested containers and would leave those fields at their defaults.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType) return false;
            // Any value type outside the System namespaces passes here; Unity serializes a custom
            // struct only when it carries the Serializable attribute.
            return (t.Namespace == null || !t.Namespace.StartsWith("System")) && (t.IsValueType || Marked(t));
        }

        // References to objects inside the cloned tree go to their clones; containers and plain data classes are copied.
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate) return v;
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (v is Object) return map.TryGetValue(v, out var c) ? c : v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IDictionary d)
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                map[v] = n;
                foreach (DictionaryEntry e in d) n[e.Key] = CopyValue(e.Value, map);
                return n;
            }
            if (v is IList l && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object e in l) n.Add(CopyValue(e, map));
                return n;
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System") || !Marked(t)) return v;
            object o = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            map[v] = o;
            // Every field of a marked class is copied, private and NonSerialized ones too, and the
            // map keeps shared and cyclic references pointing at one copy; Unity copies only the
            // fields it would serialize on a script and writes each such reference as a separate
            // copy.
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(o, CopyValue(f.GetValue(v), map));
            return o;
        }
    }
}
