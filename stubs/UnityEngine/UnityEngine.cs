// A plain stand-in for the Unity engine, not the engine itself: only the types and members that the
// game's scripts call, and Host, Screen and a few setters that the start uses to play the engine's
// part. It renders nothing; its state is what the start prints. Objects have no parents, so every
// object is a root: GetComponentsInChildren sees the object's own components and
// SendMessageUpwards reaches the object alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SocialPlatforms
{
}

namespace UnityEngine
{
    public enum Space { World, Self }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Only two keys exist here, where Unity's KeyCode has many.
    /// </summary>
    public enum KeyCode { A, Escape }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        internal Vector3 Rotate(Vector3 v)
        {
            Vector3 axis = new Vector3(x, y, z);
            Vector3 t = Vector3.Cross(axis, v) * 2;
            return v + t * w + Vector3.Cross(axis, t);
        }
    }

    public struct Color
    {
        /// <summary>
        /// There is no alpha channel here, unlike Unity's Color, whose three-value constructor sets
        /// alpha to 1.
        /// </summary>
        public float r, g, b;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

        public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##})";
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <summary>
        /// With a negative t, C#'s % gives a negative remainder, so t = -0.5 and length 1 give -0.5
        /// here. Unity wraps t first and gives 0.5.
        /// </summary>
        public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// This never returns max, unlike Unity's float Range, which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);

        public static int Range(int min, int max) => generator.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do { v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); }
                while (v.x * v.x + v.y * v.y + v.z * v.z > 1);
                return v;
            }
        }
    }

    public class Object
    {
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static Object Instantiate(Object original) => Host.Instantiate(original);

        /// <summary>
        /// The cast makes destroying a component throw here, where Unity removes just that
        /// component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.Destroy((GameObject)obj, t);

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool awake, destroyed;

        /// <summary>A new object joins the scene, unless it is a prefab, which is kept out of it.</summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab)
            {
                Host.Objects.Add(this);
            }
        }

        public Transform transform { get; internal set; }

        public Renderer renderer => GetComponent<Renderer>();

        /// <summary>
        /// Neither Awake nor OnEnable is sent here, where Unity sends both at once for an active
        /// object. A component added after the scene loads only gets Start, in the next Step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Renderer renderer => GetComponent<Renderer>();

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() where T : class => gameObject.components.OfType<T>().ToArray();

        public void SendMessage(string methodName) => Host.SendMessage(gameObject, methodName);

        public void SendMessageUpwards(string methodName) => SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool started;

        public bool enabled
        {
            get => isEnabled;
            // Disabling sends nothing here, where Unity sends OnDisable.
            set
            {
                bool wakes = value && !isEnabled;
                isEnabled = value;
                if (wakes && gameObject.awake)
                {
                    Host.Send(this, "OnEnable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Host.routines.Add((this, routine));
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition { get => position; set => position = value; }

        public Vector3 right => localRotation.Rotate(new Vector3(1, 0, 0));

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(Vector3 translation, Space relativeTo) =>
            position = position + (relativeTo == Space.World ? translation : localRotation.Rotate(translation));
    }

    /// <summary>An orthographic camera: the view is 2 x orthographicSize high, as wide as the screen's aspect makes it.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first camera in Host.Objects is taken whatever its tag or enabled state, where Unity
        /// wants an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
            return new Vector3(centre.x + (position.x - 0.5f) * width, centre.y + (position.y - 0.5f) * height, centre.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The box ignores the transform's scale and rotation, unlike Unity's BoxCollider2D.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Vector3 point, Vector2 extent) =>
            Math.Abs(point.x - transform.position.x) * 2 < size.x + extent.x && Math.Abs(point.y - transform.position.y) * 2 < size.y + extent.y;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) => Host.Colliders().FirstOrDefault(c => c.Overlaps(point, new Vector2(0, 0)));
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The touches and key of the current frame, which the host sets before it steps the frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode? keyDown, keyUp;

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKeyDown(KeyCode key) => keyDown == key;

        public static bool GetKeyUp(KeyCode key) => keyUp == key;
    }

    public static class GUI
    {
        /// <summary>The click of the current frame, in GUI pixels from the top left.</summary>
        public static Vector2? click;
        public static readonly List<string> drawn = new List<string>();

        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            return click.HasValue && position.Contains(click.Value);
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed here, so FixedUpdate and Update each run once per Step. In Unity, deltaTime varies
        /// and FixedUpdate may run zero or several times a frame.
        /// </summary>
        public static readonly float deltaTime = 0.02f;
    }

    /// <summary>Kept in memory for the run of the program.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int number ? number : 0;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static string GetString(string key) => prefs.TryGetValue(key, out object value) && value is string text ? text : "";

        public static void SetString(string key, string value) => prefs[key] = value;

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name) => Host.nextScene = name;

        public static void Quit() => Host.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The engine's own part: scenes, the objects in the scene, messages and the frame loop.</summary>
    public static class Host
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool quit;
        internal static string nextScene;
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(GameObject target, float due)> doomed = new List<(GameObject, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>One frame of Time.deltaTime: a pending scene load, Start, FixedUpdate and physics, Update,
        /// Invoke and coroutines, OnGUI, then the destroys that are due.</summary>
        public static void Step()
        {
            if (nextScene != null)
            {
                Load();
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            Run("FixedUpdate");
            Physics();
            Run("Update");
            foreach (var call in invokes.Where(i => Due(i.due)).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.gameObject.destroyed)
                {
                    Send(call.owner, call.method);
                }
            }
            // Whatever a routine yields, it advances once per frame here, so a WaitForSeconds does
            // not wait as it would in Unity.
            routines.RemoveAll(r => r.owner.gameObject.destroyed || !r.routine.MoveNext());
            GUI.drawn.Clear();
            Run("OnGUI");
            foreach (var doom in doomed.Where(d => Due(d.due)).ToList())
            {
                doomed.Remove(doom);
                Remove(doom.target);
                Objects.Remove(doom.target);
            }
            Time.time += Time.deltaTime;
            // A key counts as released on the frame after its key command. In Unity, GetKeyUp
            // waits for a real release.
            Input.keyUp = Input.keyDown;
            Input.keyDown = null;
            Input.touches = new Touch[0];
            GUI.click = null;
        }

        static bool Due(float due) => Time.time >= due - Time.deltaTime / 2;

        static List<MonoBehaviour> Scripts() => Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Run(string message)
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && s.started))
            {
                Send(script, message);
            }
        }

        static void Load()
        {
            string name = nextScene;
            nextScene = null;
            string scene = Scenes.Keys.FirstOrDefault(k => StringComparer.OrdinalIgnoreCase.Equals(k, name));
            if (scene == null)
            {
                Console.WriteLine("Scene '" + name + "' couldn't be loaded");
                return;
            }
            Objects.ToList().ForEach(Remove);
            Objects.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            Application.loadedLevelName = scene;
            Scenes[scene]();
            Objects.ToList().ForEach(Awaken);
        }

        /// <summary>Takes the object out of the scene; its scripts get OnDestroy once.</summary>
        static void Remove(GameObject o)
        {
            if (!o.destroyed)
            {
                o.destroyed = true;
                o.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnDestroy"));
            }
        }

        static void Awaken(GameObject o)
        {
            o.awake = true;
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, "Awake");
                if (script.enabled)
                {
                    Send(script, "OnEnable");
                }
            }
        }

        /// <summary>Moves each Rigidbody2D by its velocity, then sends OnTriggerEnter2D to both sides of each new overlap.</summary>
        static void Physics()
        {
            foreach (GameObject o in Objects.ToList())
            {
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    // There is no gravity here, while Unity's dynamic Rigidbody2D falls under a
                    // gravity scale of 1 by default.
                    o.transform.position = o.transform.position + (Vector3)body.velocity * Time.deltaTime;
                }
            }
            List<Collider2D> colliders = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j].transform.position, colliders[j].size))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            // Any new overlap of two enabled colliders fires here, with no need for isTrigger or a
            // Rigidbody2D as Unity requires. OnTriggerExit2D and OnTriggerStay2D are never sent.
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)))
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter2D", b));
                b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, "OnTriggerEnter2D", a));
            }
            touching = now;
        }

        internal static IEnumerable<Collider2D> Colliders() => Objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null && c.enabled);

        /// <summary>Calls the script's method of that name, private or inherited, if it has one.</summary>
        internal static bool Send(Component script, string method, params object[] args)
        {
            if (!methods.TryGetValue((script.GetType(), method), out MethodInfo found))
            {
                for (Type t = script.GetType(); found == null && t != typeof(Component); t = t.BaseType)
                {
                    found = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                methods[(script.GetType(), method)] = found;
            }
            if (found == null)
            {
                return false;
            }
            try
            {
                found.Invoke(script, found.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
            return true;
        }

        internal static void SendMessage(GameObject o, string method)
        {
            bool received = false;
            foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
            {
                received |= Send(script, method);
            }
            if (!received)
            {
                Console.WriteLine("SendMessage " + method + " has no receiver!");
            }
        }

        /// <summary>Copies the object with its components as "NAME(Clone)"; fields that pointed at the original's
        /// own object or components point at the copy's.</summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.components.Clear();
            var copies = new Dictionary<Object, Object> { { source, copy } };
            foreach (Component component in source.components)
            {
                // MemberwiseClone is shallow, so a list or array field is shared by the original
                // and the copy. Unity copies serialized fields.
                Component twin = (Component)component.Copy();
                twin.gameObject = copy;
                if (twin is Behaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(twin);
                copies[component] = twin;
            }
            copy.transform = (Transform)copies[source.transform];
            foreach (Component twin in copy.components)
            {
                for (Type t = twin.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (field.GetValue(twin) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(twin, mapped);
                        }
                    }
                }
            }
            Awaken(copy);
            return copies[original];
        }

        internal static void Destroy(GameObject target, float t) => doomed.Add((target, Time.time + t));
    }
}
