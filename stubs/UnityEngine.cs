// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI.Image): only the members the game's
// scripts call. It keeps a scene of GameObjects, sends the engine's messages by reflection, runs
// frames on demand (Engine.Run) and loads the scenes that the host registers. There is no
// renderer and no physics: Gizmos print their shapes, and the host sends trigger and collision
// messages itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using static System.FormattableString;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = Alive(a), aliveB = Alive(b);
            return aliveA && aliveB ? ReferenceEquals(a, b) : aliveA == aliveB;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only the name comes back here, so the stubs' printed lines show bare names; Unity's
        /// ToString also adds the type in brackets.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>Destroys at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (Alive(o)) Engine.pendingDestroy.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            // The root of whatever object is passed is kept here; Unity keeps only root objects,
            // and for a child it warns and keeps nothing.
            g.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (GameObject)Engine.Clone(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>Active objects only.</summary>
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        static IEnumerable<Object> FindObjectsOfType(Type type)
        {
            return Engine.objects.Where(g => g.activeInHierarchy).ToList()
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keptOnLoad, isAsset;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy && !isAsset && Engine.suspended == 0)
            {
                if (value) Engine.Activate(this); else Engine.Deactivate(this);
            }
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            Attach(c);
            if (c is Behaviour b && activeInHierarchy && !isAsset && Engine.suspended == 0) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        /// <summary>This object and its children, active ones only.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> found)
        {
            if (!g.activeInHierarchy) return;
            found.AddRange(g.components.OfType<T>());
            foreach (Transform child in g.transform.children) Collect(child.gameObject, found);
        }

        /// <summary>
        /// There is no check that the tag exists, so an undefined tag simply matches nothing here,
        /// where Unity logs an error.
        /// </summary>
        public bool CompareTag(string value) { return tag == value; }

        public void SendMessage(string methodName, params object[] args)
        {
            // Every MonoBehaviour with a method of that name and argument count gets the call,
            // even on an inactive object, and a message nobody receives passes silently. Unity
            // sends nothing to inactive objects and, by default, logs an error when nothing
            // receives the message.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, methodName, args);
        }

        /// <summary>Active objects only, as all the lookups below.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole, so a path such as "Parent/Child", which Unity's Find
            // follows down the hierarchy, matches nothing here.
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, or an empty array from
            // FindGameObjectsWithTag, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public bool CompareTag(string value) { return owner.tag == value; }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && owner.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method by name after the given scaled seconds, even on an inactive object.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.timed.Add(new Engine.Timed { owner = this, method = methodName, due = Time.time + time });
        }

        /// <summary>Drops this behaviour's pending Invoke calls of the method.</summary>
        public void CancelInvoke(string methodName)
        {
            Engine.timed.RemoveAll(t => t.owner == this && t.method == methodName);
        }

        /// <summary>Runs to the first yield now; stops when the object is deactivated or destroyed.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, where Unity returns a Coroutine. A yielded value other than
            // WaitForSeconds, a nested coroutine included, waits no time at all, while Unity waits
            // for the nested coroutine to finish. A routine started in Update that yields null
            // runs on again later in that same frame, in the timer pass after Update, where Unity
            // resumes it on the next frame.
            Engine.Resume(new Engine.Timed { owner = this, routine = routine });
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        /// <summary>
        /// This Transform has no scale, so world positions combine only the parents' positions and
        /// rotations, where Unity's also apply the parents' scale.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

        /// <summary>In the object's own space.</summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public override string ToString() { return Invariant($"({x:0.0}, {y:0.0}, {z:0.0})"); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            return 2f * Vector3.Dot(u, v) * u + (q.w * q.w - Vector3.Dot(u, u)) * v + 2f * q.w * Vector3.Cross(u, v);
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            double half = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
        }

        /// <summary>Unity's order: z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            double yaw = Math.Atan2(f.x, f.z) * 180.0 / Math.PI;
            double pitch = -Math.Asin(Math.Max(-1f, Math.Min(1f, f.y))) * 180.0 / Math.PI;
            return Euler((float)pitch, (float)yaw, 0);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double ex = Math.Asin(Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z))));
                double ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
                double ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
        }

        static float Degrees(double radians)
        {
            double d = radians * 180.0 / Math.PI % 360.0;
            return (float)(d < 0 ? d + 360.0 : d);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public override string ToString() { return Invariant($"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})"); }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>Integer range: max is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime = Engine.step;
        public static float timeScale = 1f;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspectorAttribute : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Assets that the host registered by path; they live outside the scene.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject g) Engine.MakeAsset(g);
        }

        public static Object Load(string path) { return assets.TryGetValue(path, out Object asset) ? asset : null; }

        /// <summary>
        /// Empty here: registered assets stay loaded, and nothing is unloaded as it would be in
        /// Unity.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void LoadLevel(int index) { Engine.pendingScene = Engine.sceneNames[index]; }
    }

    /// <summary>Kept in a text file, by default ~/.playerprefs; PLAYERPREFS_FILE points it elsewhere.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = new Dictionary<string, string>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0) values[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            // Every value is kept as text, so GetInt also reads a key set by SetString if its text
            // parses as a number; Unity keeps ints and strings apart and gives the default in that
            // case.
            return Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string s) ? s : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        /// <summary>
        /// Nothing reaches the file unless Save is called; Unity also writes the values when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Dictionary<string, string> current = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
            File.WriteAllLines(loadedFrom, current.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>())
                    .FirstOrDefault(c => c && c.enabled);
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioClip : Object { }

    /// <summary>Playing prints the clip's name while the listener and the source are audible.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            // The enabled flag is not checked, so a disabled source still plays here, where Unity
            // warns and plays nothing. isPlaying stays true until Stop, since no clip ever ends,
            // while Unity's turns false once a non-looping clip finishes.
            if (AudioListener.volume > 0 && volume > 0) Debug.Log("[sound] " + (clip ? clip.name : name));
        }

        public void Stop() { isPlaying = false; }
    }

    public class Canvas : Behaviour { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) { gameObject = other; }
    }

    public enum HumanBodyBones { Head, Neck, LeftUpperArm, RightHand, LeftFoot }

    public class Animator : Behaviour
    {
        /// <summary>The child transform named after the bone, or null.</summary>
        public Transform GetBoneTransform(HumanBodyBones bone)
        {
            return GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == bone.ToString());
        }
    }

    /// <summary>Stands in for the renderer: each shape is printed and listed in drawn.</summary>
    public static class Gizmos
    {
        public static Color color = new Color(1, 1, 1, 1);
        public static readonly List<string> drawn = new List<string>();

        static void Draw(string shape)
        {
            drawn.Add(shape);
            Debug.Log("[gizmo] " + shape + " " + color);
        }

        public static void DrawCube(Vector3 center, Vector3 size) { Draw("cube at " + center + " size " + size); }
        public static void DrawSphere(Vector3 center, float radius) { Draw(Invariant($"sphere at {center} radius {radius}")); }
        public static void DrawLine(Vector3 from, Vector3 to) { Draw("line from " + from + " to " + to); }
        public static void DrawRay(Vector3 from, Vector3 direction) { Draw("ray from " + from + " direction " + direction); }

        public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect)
        {
            Draw(Invariant($"frustum at {center} fov {fov} range {minRange} to {maxRange} aspect {aspect}"));
        }
    }

    /// <summary>
    /// The engine's loop for the host: scenes, frames, Invoke and coroutines, deferred destroys and
    /// scene loads, and the messages sent to scripts.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        /// <summary>Every object in the scene, active or not.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Timed> timed = new List<Timed>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly List<Action> builders = new List<Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string pendingScene;
        internal static int suspended;

        internal class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
        }

        public static void RegisterScene(string name, Action build)
        {
            sceneNames.Add(name);
            builders.Add(build);
        }

        /// <summary>
        /// Builds objects as a scene is loaded: no messages while building, then Awake and OnEnable
        /// for every active object.
        /// </summary>
        public static void Build(Action build)
        {
            suspended++;
            try { build(); }
            finally { suspended--; }
            if (suspended > 0) return;
            foreach (GameObject g in objects.ToList())
                if (g.activeInHierarchy)
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                        if (!b.awoken) Wake(b);
        }

        /// <summary>Runs frames of the fixed step for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / step); n > 0; n--) Frame();
        }

        /// <summary>
        /// Only Start, Update and LateUpdate are sent. No FixedUpdate, OnGUI or physics step runs,
        /// unlike Unity, and each frame lasts step times timeScale rather than real time.
        /// </summary>
        static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running())
                if (!b.started && IsRunning(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in Running())
                if (b.started && IsRunning(b)) Send(b, "Update");
            foreach (Timed t in timed.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                if (!timed.Remove(t)) continue;
                if (!Object.Alive(t.owner)) continue;
                if (t.routine == null) Send(t.owner, t.method);
                else if (t.owner.gameObject.activeInHierarchy) Resume(t);
            }
            foreach (MonoBehaviour b in Running())
                if (b.started && IsRunning(b)) Send(b, "LateUpdate");
            Flush();
        }

        static List<MonoBehaviour> Running()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool IsRunning(MonoBehaviour b) { return Object.Alive(b) && b.enabled && b.gameObject.activeInHierarchy; }

        internal static void Resume(Timed t)
        {
            if (!t.routine.MoveNext()) return;
            t.due = Time.time + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            timed.Add(t);
        }

        /// <summary>The end of a frame: deferred destroys, then a pending scene load.</summary>
        public static void Flush()
        {
            while (pendingDestroy.Count > 0)
            {
                List<Object> doomed = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (Object o in doomed) DestroyNow(o);
            }
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            // Objects made while the old scene is torn down (a singleton asked for in an OnDestroy)
            // belong to it and go too.
            for (int pass = 0; pass < 4; pass++)
                foreach (GameObject g in objects.Where(g => g.transform.parentTransform is null && !g.keptOnLoad).ToList())
                    DestroyNow(g);
            pendingDestroy.Clear();
            // A name never passed to RegisterScene gives index -1, so the builder lookup throws
            // after the old scene is already torn down. Unity refuses to load a scene that is not
            // in the build and keeps the current one.
            Application.loadedLevel = sceneNames.IndexOf(scene);
            Application.loadedLevelName = scene;
            Debug.Log("[scene] " + scene);
            Build(builders[Application.loadedLevel]);
        }

        /// <summary>Drops every object, kept ones too, and every timer: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            timed.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            Time.time = 0;
            Time.timeScale = 1f;
        }

        internal static void MakeAsset(GameObject g)
        {
            g.isAsset = true;
            objects.Remove(g);
            foreach (Transform child in g.transform.children) MakeAsset(child.gameObject);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && Object.Alive(b)) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Wake(b);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.active) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                if (b.awoken && b.enabled) Send(b, "OnDisable");
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.active) Deactivate(child.gameObject);
        }

        static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is Component c)
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled && c.owner.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                c.owner.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject g = (GameObject)o;
            if (g.activeInHierarchy) Deactivate(g);
            DestroyTree(g);
            g.transform.parentTransform?.children.Remove(g.transform);
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                if (b.awoken) Send(b, "OnDestroy");
            foreach (Transform child in g.transform.children.ToList()) DestroyTree(child.gameObject);
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>
        /// Copies the whole hierarchy with its components; fields that referred into the original
        /// now refer to the copy.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                Component to = (Component)pair.Value;
                if (from is Behaviour fromBehaviour) ((Behaviour)to).isEnabled = fromBehaviour.isEnabled;
                // Only public fields are copied, and by reference unless they point into the
                // copied tree. Unity also copies private serialized fields and gives the copy its
                // own serialized arrays and lists, while here a public array of numbers stays
                // shared between original and copy.
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            }
            suspended--;
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            if (suspended == 0 && copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>Calls the named method, private ones too; an exception is logged, as Unity does.</summary>
        internal static void Send(Component target, string methodName, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, methodName, args.Length), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                methods[(type, methodName, args.Length)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                // Only the exception's type, its message and the first line of its stack are
                // printed, where Unity logs the full stack trace.
                Debug.Log(inner.GetType().Name + ": " + inner.Message + " in " + type.Name + "." + methodName
                    + "\n" + inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        /// <summary>
        /// Unity clamps fillAmount to the range 0 to 1 when it is set; this plain field keeps any
        /// value, so a fill above 1 or below 0 stays as given.
        /// </summary>
        public float fillAmount = 1f;
    }
}
