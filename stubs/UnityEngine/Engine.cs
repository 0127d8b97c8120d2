// Stand-in for Unity's engine: the player loop (lifecycle, coroutines, Invoke, messages, Destroy, Instantiate, scenes) and the host-facing EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameStep = 1f / 30f;
        public static event Action WorldReset;
        public static void Reset()
        {
            foreach (var g in Engine.objects) { g.dead = true; foreach (var c in g.comps) c.dead = true; }
            Engine.objects.Clear(); Engine.pending.Clear(); Engine.coroutines.Clear(); Engine.invokes.Clear();
            Engine.later.Clear(); Engine.destroyQueue.Clear(); Engine.assets.Clear(); Engine.pendingScene = null;
            Engine.active = default; Engine.time = 0; Engine.frame = 0;
            PlayerPrefs.Clear(); Input.Clear(); GUI.drawn.Clear(); GUI.matrix = Matrix4x4.identity; Physics.contacts.Clear(); Screen.orientation = ScreenOrientation.Portrait;
            WorldReset?.Invoke();
        }
        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;
        public static void RegisterPrefab(string resourcesPath, Func<Object> build) { Engine.prefabs[resourcesPath] = build; Engine.assets.Remove(resourcesPath); }
        public static void LoadScene(string name) => Engine.SwitchScene(name);
        public static void Step() => Engine.Frame();
        public static void Run(float seconds) { int n = (int)Math.Ceiling(seconds / FrameStep - 1e-4); for (int i = 0; i < n; i++) Engine.Frame(); }
        public static void Later(Action callback) => Engine.later.Add(callback);
        public static string PlayerPrefsPath { get => PlayerPrefs.path; set => PlayerPrefs.Open(value); }
        public static void SetMouse(float x, float y, string phase) => Input.queue.Enqueue((new Vector3(x, y, 0), phase));
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);
        public static IReadOnlyList<string> GuiDrawn => GUI.drawn;
        public static IEnumerable<GameObject> AllObjects => Engine.objects.Where(g => !g.dead).ToArray();
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int kind, resumeFrame; internal double resumeAt; internal bool done;
    }
    /// <summary>
    /// Unlike Unity's AsyncOperation, this one has no isDone, progress or completed event, and a
    /// coroutine that yields it is not made to wait for the scene load.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> pending = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Action> later = new List<Action>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<Object>> prefabs = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static int defer, buildingAsset, frame;
        internal static double time;
        internal static string pendingScene;
        internal static Scene active;
        internal class InvokeEntry { internal MonoBehaviour owner; internal string method; internal double at; }

        internal static IEnumerable<GameObject> Live(bool includeInactive) => objects.Where(g => !g.dead && (includeInactive || g.activeInHierarchy)).ToArray();
        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive) =>
            Live(includeInactive).SelectMany(g => g.comps).Where(c => !c.dead && type.IsInstanceOfType(c)).Cast<Object>()
                .Concat(type == typeof(GameObject) ? Live(includeInactive) : Enumerable.Empty<Object>());

        // ---- messages by name (reflection, private or public, most derived first)
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Methods(Type t, string name)
        {
            if (cache.TryGetValue((t, name), out var m)) return m;
            var list = new List<MethodInfo>();
            for (var b = t; b is not null && b != typeof(Object); b = b.BaseType)
                list.AddRange(b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition));
            return cache[(t, name)] = list.ToArray();
        }
        static readonly Dictionary<(Type, string), MethodInfo> plain = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Pick(object target, string name, object arg, bool hasArg)
        {
            var key = (target.GetType(), name);
            if (!hasArg && plain.TryGetValue(key, out var found)) return found;
            var ms = Methods(key.Item1, name);
            if (hasArg) foreach (var m in ms) { var p = m.GetParameters(); if (p.Length == 1 && (arg is null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) return m; }
            var none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (!hasArg) plain[key] = none;
            return none;
        }
        internal static object Invoke(object target, MethodInfo m, object arg)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        // Calls a message; an IEnumerator result (e.g. IEnumerator Start) becomes a coroutine.
        internal static bool Message(object target, string name, object arg = null, bool hasArg = false)
        {
            var m = Pick(target, name, arg, hasArg);
            if (m is null) return false;
            var r = Invoke(target, m, arg);
            if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
            return true;
        }
        internal static void Send(GameObject[] gos, string name, object arg)
        {
            bool any = false;
            foreach (var g in gos.Where(x => x.activeInHierarchy)) foreach (var c in g.comps.ToArray()) if (!c.dead && !(c is Transform)) any |= Message(c, name, arg, arg is not null);
            if (!any && gos.Length > 0) Debug.LogError($"no script here takes the message {name}");
        }

        // ---- lifecycle
        static bool Enabled(Component c) => c is not Behaviour b || b.enabledFlag;
        internal static void Sync(Component c)
        {
            if (c.dead || c.go.isAsset) return;
            if (defer > 0) { pending.Add(c); return; }
            bool act = c.go.activeInHierarchy;
            if (act && !c.awoken) { c.awoken = true; Message(c, "Awake"); act = !c.dead && c.go.activeInHierarchy; }
            bool want = act && Enabled(c) && !c.dead;
            if (want && !c.onEnabled) { c.onEnabled = true; Message(c, "OnEnable"); }
            else if (!want && c.onEnabled) { c.onEnabled = false; Message(c, "OnDisable"); }
            if (!act && c is MonoBehaviour mb) StopCoroutines(co => co.owner == mb);
        }
        internal static void SyncTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) Sync(c);
            foreach (var k in g.transform.kids.ToArray()) SyncTree(k.go);
        }
        static void Flush()
        {
            while (defer == 0 && pending.Count > 0) { var p = pending.ToArray(); pending.Clear(); foreach (var c in p) Sync(c); }
        }

        // ---- destroy
        internal static void Destroy(Object o, float t) { if (Object.Alive(o)) destroyQueue.Add((o, time + t)); }
        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g) { Teardown(g); g.transform.parentT?.kids.Remove(g.transform); }
            else if (o is Transform) Debug.LogError("a transform goes only with its object");
            else if (o is Component c) { Kill(c); c.go.comps.Remove(c); }
            else o.dead = true;
        }
        static void Teardown(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) Kill(c);
            foreach (var k in g.transform.kids.ToArray()) Teardown(k.go);
            g.dead = true; objects.Remove(g);
        }
        static void Kill(Component c)
        {
            if (c.dead) return;
            if (c.onEnabled) { c.onEnabled = false; Message(c, "OnDisable"); }
            if (c.awoken) Message(c, "OnDestroy");
            c.dead = true;
            if (c is MonoBehaviour mb) { StopCoroutines(co => co.owner == mb); invokes.RemoveAll(i => i.owner == mb); }
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine is null) return null;
            if (!mb.go.activeInHierarchy) { Debug.LogError($"{mb.name} is inactive: no coroutine starts on it"); return null; }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine); coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(Predicate<Coroutine> which) { foreach (var c in coroutines.Where(x => which(x))) c.done = true; coroutines.RemoveAll(which); }
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                bool moved;
                try { moved = co.stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; co.stack.Clear(); }
                if (!moved)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                    continue;
                }
                var cur = co.stack.Peek().Current;
                co.kind = 0; co.resumeFrame = frame + 1;
                switch (cur)
                {
                    case WaitForSeconds w: co.kind = 1; co.resumeAt = time + w.seconds; return;
                    case WaitForEndOfFrame _: co.kind = 2; co.resumeFrame = frame; return;
                    case IEnumerator e: co.stack.Push(e); continue;
                    // Any other yielded value resumes on the next frame, after Update, just as
                    // null does. That includes a Coroutine from StartCoroutine and an
                    // AsyncOperation. Unity instead waits for that coroutine to finish or that
                    // load to complete.
                    default: return;
                }
            }
        }
        static bool Ready(Coroutine co, bool endOfFrame) => endOfFrame ? co.kind == 2 && frame >= co.resumeFrame : co.kind switch
        {
            0 => frame >= co.resumeFrame,
            1 => time >= co.resumeAt - 1e-4,
            _ => false
        };
        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && Ready(co, endOfFrame))
                {
                    if (co.owner.dead || !co.owner.go.activeInHierarchy) StopCoroutines(x => x == co);
                    else Advance(co);
                }
        }

        // ---- the frame
        static readonly string[] frameMessages = { "Start", "Update", "FixedUpdate", "LateUpdate", "OnGUI" };
        static readonly Dictionary<Type, MethodInfo[]> frameCache = new Dictionary<Type, MethodInfo[]>();
        static void Each(Component[] all, int msg)
        {
            foreach (var c in all)
            {
                if (c.dead || !c.onEnabled || c.started != (msg > 0) || c is Transform) continue;
                if (!frameCache.TryGetValue(c.GetType(), out var ms)) frameCache[c.GetType()] = ms = frameMessages.Select(n => Pick(c, n, null, false)).ToArray();
                if (msg == 0) c.started = true;
                if (ms[msg] is null) continue;
                var r = Invoke(c, ms[msg], null);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, frameMessages[msg]);
            }
        }
        internal static void Frame()
        {
            frame++; time += Time.deltaTime;
            Input.NextFrame();
            var calls = later.ToArray(); later.Clear();
            foreach (var a in calls) { try { a(); } catch (Exception e) { Debug.LogException(e); } }
            var all = objects.ToArray().SelectMany(g => g.comps.ToArray()).ToArray();
            Each(all, 0);
            Each(all, 1);
            ResumeCoroutines(false);
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || time < inv.at - 1e-4) continue;
                invokes.Remove(inv);
                if (!inv.owner.dead) Message(inv.owner, inv.method);
            }
            // FixedUpdate and the physics step run exactly once per frame, with the frame step as
            // their interval, and not at all when it is zero. Unity runs FixedUpdate zero or more
            // times per frame on its own fixed timestep.
            if (Time.deltaTime > 0) { Each(all, 2); Physics.Step(Time.deltaTime); }
            Each(all, 3);
            GUI.drawn.Clear(); GUI.matrix = Matrix4x4.identity;
            Each(all, 4);
            ResumeCoroutines(true);
            for (var due = destroyQueue.Where(d => d.at <= time + 1e-4).ToArray(); due.Length > 0; due = destroyQueue.Where(d => d.at <= time + 1e-4).ToArray())
                foreach (var d in due) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            if (pendingScene is not null) { var s = pendingScene; pendingScene = null; SwitchScene(s); }
        }

        // ---- scenes and assets
        internal static AsyncOperation RequestScene(string name) { pendingScene = name; return new AsyncOperation(); }
        internal static void SwitchScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) { Debug.LogError($"no scene named {name}"); return; }
            foreach (var g in objects.ToArray()) if (!g.dead && g.transform.parentT is null && !g.keep) DestroyNow(g);
            destroyQueue.RemoveAll(d => !Object.Alive(d.obj));
            active = new Scene(name);
            defer++;
            try { build(); } finally { defer--; }
            Flush();
        }
        internal static Object LoadAsset(string path)
        {
            if (assets.TryGetValue(path, out var a)) return a;
            foreach (var ext in new[] { ".json", ".txt", ".bytes" })
            {
                var f = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (System.IO.File.Exists(f)) return assets[path] = new TextAsset(System.IO.File.ReadAllText(f)) { name = System.IO.Path.GetFileName(path) };
            }
            if (!prefabs.TryGetValue(path, out var make)) return null;
            buildingAsset++;
            try { return assets[path] = make(); } finally { buildingAsset--; }
        }

        // ---- Instantiate: deep copy of the hierarchy, references inside it remapped to the copy
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool placed, Vector3 pos, Quaternion rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("nothing to copy");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is not GameObject && original is not Component)
            {
                var copy = original.ShallowCopy(); map[original] = copy;
                CopyFields(original, copy, original.GetType(), map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var src = original as GameObject ?? ((Component)original).go;
            defer++;
            GameObject root;
            int saved = buildingAsset; buildingAsset = 0;
            try
            {
                root = CopyTree(src, map);
                foreach (var kv in map.ToArray()) if (kv.Key is Component c) CopyFields(c, kv.Value, c.GetType(), map, 0);
                root.name = src.name + "(Clone)";
                if (parent is not null) root.transform.SetParent(parent, worldStays);
                if (placed) { root.transform.position = pos; root.transform.rotation = rot; }
            }
            finally { buildingAsset = saved; defer--; }
            Flush();
            return (Object)map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeFlag = src.activeFlag };
            map[src] = g;
            map[src.transform] = g.AddComponent(src.transform.GetType());
            foreach (var c in src.comps.Skip(1)) if (!c.dead) { var n = (Component)Activator.CreateInstance(c.GetType(), true); n.go = g; g.comps.Add(n); pending.Add(n); map[c] = n; }
            foreach (var k in src.transform.kids)
            {
                var kg = CopyTree(k.go, map);
                kg.transform.parentT = g.transform; g.transform.kids.Add(kg.transform);
            }
            return g;
        }
        static readonly HashSet<Type> bookkeeping = new HashSet<Type> { typeof(Object), typeof(Component), typeof(MonoBehaviour) };
        /// <summary>
        /// All instance fields are copied, private and non-serialized ones included, where Unity's
        /// Instantiate carries over only serialized data. On Transform, only the Vector3 and
        /// Quaternion fields are taken over.
        /// </summary>
        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (var t = type; t is not null && t != typeof(object); t = t.BaseType)
            {
                if (bookkeeping.Contains(t)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!(t == typeof(Transform) && f.FieldType != typeof(Vector3) && f.FieldType != typeof(Quaternion)))
                        f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
            }
        }
        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var r) ? r : o;
                case Array a when a.Rank == 1:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CloneValue(x, map, depth));
                    return nl;
            }
            var vt = v.GetType();
            if (depth < 6 && vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false) && vt.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(vt))
            {
                if (map.TryGetValue(v, out var done)) return done;
                var c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                map[v] = c;
                CopyFields(v, c, vt, map, depth + 1);
                return c;
            }
            return v;
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is read-only and always equals the frame step. Unity's fixedDeltaTime is settable,
        /// defaults to 0.02 seconds and is independent of the frame rate.
        /// </summary>
        public static float fixedDeltaTime => EngineHost.FrameStep;
        /// <summary>
        /// This is the fixed frame step on every frame, not a measured frame time as in Unity, and
        /// no time scale applies to it.
        /// </summary>
        public static float deltaTime => EngineHost.FrameStep;
        public static float time => (float)Engine.time;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.LoadAsset(path);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string path;
        internal static void Clear() { values.Clear(); path = null; }
        internal static void Open(string file)
        {
            path = file; values.Clear();
            if (file is null || !System.IO.File.Exists(file) || new System.IO.FileInfo(file).Length == 0) return;
            var d = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string[]>>(System.IO.File.ReadAllText(file));
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            foreach (var kv in d) values[kv.Key] = kv.Value[0] == "i" ? int.Parse(kv.Value[1], inv) : kv.Value[0] == "f" ? float.Parse(kv.Value[1], inv) : (object)kv.Value[1];
        }
        public static void Save()
        {
            if (path is null) return;
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            var d = values.ToDictionary(kv => kv.Key, kv => kv.Value switch
            {
                int i => new[] { "i", i.ToString(inv) },
                float f => new[] { "f", f.ToString("R", inv) },
                _ => new[] { "s", (string)kv.Value }
            });
            System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(d));
        }
        /// <summary>
        /// Every SetInt, SetFloat, SetString and DeleteKey writes the whole file at once. Unity
        /// keeps such changes in memory until PlayerPrefs.Save or the application quits.
        /// </summary>
        static void Set(string key, object v) { values[key] = v; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        internal Scene(string name) { this.name = name; }
    }
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.active;
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestScene(sceneName);
    }
}
