// Stand-in for Unity's engine (UnityEngine), the host of the game's scripts: only the members that the
// game, the example and the tests call. Host.Frame runs one frame of Unity's life cycle over the live objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Equality here is plain reference equality, so a destroyed object does not compare equal to
    /// null, unlike Unity, whose == reports destroyed objects as null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original) => Instantiate(original, null);

        /// <summary>
        /// The rotation is ignored here; Unity's Instantiate applies it to the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, (Vector3?)position);

        // Copies the object with its components and children; references into the original point into the copy.
        static Object Instantiate(Object original, Vector3? position)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = ((original as GameObject) ?? ((Component)original).gameObject).Copy(map, null);
            foreach (Component component in map.Values.OfType<Component>()) component.Remap(map);
            if (position != null) copy.transform.position = position.Value;
            // The copy is always made active here, whereas Unity's Instantiate keeps the
            // original's active state, so an inactive original gives an inactive clone.
            copy.SetActive(true);
            return map[original];
        }

        /// <summary>
        /// Only a GameObject is accepted, and it goes at once; Unity also destroys single
        /// components and defers destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
            go.SetActive(false);
            foreach (Component component in go.components.Where(c => c.awoken)) component.Send("OnDestroy");
            GameObject.live.Remove(go);
            go.transform.SetParent(null);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public int layer;
        public string tag;

        public GameObject(string name = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            live.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too, unlike Unity's GetComponentInChildren, which by
        /// default skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// An undefined tag just finds nothing here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => live.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) component.Activate(true);
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Activate(value);
        }

        void Activate(bool value)
        {
            foreach (Component component in components.ToList()) component.Activate(value);
            foreach (Transform child in transform.children.ToList().Where(c => c.gameObject.activeSelf)) child.gameObject.Activate(value);
        }

        /// <summary>
        /// A message that nothing handles is silently dropped; Unity's default requires a receiver
        /// and logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToList()) component.Send(methodName, value);
        }

        internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
        {
            // The copy keeps the original's name; Unity's Instantiate appends "(Clone)" to the
            // root copy's name.
            var copy = new GameObject(name) { layer = layer, tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.forward = transform.forward;
            copy.transform.SetParent(parent);
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1)) copy.components.Add((Component)(map[component] = component.Clone(copy)));
            foreach (Transform child in transform.children) child.gameObject.Copy(map, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        // Unity's messages are found by name, private ones too.
        internal void Send(string message, object value = null)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
                return;
            }
        }

        internal void Activate(bool value)
        {
            bool enabled = !(this is Behaviour behaviour) || behaviour.enabled;
            if (value && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled) Send(value ? "OnEnable" : "OnDisable");
        }

        internal Component Clone(GameObject owner)
        {
            // A shallow copy of every field, so a List field stays shared with the original,
            // whereas Unity's Instantiate gives the clone its own copies of serialized
            // collections.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = field.GetValue(this);
                    if (value is Object reference && map.TryGetValue(reference, out Object mapped)) field.SetValue(this, mapped);
                    if (value is Object[] array && array.Any(map.ContainsKey))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++) copy[i] = map.GetValueOrDefault(array[i], array[i]);
                        field.SetValue(this, copy);
                    }
                }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property; it is only read when an object is activated or a frame runs.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPosition;

        public Vector3 forward = Vector3.forward;
        public Transform parent { get; private set; }

        // Positions are world positions; children move with their parent.
        public Vector3 position
        {
            get => localPosition;
            set
            {
                foreach (Transform child in children) child.position += value - localPosition;
                localPosition = value;
            }
        }

        public Vector3 right => Vector3.Cross(Vector3.up, forward).normalized;

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public static class Host
    {
        // One frame of the given real length: Start once, then Update and LateUpdate on enabled behaviours of active objects.
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            List<Behaviour> running = GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
            foreach (Behaviour behaviour in running.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (Behaviour behaviour in running.Where(b => b.enabled && b.gameObject.activeInHierarchy)) behaviour.Send(message);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Only an exact zero length gives zero here; Unity also returns zero for lengths below
        /// 1e-5.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size / 2;
        public Vector3 max => center + size / 2;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, timeScale = 1;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;

        /// <summary>
        /// The camera's enabled flag is not checked; Unity's Camera.main returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly string[] project = { "PlayerBody", "IgnoreMobsTemporary", "Lightable", "VfxLayer" };

        public static int NameToLayer(string layerName)
        {
            int index = Array.IndexOf(builtIn, layerName);
            if (index >= 0) return index;
            index = Array.IndexOf(project, layerName);
            return index < 0 ? -1 : 8 + index;
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// No physics runs here: these values are only stored and move nothing, while Unity's
        /// physics moves the body by its velocity.
        /// </summary>
        public Vector3 velocity, angularVelocity;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Collider : Component
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true forever here; in Unity it turns false once a non-looping system has
        /// finished.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.GetValueOrDefault(propertyName);
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        // Linear between keys, held at the ends.
        public float Evaluate(float time)
        {
            // Unity's curves interpolate along each key's tangents, so between keys its values
            // differ from this straight line unless the tangents are linear.
            int next = Array.FindIndex(keys, k => k.time > time);
            if (next <= 0) return next == 0 ? keys[0].value : keys[keys.Length - 1].value;
            Keyframe a = keys[next - 1], b = keys[next];
            return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
        }
    }

    // Saved in a file of the working folder, so the next start reads the values back.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, float> values;

        static Dictionary<string, float> Values => values ??= File.Exists(file)
            ? File.ReadLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static float GetFloat(string key, float defaultValue = 0) => Values.GetValueOrDefault(key, defaultValue);

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            // The whole file is rewritten on every set; Unity keeps changes in memory and writes
            // them on PlayerPrefs.Save or on quit.
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }

    public static class Resources
    {
        // What the host registered, by path.
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.GetValueOrDefault(path);
    }

    public class HideInInspector : Attribute
    {
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
