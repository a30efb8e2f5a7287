// Stand-in for the Unity engine's player loop. It does plainly what the host does: calls the
// message methods by name, runs frames with scaled time, Invoke and coroutines, loads scenes and
// delivers input, triggers and collisions. Its public members are the small host API that the
// start example and the tests use to build scenes, run frames and act as the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer { public MonoBehaviour target; public string method; public float due, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static string pendingScene;
        static Vector2? pendingClick;
        static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        static readonly List<Action> later = new List<Action>();

        /// <summary>Every Debug line, as "Log: ...", "Warning: ..." or "Error: ...".</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Addresses given to Application.OpenURL.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>A new empty world: no objects, scenes, saved prefs, time, input or logs.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray())
                try { DestroyNow(g); } catch (Exception) { }
            objects.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear();
            scenes.Clear(); sceneOrder.Clear(); Log.Clear(); OpenedUrls.Clear();
            building = 0; pendingScene = null; later.Clear(); pendingClick = null; pendingKeys.Clear();
            PlayerPrefs.DeleteAll(); Time.Reset(); Input.Reset(); Shader.keywords.Clear();
            RenderSettings.skybox = null; RenderSettings.fog = false; RenderSettings.ambientSkyColor = Color.black;
            AudioListener.volume = 1; Application.loadedLevelName = ""; Application.loadedLevel = 0;
            AndroidJavaClass.Calls.Clear(); Screen.width = 1280; Screen.height = 720;
            // The outside stand-ins start again too: nobody signed in, logged in or paid, no ads, hits or messages.
            Prime31.GPGManager.Reset(); RealtimeMultiplayer.Reset();
            Prime31.PlayGameServices.deviceAccount = "player"; Prime31.PlayGameServices.signedInAccount = null;
            Prime31.PlayGameServices.achievementsShown = Prime31.PlayGameServices.leaderboardsShown = 0;
            Prime31.PlayGameServices.bestScores.Clear();
            FB.IsLoggedIn = false; GoogleIAB.requested.Clear(); Analytics.hits.Clear();
            UnityEngine.Advertisements.Advertisement.isInitialized = false; UnityEngine.Advertisements.Advertisement.shown.Clear();
        }

        /// <summary>Runs build as a scene file is loaded: Awake and OnEnable come once every object is made.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) foreach (var g in objects.ToArray()) Wake(g);
        }

        /// <summary>Names the code that builds scene <paramref name="name"/> when the game loads it.</summary>
        public static void Scene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        internal static string SceneName(int index) => index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : "";
        internal static void RequestLoad(string name) => pendingScene = name;
        /// <summary>For an outside service's answer: runs at the start of the next frame.</summary>
        internal static void Later(Action answer) => later.Add(answer);

        /// <summary>Ends the scene's objects but those kept by DontDestroyOnLoad, then builds scene <paramref name="name"/>.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (var g in objects.Where(g => !g.transform.root.gameObject.persistent && !g.transform.root.gameObject.asset && g.transform.parent == null).ToArray())
                DestroyNow(g);
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneOrder.IndexOf(name);
            if (scenes.TryGetValue(name, out var build)) Build(build);
            else Debug.Log("Scene " + name + " has no builder: it loads empty");
            foreach (var b in Behaviours()) Call(b, "OnLevelWasLoaded", Application.loadedLevel);
        }

        /// <summary>An asset such as a prefab: not in the scene; Instantiate makes scene copies of it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            Time.Advance(1f / 60);
            Input.BeginFrame(pendingClick, pendingKeys);
            pendingClick = null; pendingKeys.Clear();
            var answers = later.ToList(); later.Clear();
            foreach (var answer in answers) answer();
            List<MonoBehaviour> todo;
            while ((todo = Behaviours().Where(b => !b.started && b.enabled).ToList()).Count > 0)
                foreach (var b in todo)
                {
                    b.started = true;
                    if (Call(b, "Start", out object r) && r is IEnumerator e) StartCoroutine(b, e);
                }
            // Unity also calls FixedUpdate and LateUpdate each frame; this host calls neither, so
            // code in them never runs.
            foreach (var b in Behaviours().Where(b => b.enabled)) Call(b, "Update");
            foreach (var t in invokes.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                if (!t.target) { invokes.Remove(t); continue; }
                if (t.rate < 0) invokes.Remove(t); else t.due += Math.Max(t.rate, 1e-4f);
                Call(t.target, t.method);
            }
            // A coroutine started in Start or Update was already stepped once and, after a yield
            // of null, steps again here in the same frame; Unity resumes it only in the next
            // frame.
            foreach (var c in coroutines.ToList()) if (Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var b in Behaviours().Where(b => b.enabled)) Call(b, "OnGUI");
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        /// <summary>Runs frames until <paramref name="seconds"/> of real (unscaled) time have passed.</summary>
        public static void Run(float seconds) { for (int i = (int)Math.Ceiling(seconds * 60 - 1e-3); i > 0; i--) Frame(); }

        /// <summary>The player presses mouse button 0 at a screen point (pixels, origin bottom left) in the next frame.</summary>
        public static void Click(Vector2 screenPoint) => pendingClick = screenPoint;
        /// <summary>The player clicks the object's collider: OnMouseDown, then OnMouseUp; an inactive one gets neither, as in Unity.</summary>
        public static void Click(GameObject target)
        {
            // No collider is needed here, whereas Unity sends OnMouseDown and OnMouseUp only to
            // objects with a collider.
            if (!target.activeInHierarchy) return;
            foreach (var b in target.components.OfType<MonoBehaviour>().ToArray()) Call(b, "OnMouseDown");
            foreach (var b in target.components.OfType<MonoBehaviour>().ToArray()) Call(b, "OnMouseUp");
        }
        /// <summary>The player presses a key in the next frame.</summary>
        public static void Press(KeyCode key) => pendingKeys.Add(key);

        /// <summary>The physics engine reports that <paramref name="other"/>'s 2D collider entered <paramref name="target"/>'s trigger.</summary>
        public static void Trigger2D(GameObject target, GameObject other)
        {
            // When other has no 2D collider a BoxCollider2D is added to it, and target needs none;
            // Unity reports a trigger only between existing colliders.
            var col = other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>();
            foreach (var b in target.components.OfType<MonoBehaviour>().ToArray()) Call(b, "OnTriggerEnter2D", col);
        }
        /// <summary>The physics engine reports that <paramref name="other"/> hit <paramref name="target"/>.</summary>
        public static void Collide(GameObject target, GameObject other)
        {
            // The Collision carries only the other object, with none of the contacts or velocity
            // that Unity's has, and neither object needs a collider or rigidbody.
            var hit = new Collision { gameObject = other };
            foreach (var b in target.components.OfType<MonoBehaviour>().ToArray()) Call(b, "OnCollisionEnter", hit);
        }
        /// <summary>The device pauses or resumes the application.</summary>
        public static void Pause(bool paused) { foreach (var b in Behaviours()) Call(b, "OnApplicationPause", paused); }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => !b.destroyed && b.awoken).ToList();

        internal static void Wake(GameObject g)
        {
            if (building > 0 || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.destroyed || !g.activeInHierarchy) continue;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (b.enabled && !b.enabledCalled && g.activeInHierarchy) Enable(b);
            }
        }
        internal static void WakeTree(GameObject g) { foreach (var t in g.transform.Tree().ToList()) Wake(t.gameObject); }
        internal static void SleepTree(GameObject g)
        {
            foreach (var b in g.transform.Tree().SelectMany(t => t.gameObject.components).OfType<MonoBehaviour>().ToList())
                if (b.enabledCalled) { Disable(b); StopCoroutines(b); }
        }
        internal static void Enable(MonoBehaviour b) { b.enabledCalled = true; Call(b, "OnEnable"); }
        internal static void Disable(MonoBehaviour b) { b.enabledCalled = false; Call(b, "OnDisable"); }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate) =>
            invokes.Add(new Timer { target = b, method = method, due = Time.time + time, rate = rate });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour b) { foreach (var c in coroutines.Where(c => c.owner == b)) c.done = true; }

        static bool Ready(Coroutine c)
        {
            if (c.done) return false;
            if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return false; }
            return Time.time >= c.resumeAt;
        }

        static void Step(Coroutine c)
        {
            IEnumerator e = c.routine;
            bool more;
            try { more = e.MoveNext(); }
            catch (Exception ex) { c.done = true; Fail(ex); return; }
            if (!more) { c.done = true; return; }
            // Only WaitForSeconds delays; null or any other yielded value, such as a nested
            // IEnumerator or a Coroutine, resumes at the next pass, where Unity first runs a
            // yielded routine to its end.
            c.resumeAt = e.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static Object Clone(Object original)
        {
            if (original is GameObject g) return CloneObject(g);
            if (original is Component comp)
            {
                var copy = CloneObject(comp.gameObject);
                return copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            return original.ShallowCopy();
        }

        static GameObject CloneObject(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try { copy = CopyTree(original, null, map); copy.name = original.name + "(Clone)"; }
            finally { building--; }
            // References are remapped in public and private fields alike, but only where a field
            // holds an Object or an Object[]; Unity remaps serialized fields only, lists of
            // objects included.
            foreach (var c in map.Values.OfType<MonoBehaviour>())
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
                        else if (v is Object[] arr && arr.Any(a => a is not null && map.ContainsKey(a)))
                        {
                            var n = (Object[])arr.Clone();
                            for (int i = 0; i < n.Length; i++) if (n[i] is not null && map.TryGetValue(n[i], out var mi)) n[i] = mi;
                            f.SetValue(c, n);
                        }
                    }
            if (building == 0) WakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name);
            map[src] = g; map[src.transform] = g.transform;
            g.SetActive(src.activeSelf);
            g.transform.SetParent(parent, false);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var n = (Component)c.ShallowCopy();
                n.gameObject = g;
                if (n is Behaviour b) { b.awoken = b.started = b.enabledCalled = false; }
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children.ToList()) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        internal static void Destroy(Object o, float delay)
        {
            if (o is not null) doomed.Add((o, Time.time + delay));
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) SleepTree(g);
                foreach (var t in g.transform.Tree().ToList())
                {
                    foreach (var b in t.gameObject.components.OfType<MonoBehaviour>()) if (b.awoken) Call(b, "OnDestroy");
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.enabledCalled) Disable(b);
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static bool Call(object target, string method, params object[] args) => Call(target, method, out _, args);

        /// <summary>Calls a message method by name, public or not, as Unity does; false when the target has none.</summary>
        internal static bool Call(object target, string method, out object result, params object[] args)
        {
            result = null;
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out var mi))
            {
                for (Type t = type; t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == method && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length == args.Length).FirstOrDefault();
                methods[(type, method)] = mi;
            }
            if (mi == null) return false;
            var ps = mi.GetParameters();
            object[] pass = ps.Length == 0 ? null : new[] { args.Length > 0 ? args[0] : ps[0].HasDefaultValue ? ps[0].DefaultValue : null };
            try { result = mi.Invoke(target, pass); }
            catch (TargetInvocationException ex) { Fail(ex.InnerException); }
            return true;
        }

        /// <summary>
        /// Rethrows with the original stack, so an exception in a message method or coroutine ends
        /// Frame or the other caller there, whereas Unity logs it and goes on with the remaining
        /// calls.
        /// </summary>
        static void Fail(Exception ex) => ExceptionDispatchInfo.Capture(ex).Throw();
    }
}
