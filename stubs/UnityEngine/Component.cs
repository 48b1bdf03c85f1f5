// Stand-in for UnityEngine.Component and UnityEngine.Behaviour.
// Base classes (namespace UnityEngine): Object (name, ==null fake-null) <- Component (gameObject, transform, tag, name,
// CompareTag, GetComponent<T>...) <- Behaviour (enabled) <- MonoBehaviour. Transform : Component.
// Leaf components derive from Component (Renderer, Rigidbody2D...) or Behaviour (Collider2D, Animator, Camera, AudioSource...).
// Components are made by GameObject.AddComponent<T>() (a public or non-public parameterless ctor); never with new.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        // Turning a script on or off on an active object runs its OnEnable / OnDisable, as in Unity.
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag != value) { enabledFlag = value; Host.EnabledChanged(this); } }
        }
        public bool isActiveAndEnabled => enabledFlag && go.activeInHierarchy;
    }
}
