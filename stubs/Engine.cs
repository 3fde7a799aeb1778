// Stand-in for the Unity engine's object model and player loop (UnityEngine), which cannot run here.
// Plain: objects, components, transforms, frames of fixed simulated time, coroutines and 2D triggers;
// nothing is drawn. Engine is the host's small API (example/ and tests): Load, Step, Run, Quit, Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        static bool loading;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // A new play session: an empty scene, time at 0, the game's statics cleared (as Unity's
        // domain reload does) and PlayerPrefs read again from their file.
        public static void Reset()
        {
            objects.Clear();
            touching.Clear();
            Time.frameCount = 0;
            Application.platform = RuntimePlatform.LinuxPlayer;
            PlayerPrefs.Reload();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type type in SafeTypes(assembly).Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!field.IsInitOnly && !field.IsLiteral)
                            field.SetValue(null, null);
        }

        static Type[] SafeTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        // Builds a scene as Unity loads one: fields are set first, then each active object wakes.
        public static void Load(Action build)
        {
            loading = true;
            try { build(); } finally { loading = false; }
            WakeAll();
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / frameTime); frames > 0; frames--)
                Step();
        }

        /// <summary>
        /// Each frame runs FixedUpdate once and Update once with the same fixed deltaTime; Unity
        /// runs FixedUpdate on its own timestep, zero or more times per frame, and its deltaTime
        /// varies.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in Behaviours()) Send(b, "FixedUpdate");
            Triggers();
            foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
            foreach (MonoBehaviour b in Behaviours()) b.RunCoroutines();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        internal static MonoBehaviour[] Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        internal static void WakeAll()
        {
            if (loading) return;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        static object Send(Component target, string message, params object[] args)
        {
            if (target.destroyed) return null;
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        // Circles of the colliders' radius; OnTriggerEnter2D goes to both objects when two start to touch.
        static void Triggers()
        {
            Collider2D[] colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).OrderBy(c => c.transform.position.y).ToArray();
            float farthest = 2 * colliders.Select(c => c.radius).DefaultIfEmpty().Max();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                Vector3 a = colliders[i].transform.position;
                for (int j = i + 1; j < colliders.Length && colliders[j].transform.position.y - a.y < farthest; j++)
                {
                    Vector3 b = colliders[j].transform.position;
                    float reach = colliders[i].radius + colliders[j].radius;
                    if ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) >= reach * reach) continue;
                    var pair = colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    // Fires for any two overlapping circles, with no need for isTrigger or a
                    // Rigidbody2D, both of which Unity requires; no OnTriggerStay2D or
                    // OnTriggerExit2D is ever sent.
                    foreach (MonoBehaviour m in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(m, "OnTriggerEnter2D", pair.Item2);
                    foreach (MonoBehaviour m in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(m, "OnTriggerEnter2D", pair.Item1);
                }
            }
            touching = now;
        }
    }

    public class Object
    {
        internal static int lastId;
        public string name;
        internal bool destroyed;
        internal int id = ++lastId;

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return ReferenceEquals(a, b) || (aGone && bGone && (a is null || b is null));
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Takes effect at once; Unity destroys the object only after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.Remove();
            else if (obj is Component c && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        /// <summary>
        /// Does nothing here; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.transform.SetPositionAndRotation(position, rotation);
            Engine.WakeAll();
            return copy;
        }

        /// <summary>
        /// The copy's world position equals the original's local position, because SetParent here
        /// keeps world position. Unity keeps that value as the local position under the parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy(parent);
            Engine.WakeAll();
            return copy;
        }

        public static T FindObjectOfType<T>() { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool isPrefab; // kept out of the scene: neither updated nor found, only copied by Instantiate
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent here, though Unity sends them on each change.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.WakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.WakeAll();
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Depth first, on active objects only.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag gives null here; Unity throws for a tag that is not defined in its
            // tag manager.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
            transform.SetParent(null);
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            Engine.objects.Remove(this);
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            Transform from = transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.rotation = from.rotation;
            to.localScale = from.localScale;
            foreach (Component c in components.Skip(1))
                copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in from.children)
                child.gameObject.Copy(to);
            to.SetParent(parent);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            copy.id = ++Object.lastId;
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal object waitingOn;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        List<Coroutine> coroutines = new List<Coroutine>();

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.coroutines = new List<Coroutine>();
            return copy;
        }

        // Runs at once up to its first yield, as Unity does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        // After Update: each coroutine goes on once what it waits for is over (null: the next frame).
        internal void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                // Behaviours on inactive objects are skipped, so their coroutines pause and resume
                // on reactivation; Unity stops them when the object is deactivated.
                if (c.done || destroyed || c.lastFrame == Time.frameCount) continue;
                if (c.waitingOn is Coroutine inner && !inner.done) continue;
                if (Time.time < c.resumeAt - 0.0001f) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            if (!c.routine.MoveNext()) { c.done = true; return; }
            c.waitingOn = c.routine.Current;
            c.resumeAt = 0;
            if (c.waitingOn is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            if (c.waitingOn is WaitForSecondsRealtime r) c.resumeAt = Time.realtimeSinceStartup + r.seconds;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public enum Space { World }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            // Adds only the parent's position and ignores its rotation and scale, which Unity
            // applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // The world position stays, as with Unity's default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            // Keeps only the z angle and ignores xAngle, yAngle and relativeTo; Unity rotates
            // about all three axes.
            rotation = Quaternion.Euler(0, 0, rotation.eulerAngles.z + zAngle);
        }
    }

    public static class Time
    {
        internal static int frameCount;
        public static float time { get { return frameCount * Engine.frameTime; } }
        /// <summary>
        /// Follows simulated time, so WaitForSecondsRealtime also waits simulated seconds; Unity
        /// counts real time here.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static float deltaTime { get { return Engine.frameTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }
        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble is below 1, so maxInclusive itself is never returned, although Unity's
            // float Range can return it.
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        public static RuntimePlatform platform; // set by the host: Engine.Reset makes it LinuxPlayer
    }

    // Kept in a plain key=value text file; the environment variable PLAYERPREFS_FILE names it
    // (playerprefs.txt in the working folder by default). Written on Save and on quit.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

        internal static void Reload()
        {
            values = new Dictionary<string, string>();
            if (System.IO.File.Exists(Path))
                foreach (string line in System.IO.File.ReadAllLines(Path))
                    if (line.Contains('=')) values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        static Dictionary<string, string> Values { get { if (values == null) Reload(); return values; } }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Values[key] : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(GetString(key), out int value) ? value : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return float.TryParse(GetString(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
        }
        public static void Save() { System.IO.File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
