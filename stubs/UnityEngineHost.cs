// Stands in for the engine (UnityEngine, UnityEngine.SceneManagement): the frame loop, scenes,
// time, input, physics boxes and the static services, plus the host API `Engine` for the
// example and the tests. A plain runtime that lets the scripts run, not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 0.02f;
        public static Action<string> Report;
        public static List<string> Reported = new List<string>();

        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
            public long seq;
        }

        internal static double time;
        internal static bool inFrame, loading;
        internal static HashSet<GameObject> all = new HashSet<GameObject>();
        internal static List<GameObject> live = new List<GameObject>();
        internal static List<GameObject> built;  // objects made while a scene builder runs
        internal static string sceneName = "";
        internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static long seq;
        static HashSet<(long, long)> touching = new HashSet<(long, long)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const double Eps = 1e-4;

        public static void Reset(int seed = 1)
        {
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            all.Clear();
            live.Clear();
            built = null;
            scenes.Clear();
            sceneName = "";
            pendingScene = null;
            destroys.Clear();
            invokes.Clear();
            touching.Clear();
            keys.Clear();
            nextKeys.Clear();
            Reported.Clear();
            PlayerPrefs.prefs.Clear();
            time = 0;
            inFrame = loading = false;
            Random.rng = new System.Random(seed);
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.identifier = "com.example.spaceshooter";
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        public static void PressKey(KeyCode k) { nextKeys.Add(k); }

        public static IEnumerable<GameObject> Live() { return live.Where(g => !g.destroyed).ToList(); }

        public static string Describe()
        {
            var sb = new StringBuilder();
            foreach (GameObject g in Live())
            {
                if (!g.activeInHierarchy) continue;
                sb.Append(g.name).Append(' ').Append(Pos(g));
                UI.Text t = g.GetComponent<UI.Text>();
                if (t != null && t.enabled) sb.Append(" \"").Append(t.text).Append('"');
                sb.Append('\n');
            }
            return sb.ToString();
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / frameTime);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                time += frameTime;
                keys = nextKeys;
                nextKeys = new HashSet<KeyCode>();
                IEnumerable<GameObject> now = Live();
                foreach (GameObject g in now) StartAll(g);
                foreach (GameObject g in now)
                {
                    foreach (MonoBehaviour b in Behaviours(g))
                    {
                        if (b.onEnabled && b.started && !b.destroyed && g.activeInHierarchy) Send(b, "Update", null);
                    }
                }
                RunInvokes();
                // Velocity moves each object once per frame, after Update and the invokes, with no
                // gravity, mass or collision response; Unity's Rigidbody2D moves in fixed physics
                // steps before Update and falls under gravity unless its gravity scale is zero.
                foreach (GameObject g in Live())
                {
                    Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
                    if (rb != null && g.activeInHierarchy)
                    {
                        Vector3 v = rb.velocity;
                        g.transform.position = g.transform.position + v * frameTime;
                    }
                }
                Triggers();
                EndOfFrame();
                keys.Clear();
            }
            finally
            {
                inFrame = false;
            }
        }

        internal static void Say(string line)
        {
            Reported.Add(line);
            Report?.Invoke(line);
        }

        static string Pos(GameObject g)
        {
            Vector3 p = g.transform.position;
            return "(" + Vector3.F(p.x) + ", " + Vector3.F(p.y) + ")";
        }

        internal static bool IsTemplate(GameObject g)
        {
            while (g.transform.parentT != null) g = g.transform.parentT.gameObject;
            return g.template;
        }

        internal static void Unlive(GameObject g)
        {
            g.live = false;
            live.Remove(g);
            foreach (Transform c in g.transform.children) Unlive(c.gameObject);
        }

        // New objects become live (or wait for the scene builder to return), appear, and wake.
        internal static void Born(List<GameObject> made)
        {
            if (built != null)
            {
                built.AddRange(made);
                return;
            }
            foreach (GameObject g in made)
            {
                g.live = true;
                live.Add(g);
            }
            foreach (GameObject g in made)
            {
                if (g.activeInHierarchy) Say("+ " + g.name + " " + Pos(g));
            }
            foreach (GameObject g in made) Wake(g);
        }

        static List<MonoBehaviour> Behaviours(GameObject g) { return g.components.OfType<MonoBehaviour>().ToList(); }

        // Awake, then OnEnable, for each behaviour of an active live object that has not had them.
        internal static void Wake(GameObject g)
        {
            foreach (MonoBehaviour b in Behaviours(g))
            {
                if (!g.live || !g.activeInHierarchy) return;
                if (b.destroyed) continue;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake", null);
                }
                if (b.m_Enabled && !b.onEnabled && !b.destroyed && g.activeInHierarchy)
                {
                    b.onEnabled = true;
                    Send(b, "OnEnable", null);
                }
            }
        }

        internal static void WakeTree(GameObject g)
        {
            Wake(g);
            foreach (Transform c in g.transform.children.ToList()) WakeTree(c.gameObject);
        }

        internal static void SleepTree(GameObject g)
        {
            foreach (MonoBehaviour b in Behaviours(g))
            {
                if (!b.onEnabled) continue;
                b.onEnabled = false;
                Send(b, "OnDisable", null);
            }
            foreach (Transform c in g.transform.children.ToList()) SleepTree(c.gameObject);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Send(MonoBehaviour b, string message, object arg)
        {
            MethodInfo m = Find(b.GetType(), message);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float t, float repeat)
        {
            invokes.Add(new Pending { target = b, method = method, due = time + t, repeat = repeat, seq = ++seq });
        }

        static void RunInvokes()
        {
            var due = invokes.Where(e => e.due <= time + Eps).OrderBy(e => e.due).ThenBy(e => e.seq).ToList();
            foreach (Pending e in due)
            {
                if (!invokes.Contains(e)) continue;
                if (e.target.destroyed)
                {
                    invokes.Remove(e);
                    continue;
                }
                if (!e.target.go.live) continue;
                if (e.repeat > 0) e.due += e.repeat;
                else invokes.Remove(e);
                Send(e.target, e.method, null);
            }
        }

        /// <summary>
        /// The boxes stay axis aligned whatever the rotation, where a Unity BoxCollider2D turns
        /// with its transform.
        /// </summary>
        static bool Overlap(Transform a, Vector2 sa, Transform b, Vector2 sb)
        {
            Vector3 pa = a.position, pb = b.position, ka = a.localScale, kb = b.localScale;
            float hx = (Math.Abs(sa.x * ka.x) + Math.Abs(sb.x * kb.x)) / 2, hy = (Math.Abs(sa.y * ka.y) + Math.Abs(sb.y * kb.y)) / 2;
            return Math.Abs(pa.x - pb.x) < hx && Math.Abs(pa.y - pb.y) < hy;
        }

        // 2D boxes that begin to overlap get OnTriggerEnter2D; those that stop get OnTriggerExit2D.
        static void Triggers()
        {
            var c2 = new List<Collider2D>();
            foreach (GameObject g in Live())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    // Any two enabled colliders can trigger each other here; Unity sends trigger
                    // messages only when at least one of the pair has a Rigidbody2D and one is
                    // marked as a trigger.
                    if (c is Collider2D b && b.enabled) c2.Add(b);
                }
            }
            var now = new HashSet<(long, long)>();
            var enters = new List<(Collider2D, Collider2D)>();
            var exits = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < c2.Count; i++)
            {
                for (int j = i + 1; j < c2.Count; j++)
                {
                    Collider2D a = c2[i], b = c2[j];
                    if (a.go == b.go) continue;
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    if (!Overlap(a.transform, a.size, b.transform, b.size))
                    {
                        if (touching.Contains(key)) exits.Add((a, b));
                        continue;
                    }
                    now.Add(key);
                    if (!touching.Contains(key)) enters.Add((a, b));
                }
            }
            touching = now;
            foreach (var (a, b) in enters)
            {
                SendAll(a.go, "OnTriggerEnter2D", b);
                SendAll(b.go, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in exits)
            {
                SendAll(a.go, "OnTriggerExit2D", b);
                SendAll(b.go, "OnTriggerExit2D", a);
            }
        }

        // Start runs once, before the first Update or trigger that reaches the behaviour.
        static void StartAll(GameObject g)
        {
            foreach (MonoBehaviour b in Behaviours(g))
            {
                if (b.onEnabled && !b.started && !b.destroyed && g.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            }
        }

        static void SendAll(GameObject g, string message, object arg)
        {
            StartAll(g);
            foreach (MonoBehaviour b in Behaviours(g))
            {
                if (!b.destroyed && b.awoken) Send(b, message, arg);
            }
        }

        static void EndOfFrame()
        {
            while (true)
            {
                var due = destroys.Where(d => d.due <= time + Eps).ToList();
                if (due.Count == 0) break;
                destroys.RemoveAll(d => d.due <= time + Eps);
                foreach (var d in due) DestroyNow(d.obj, true);
            }
            FlushScenes();
        }

        internal static void DestroyNow(Object o, bool report)
        {
            if (o.destroyed) return;
            // A Transform passed here is passed over silently, where Unity logs an error that a
            // Transform cannot be destroyed.
            if (o is GameObject g)
            {
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                g.transform.parentT = null;
                DestroyTree(g, report);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && c.go.live) Bye(b);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else if (!(o is Transform)) o.destroyed = true;
        }

        static void Bye(MonoBehaviour b)
        {
            if (b.onEnabled)
            {
                b.onEnabled = false;
                Send(b, "OnDisable", null);
            }
            if (b.awoken) Send(b, "OnDestroy", null);
        }

        static void DestroyTree(GameObject g, bool report)
        {
            if (report && g.live) Say("- " + g.name);
            if (g.live)
            {
                foreach (MonoBehaviour b in Behaviours(g)) Bye(b);
            }
            foreach (Transform c in g.transform.children.ToList()) DestroyTree(c.gameObject, report);
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            live.Remove(g);
            all.Remove(g);
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
            if (!inFrame && !loading) FlushScenes();
        }

        static void FlushScenes()
        {
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                loading = true;
                try
                {
                    Build(name);
                }
                finally
                {
                    loading = false;
                }
            }
        }

        // Destroys what is not kept, then runs the registered builder without messages; its
        // objects appear and wake after it returns, in creation order.
        static void Build(string name)
        {
            foreach (GameObject g in Live())
            {
                if (g.transform.parentT == null && !g.kept && !g.destroyed) DestroyNow(g, false);
            }
            sceneName = name;
            Say("scene " + name);
            List<GameObject> made = new List<GameObject>();
            built = made;
            try
            {
                // A name with no registered builder still empties the scene and reports it, where
                // Unity logs an error and loads nothing for a scene it cannot find.
                if (scenes.TryGetValue(name, out Action build)) build();
            }
            finally
            {
                built = null;
            }
            Born(made.Where(g => !g.destroyed && !IsTemplate(g)).ToList());
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at frameTime for every frame, where Unity gives the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return Engine.frameTime; } }
        /// <summary>
        /// Counts only the simulated frames run since the last Reset, not time passing on a clock.
        /// </summary>
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Input
    {
        /// <summary>
        /// Sees only keys queued by Engine.PressKey, which count as pressed for the one frame after
        /// the call, never a real keyboard.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
        public static bool anyKeyDown { get { return Engine.keys.Count > 0; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 whatever the display, unlike Unity, which reports the actual
        /// window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Application
    {
        /// <summary>
        /// Platform and reachability have setters here so tests can choose them; in Unity both are
        /// read-only and report the running device.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string identifier { get; set; } = "com.example.spaceshooter";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only adds a report line; no browser opens.
        /// </summary>
        public static void OpenURL(string url) { Engine.Say("url " + url); }
    }

    public static class Debug
    {
        /// <summary>
        /// Goes to the report list and Engine.Report, not to the Unity console.
        /// </summary>
        public static void Log(object message) { Engine.Say("log " + message); }
    }

    // In memory only.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        /// <summary>
        /// Does nothing; Unity writes the preferences to disk here.
        /// </summary>
        public static void Save() { }
    }

    // The art is absent: a sprite asked for is a blank 1x1 Sprite named by its path.
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Any type a Sprite cannot fill gives null whatever is at the path, and every call
            // makes a new Sprite, where Unity returns the same loaded asset each time.
            return systemTypeInstance.IsAssignableFrom(typeof(Sprite)) ? new Sprite(path, Vector2.one) : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    public static class JsonUtility
    {
        // Fills the public fields named in the JSON (int, float, string, bool and arrays of them).
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    FieldInfo f = objectToOverwrite.GetType().GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
                    if (f != null && Readable(f.FieldType)) f.SetValue(objectToOverwrite, Read(p.Value, f.FieldType));
                }
            }
        }

        static bool Readable(Type t)
        {
            if (t.IsArray) t = t.GetElementType();
            return t == typeof(int) || t == typeof(float) || t == typeof(string) || t == typeof(bool);
        }

        static object Read(JsonElement e, Type t)
        {
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray()) a.SetValue(Read(item, et), i++);
                return a;
            }
            if (t == typeof(int)) return (int)e.GetDouble();
            if (t == typeof(float)) return (float)e.GetDouble();
            if (t == typeof(bool)) return e.GetBoolean();
            return e.ValueKind == JsonValueKind.Null ? null : e.GetString();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; }
    }

    public static class SceneManager
    {
        // Within a frame the load happens at the frame's end; from the host, at once.
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene(Engine.sceneName); }
    }
}
