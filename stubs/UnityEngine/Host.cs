// The stand-in engine's own host (not Unity API): builds scenes, steps frames, feeds input, calls messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityStandIn
{
    public static class Host
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(UnityEngine.Object obj, float due)> destroys = new List<(UnityEngine.Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading, inFrame;
        static string pendingLoad;
        internal static string activeScene = "";
        internal static float levelLoadTime;

        public static float DeltaTime = 1f / 60f;
        public static int TouchCount;
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static event Action FixedStepped, Stepped, Resetting;

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            scenes.Clear();
            Logs.Clear();
            Exceptions.Clear();
            PlayerPrefs.DeleteAll();
            Input.EndFrame();
            Array.Clear(Input.held, 0, 3);
            Input.mousePosition = Vector3.zero;
            TouchCount = 0;
            DeltaTime = 1f / 60f;
            Time.time = levelLoadTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.deltaTime = DeltaTime;
            loading = inFrame = false;
            pendingLoad = null;
            activeScene = "";
            if (Directory.Exists(Application.persistentDataPath ?? ""))
            {
                Directory.Delete(Application.persistentDataPath, true);
            }
            string path = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            Application.persistentDataPath = path;
            Resetting?.Invoke();
        }

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Scene(string name, Action build)
        {
            Register(name, build);
            Load(name);
        }

        public static void Load(string scene)
        {
            if (inFrame)
            {
                pendingLoad = scene;
                return;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.persistent && !g.isAsset).ToList())
            {
                DestroyNow(go);
            }
            activeScene = scene;
            levelLoadTime = Time.time;
            loading = true;
            try
            {
                // An unregistered scene throws KeyNotFoundException here, after the old root
                // objects have already been destroyed, whereas Unity logs an error and keeps the
                // current scene.
                scenes[scene]();
            }
            finally
            {
                loading = false;
            }
            AwakeAll(behaviours.Where(b => !b.awoken).ToArray());
        }

        public static GameObject Prefab(string name) => new GameObject(name) { isAsset = true };

        public static void Set(object target, string field, object value)
        {
            MemberInfo m = Member(target.GetType(), field);
            if (m is FieldInfo f)
            {
                f.SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)m).SetValue(target, value);
            }
        }

        public static T Get<T>(object target, string field)
        {
            MemberInfo m = Member(target.GetType(), field);
            return (T)(m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target));
        }

        static MemberInfo Member(Type type, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo m = (MemberInfo)t.GetField(name, all) ?? t.GetProperty(name, all);
                if (m != null)
                {
                    return m;
                }
            }
            throw new MissingMemberException(type.Name, name);
        }

        public static void MouseDown(Vector3 screenPos, int button = 0)
        {
            Input.mousePosition = screenPos;
            Input.held[button] = Input.down[button] = true;
        }

        public static void MouseMove(Vector3 screenPos) => Input.mousePosition = screenPos;

        public static void MouseUp(Vector3 screenPos, int button = 0)
        {
            Input.mousePosition = screenPos;
            Input.held[button] = false;
            Input.up[button] = true;
        }

        public static void KeyDown(KeyCode key) => Input.keysDown.Add(key);

        public static void Click(GameObject go) => go.SendMessage("OnMouseDown");

        public static void Quit() => Broadcast("OnApplicationQuit", null);

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

        public static void Focus(bool focused) => Broadcast("OnApplicationFocus", focused);

        static void Broadcast(string message, object value)
        {
            foreach (MonoBehaviour b in Live())
            {
                Call(b, message, value);
            }
        }

        public static void StepSeconds(float seconds)
        {
            Step(Math.Max(1, (int)Math.Ceiling(seconds / DeltaTime - 1e-4)));
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                inFrame = true;
                Time.frameCount++;
                Time.deltaTime = DeltaTime * Time.timeScale;
                Time.time += Time.deltaTime;
                foreach (MonoBehaviour b in Live().Where(b => !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
                foreach (MonoBehaviour b in Live())
                {
                    // FixedUpdate runs exactly once per stepped frame with the same deltaTime as
                    // Update, whereas Unity runs it zero or more times per frame on its own fixed
                    // timestep.
                    Call(b, "FixedUpdate");
                }
                FixedStepped?.Invoke();
                foreach (MonoBehaviour b in Live().Where(b => b.started))
                {
                    Call(b, "Update");
                }
                foreach (Invocation inv in invokes.Where(v => v.due <= Time.time + 1e-5f).ToList())
                {
                    invokes.Remove(inv);
                    if (inv.target != null)
                    {
                        Call(inv.target, inv.method);
                    }
                }
                Resume(false);
                Stepped?.Invoke();
                foreach (MonoBehaviour b in Live().Where(b => b.started))
                {
                    Call(b, "LateUpdate");
                }
                Resume(true);
                foreach (var d in destroys.Where(d => d.due <= Time.time + 1e-5f).ToList())
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
                inFrame = false;
                Input.EndFrame();
                if (pendingLoad != null)
                {
                    string scene = pendingLoad;
                    pendingLoad = null;
                    Load(scene);
                }
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToArray().Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.IsAsset);
        }

        internal static void AwakeAll(IEnumerable<MonoBehaviour> list)
        {
            // While a scene builder runs, Awake and OnEnable are held back until the whole scene
            // is built, when Load awakes every behaviour not yet awoken. In Unity, AddComponent
            // calls Awake at once on an active object.
            if (loading)
            {
                return;
            }
            foreach (MonoBehaviour b in list.ToArray())
            {
                if (b.destroyed || b.gameObject.IsAsset || !b.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled)
                {
                    Call(b, "OnEnable");
                }
            }
        }

        internal static void QueueDestroy(UnityEngine.Object obj, float t) => destroys.Add((obj, Time.time + t));

        static void DestroyNow(UnityEngine.Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToList())
                {
                    DestroyNow(c);
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.awoken && b.enabled && b.gameObject.activeInHierarchy)
                    {
                        b.Disable();
                    }
                    if (b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                    behaviours.Remove(b);
                }
                if (!(c is Transform))
                {
                    c.gameObject.components.Remove(c);
                }
            }
            obj.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done)
            {
                coroutines.Add(c);
            }
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner))
            {
                c.done = true;
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (c.endOfFrame == endOfFrame && c.readyFrame <= Time.frameCount && c.readyTime <= Time.time + 1e-5f
                    && (c.waitingOn == null || c.waitingOn.done))
                {
                    Advance(c);
                }
            }
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            object current = c.routine.Current;
            c.endOfFrame = current is WaitForEndOfFrame;
            c.readyFrame = c.endOfFrame ? Time.frameCount : Time.frameCount + 1;
            c.readyTime = current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            c.waitingOn = current as Coroutine ?? (current is IEnumerator inner ? StartCoroutine(c.owner, inner) : null);
        }

        internal static void Call(MonoBehaviour target, string name, object value = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine)
                {
                    StartCoroutine(target, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        internal static void Log(string message)
        {
            Logs.Add(message);
            Console.WriteLine(message);
        }
    }
}
