// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only what the game's scripts call, doing what Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return Player.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original); }
        public static void Destroy(Object obj) { Player.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // The kept flag is set on the root of the hierarchy, so marking a child keeps its
            // whole tree. Unity applies DontDestroyOnLoad only to root objects and logs a warning
            // for others.
            if (ReferenceEquals(go, null)) return;
            while (!ReferenceEquals(go.transform.parent, null)) go = go.transform.parent.gameObject;
            go.keep = true;
        }

        internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool live;
        internal bool keep;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            live = true;
            Player.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return activeSelfField && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (live && !Player.building && activeInHierarchy) Player.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Searches the whole hierarchy depth first, this object included.
        public T[] GetComponentsInChildren<T>()
        {
            // This collects inactive children, and this object even when it is inactive. Unity's
            // GetComponentsInChildren without includeInactive skips inactive game objects.
            // GetComponentInChildren inherits this through its call here.
            List<T> list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            foreach (Component c in go.components)
                if (c is T t && !c.destroyed) list.Add(t);
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, list);
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool before = activeInHierarchy;
            activeSelfField = value;
            Player.ActiveChanged(this, before);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Player.objects.ToArray())
                if (go.name == name && go.activeInHierarchy && !go.destroyed) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        internal bool awoken;
        internal bool started;
        internal bool onEnableSent;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (!awoken || !go.activeInHierarchy || !go.live || Player.building) return;
                if (value) Player.Enable(this);
                else Player.Disable(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledField && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Player.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }
        public void CancelInvoke() { Player.CancelInvoke(this, null); }
        public bool IsInvoking(string methodName) { return Player.IsInvoking(this, methodName); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentField;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Only parent positions are added and parent scale is ignored. In Unity, the world
            // position also applies parent scale and rotation.
            get { return ReferenceEquals(parentField, null) ? localPosition : parentField.position + localPosition; }
            set { localPosition = ReferenceEquals(parentField, null) ? value : value - parentField.position; }
        }

        public Transform parent
        {
            get { return parentField; }
            set
            {
                bool before = go.activeInHierarchy;
                if (!ReferenceEquals(parentField, null)) parentField.children.Remove(this);
                // localPosition is kept when the parent changes, so the world position moves.
                // Unity's parent setter keeps the world position instead.
                parentField = value;
                if (!ReferenceEquals(value, null)) value.children.Add(this);
                Player.ActiveChanged(go, before);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // A name, or a path of names split by '/', below this transform.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.go.name == part && !c.destroyed);
                if (ReferenceEquals(t, null)) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
