// Stand-in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, TextAsset (plain, runs the game's code on the host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        string objName;
        public virtual string name { get => objName; set => objName = value; }
        internal static bool Alive(Object o) => o is not null && !o.dead;
        public static bool operator ==(Object a, Object b) => Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o is null && !Alive(this));
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// The ID comes from the runtime identity hash code, which two live objects may share,
        /// unlike Unity, which gives each object a distinct instance ID.
        /// </summary>
        public int GetInstanceID() => GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";
        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : target as GameObject;
            if (go is null) return;
            if (go.transform.parent != null) Debug.LogWarning(go.name + " is not a root object: it is not kept");
            else go.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, false, default, default);

        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object => (T)FindObjectOfType(typeof(T), includeInactive);
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object => FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type, bool includeInactive = false) => Engine.FindAll(type, includeInactive).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type, bool includeInactive = false) => Engine.FindAll(type, includeInactive).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeFlag = true, isAsset, keep;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any integer is stored as the layer here, unlike Unity, which only accepts layers 0 to 31
        /// and logs an error for other values.
        /// </summary>
        public int layer { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.buildingAsset > 0;
            if (!isAsset) Engine.objects.Add(this);
            comps.Add(new Transform { go = this });
        }
        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => activeFlag && (transform.parentT is null || transform.parentT.go.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (value == activeFlag || dead) return;
            activeFlag = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(transform)) return transform;
                var old = transform; var nt = (Transform)Activator.CreateInstance(type, true);
                nt.go = this; nt.lp = old.lp; nt.lr = old.lr; nt.ls = old.ls; nt.parentT = old.parentT; nt.kids.AddRange(old.kids);
                foreach (var k in nt.kids) k.parentT = nt;
                if (old.parentT is not null) old.parentT.kids[old.parentT.kids.IndexOf(old)] = nt;
                comps[0] = nt; old.dead = true;
                return nt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this; comps.Add(c);
            Engine.Sync(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => comps.FirstOrDefault(c => !c.dead && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => comps.Where(c => !c.dead && c is T).Cast<T>().ToArray();

        internal IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in comps) if (!c.dead && type.IsInstanceOfType(c)) yield return c;
            foreach (var k in transform.kids.ToArray()) foreach (var c in k.go.InChildren(type, includeInactive)) yield return c;
        }
        internal IEnumerable<Component> InParents(Type type, bool includeInactive)
        {
            for (var t = transform; t is not null; t = t.parentT)
                if (includeInactive || t.go.activeInHierarchy) foreach (var c in t.go.comps) if (!c.dead && type.IsInstanceOfType(c)) yield return c;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => InChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public T GetComponentInParent<T>(bool includeInactive = false) => (T)(object)InParents(typeof(T), includeInactive).FirstOrDefault();

        public void SendMessage(string methodName, object value = null) => Engine.Send(new[] { this }, methodName, value);
        public void SendMessageUpwards(string methodName, object value = null) =>
            Engine.Send(InParents(typeof(Transform), true).Select(t => t.gameObject).ToArray(), methodName, value);
        public void BroadcastMessage(string methodName, object value = null) =>
            Engine.Send(InChildren(typeof(Transform), false).Select(t => t.gameObject).ToArray(), methodName, value);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that no live object carries gives null in this stub, and so does a tag that is not
        /// defined, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live(false).FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, onEnabled, started;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => go.GetComponentsInChildren(includeInactive, result);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName, object value = null) => go.BroadcastMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled { get => enabledFlag; set { if (enabledFlag == value) return; enabledFlag = value; Engine.Sync(this); } }
        public bool isActiveAndEnabled => !dead && onEnabled;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, at = Engine.time + time });
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Engine.Message(so, "Awake"); Engine.Message(so, "OnEnable");
            return so;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text => content;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
}
