// Stand-in for the Unity engine (not Unity itself): the frame loop, scene loading, input state
// and the log, driven by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly HashSet<string> Keys = new HashSet<string>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;
        public static int Errors;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static HashSet<string> lastKeys = new HashSet<string>();
        internal static string pendingScene;
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;

        public static IEnumerable<GameObject> Live() => objects.Where(o => o.Live).ToArray();

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Remove(go);
            Keys.Clear();
            Axes.Clear();
            lastKeys.Clear();
            pendingScene = null;
            QuitRequested = false;
            Time.timeScale = 1f;
            Physics2D.contacts.Clear();
        }

        // Marks an object as a prefab: no frames, physics or Find, only an original to copy.
        public static void MarkPrefab(GameObject go) => go.prefab = true;

        // Destroys all that is not kept, builds the scene, then wakes the new objects in creation order.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in objects.Where(o => !o.transform.Root.gameObject.kept).ToArray()) Remove(go);
            int first = objects.Count;
            building = true;
            try
            {
                Scenes[sceneName]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.Skip(first).ToArray()) WakeSelf(go);
        }

        public static void Frame()
        {
            Each("Start", b => !b.started, b => b.started = true);
            if (Time.timeScale != 0f)
            {
                // FixedUpdate and the physics step run exactly once per frame whenever timeScale
                // is not zero. Unity runs them once for each whole fixed step of scaled time, so
                // at a timeScale of 0.5 it would skip every other 0.02 s frame.
                Each("FixedUpdate", b => b.started, null);
                Physics2D.Step(Time.deltaTime);
            }
            // No LateUpdate is called after Update, unlike in Unity.
            Each("Update", b => b.started, null);
            foreach (Object o in toDestroy.ToArray())
            {
                if (o is GameObject go) Remove(go);
                else if (o is Component c && !c.destroyed)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            toDestroy.Clear();
            lastKeys = new HashSet<string>(Keys);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        static void Each(string methodName, Func<MonoBehaviour, bool> when, Action<MonoBehaviour> before)
        {
            foreach (GameObject go in Live())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!go.Live || b.destroyed || !b.awoken || !b.enabled || !when(b)) continue;
                    before?.Invoke(b);
                    Call(b, methodName);
                }
        }

        // A script's exception is logged with its stack, and the frame goes on.
        public static void Call(object target, string methodName, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), methodName);
            try
            {
                m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Wake(GameObject go)
        {
            if (building) return;
            WakeSelf(go);
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        static void WakeSelf(GameObject go)
        {
            if (!go.Live) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken) continue;
                c.awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake");
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null)) toDestroy.Add(obj);
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        // Copies an object with its children and its components' field values; references inside
        // the copied tree point at the copies.
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Shell(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every instance field is copied, including private and non-serialized
                        // ones. Unity's Instantiate copies only serialized fields and leaves the
                        // others at their initial values.
                        object value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                    }
            }
            return copy;
        }

        static GameObject Shell(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            if (!original.activeSelf) go.SetActive(false);
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in original.transform.children) Shell(child.gameObject, go.transform, map);
            return go;
        }
    }
}
