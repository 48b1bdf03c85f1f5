// Stand-in for UnityEngine.GameObject: name, tag, active state, components, Find by name/tag, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        readonly Transform tr;
        internal bool activeFlag = true, template, keep;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform { go = this };
            comps.Add(tr);
            Host.Register(this);
        }
        internal GameObject(string name, string tag, int layer, bool active) : this(name) { this.tag = tag; this.layer = layer; activeFlag = active; }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (tr.parentTr == null || tr.parentTr.go.activeInHierarchy);
        internal bool InTemplate => template || (tr.parentTr != null && tr.parentTr.go.InTemplate);
        internal bool live => !destroyed && activeInHierarchy && !InTemplate;
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = live;
            activeFlag = value;
            Host.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Only the first type named by each RequireComponent is added here; Unity also adds
            // the second and third types the attribute can name.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour mb) Host.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in comps) if (c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (Component c in comps) if (c is T t) l.Add(t);
            return l.ToArray();
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform ch in tr.children)
            {
                t = ch.go.GetComponentInChildren<T>(includeInactive);
                if (t != null) return t;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> l, bool inactive)
        {
            if (!inactive && !g.activeInHierarchy) return;
            l.AddRange(g.GetComponents<T>());
            foreach (Transform ch in g.tr.children) Collect(ch.go, l, inactive);
        }
        /// <summary>
        /// The object and its parents are searched whether active or not, unlike Unity's default,
        /// which skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentTr)
            {
                T c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        // Calls the method of that name (public or not) on every script of this object; an inactive object gets nothing.
        public void SendMessage(string methodName) => Host.Send(this, methodName, null, false, true);
        public void SendMessage(string methodName, object value) => Host.Send(this, methodName, value, true, true);
        public void SendMessage(string methodName, object value, SendMessageOptions options) =>
            Host.Send(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) =>
            Host.Send(this, methodName, null, false, options == SendMessageOptions.RequireReceiver);

        // Find looks among active objects of the scene (templates excluded); a name with '/' is a path from a root.
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] p = name.TrimStart('/').Split('/', 2);
                foreach (GameObject g in Host.all)
                    if (g.tr.parentTr == null && g.live && g.name == p[0])
                    {
                        Transform t = g.tr.Find(p[1]);
                        if (t != null && t.go.live) return t.go;
                    }
                return null;
            }
            foreach (GameObject g in Host.all) if (g.live && g.name == name) return g;
            return null;
        }
        /// <summary>
        /// An undefined tag just finds nothing in this stub, here and in FindGameObjectsWithTag;
        /// Unity throws for a tag not defined in its tag manager.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in Host.all) if (g.live && g.tag == tag) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.all.FindAll(g => g.live && g.tag == tag).ToArray();
    }
}
