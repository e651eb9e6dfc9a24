// Stand-in for the Unity engine (UnityEngine): the members the scripts call, and the player loop that runs them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using DG.Tweening;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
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

    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.Components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> All = new List<GameObject>();
        internal List<Component> Components = new List<Component>();
        private bool _active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            All.Add(this);
            // Every object gets a RectTransform here; in Unity a new GameObject gets a plain
            // Transform.
            transform = AddComponent<RectTransform>();
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            _active = value;
            Player.Refresh(this);
        }

        /// <summary>
        /// Adding a component runs neither Awake nor OnEnable here; they wait for Player.Play or
        /// SetActive, whereas Unity runs them at once on an active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool Awoken;
        internal bool Enabled;
        internal bool Started;

        internal void Send(string message)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(this, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.Error.WriteLine(e.InnerException);
                    }
                    return;
                }
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> Children = new List<Transform>();
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        /// <summary>
        /// The old parent keeps this transform among its children and null is not accepted, unlike
        /// Unity, which detaches it and treats null as making it a root.
        /// </summary>
        public void SetParent(Transform value)
        {
            parent = value;
            value.Children.Add(this);
        }

        /// <summary>
        /// Only direct children match, by exact name; Unity's Find also follows paths such as a/b.
        /// </summary>
        public Transform Find(string childName)
        {
            return Children.FirstOrDefault(c => c.gameObject.name == childName);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 up
        {
            get { return new Vector2(0, 1); }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }

        public static float Atan2(float y, float x)
        {
            return MathF.Atan2(y, x);
        }

        public static float Pow(float f, float p)
        {
            return MathF.Pow(f, p);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values = new Dictionary<string, string>();
        private static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.ContainsKey(key) ? int.Parse(_values[key], CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return _values.ContainsKey(key) ? float.Parse(_values[key], CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.ContainsKey(key) ? _values[key] : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            _values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(_values));
        }

        internal static void Load()
        {
            _values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            // System.Text.Json writes public fields and properties but skips private
            // [SerializeField] fields, the reverse of JsonUtility on both counts.
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        /// <summary>
        /// Platform, data path and identifier are fixed here; Unity reports those of the running
        /// build.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string dataPath = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
        public static string identifier = "com.fidgetspinner.figet.spinnyfidget.figetspinner.fingerspinner";

        /// <summary>
        /// Only prints the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        public static void Quit()
        {
            // Sends OnApplicationQuit and saves PlayerPrefs, then only sets a flag; the program
            // runs on until a caller checks Player.HasQuit, where Unity would close the player.
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                behaviour.Send("OnApplicationQuit");
            }
            PlayerPrefs.Save();
            Player.HasQuit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed screen size; Unity reports the real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Component
    {
        public bool loop;
        public float volume = 1;
        public float pitch = 1;

        /// <summary>
        /// No sound is played; both methods have empty bodies.
        /// </summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first camera on any active object; Unity also requires the MainCamera tag.
        /// </summary>
        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }

        /// <summary>
        /// Treats the camera as orthographic and centred on the world origin, ignoring its
        /// transform and the input z, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var pixelsPerUnit = Screen.height / (2 * orthographicSize);
            return new Vector3((position.x - Screen.width / 2f) / pixelsPerUnit, (position.y - Screen.height / 2f) / pixelsPerUnit, 0);
        }
    }

    public static class Input
    {
        private static bool _held;
        private static bool _wasHeld;
        public static Vector3 mousePosition;

        /// <summary>
        /// The button number is ignored here: a single simulated pointer answers for every button.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return _held && !_wasHeld;
        }

        public static bool GetMouseButton(int button)
        {
            return _held;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !_held && _wasHeld;
        }

        public static void SetMouse(bool held, Vector3 position)
        {
            _held = held;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            _wasHeld = _held;
        }
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity;
        public float angularDrag;
        public float inertia = 0.1f;
        private float _torque;

        public void AddTorque(float torque)
        {
            _torque += torque;
        }

        /// <summary>
        /// Only spin is simulated; unlike Unity there is no linear motion, gravity or collision.
        /// </summary>
        internal void Step(float deltaTime)
        {
            angularVelocity += _torque * Mathf.Rad2Deg / inertia * deltaTime;
            angularVelocity /= 1 + deltaTime * angularDrag;
            _torque = 0;
        }
    }

    public static class Player
    {
        private static bool _playing;
        public static bool HasQuit;

        public static void NewScene()
        {
            GameObject.All.Clear();
            DOTween.Clear();
            _playing = false;
            HasQuit = false;
            Time.time = 0;
            Time.timeScale = 1;
            Input.SetMouse(false, Vector3.zero);
            Input.EndFrame();
        }

        public static void Play()
        {
            PlayerPrefs.Load();
            _playing = true;
            foreach (var root in GameObject.All.Where(g => g.transform.parent == null).ToList())
            {
                Refresh(root);
            }
        }

        internal static void Refresh(GameObject gameObject)
        {
            if (!_playing)
            {
                return;
            }
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().ToList())
            {
                if (!gameObject.activeInHierarchy)
                {
                    // Behaviours on a deactivated object are only marked disabled; Unity would
                    // send OnDisable, which this stub never does.
                    behaviour.Enabled = false;
                }
                else if (!behaviour.Enabled)
                {
                    behaviour.Enabled = true;
                    if (!behaviour.Awoken)
                    {
                        behaviour.Awoken = true;
                        behaviour.Send("Awake");
                    }
                    behaviour.Send("OnEnable");
                }
            }
            foreach (var child in gameObject.transform.Children.ToList())
            {
                Refresh(child.gameObject);
            }
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.Started && b.gameObject.activeInHierarchy))
            {
                behaviour.Started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.Started && b.gameObject.activeInHierarchy))
            {
                behaviour.Send("Update");
            }
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(Time.deltaTime);
            }
            DOTween.Step(Time.deltaTime, seconds);
            Input.EndFrame();
        }
    }
}
