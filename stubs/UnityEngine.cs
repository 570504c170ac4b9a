// Stand-in for the Unity engine (UnityEngine), which no registry serves: the objects, components,
// time, input, PlayerPrefs and the other members the scripts in src/ call, doing what the scripts
// expect of them. Nothing is rendered or played. The life cycle, scenes, Invoke and coroutines are
// run by EngineHost (EngineHost.cs), which is how a host program drives this stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        internal bool destroying;

        // A component is named after its GameObject.
        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { objectName = value; }
        }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            EngineHost.Destroy(obj);
        }

        public static void Destroy(Object obj, float t)
        {
            EngineHost.DestroyAfter(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineHost.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // A child object is not refused here: the mark goes on its root, so the whole tree is
            // kept across loads, unlike Unity, which keeps only root objects this way and warns
            // for others.
            go.Root.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject original is handed to EngineHost; a component original goes as
            // null, unlike Unity, which copies the component's GameObject and returns the copy's
            // matching component.
            return EngineHost.Instantiate(original as GameObject) as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.ActiveObjects().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { go = this });
            EngineHost.objects.Add(this);
        }

        // Every object carries a RectTransform here, so UI and scene objects are alike.
        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        internal GameObject Root
        {
            get { return transform.parent == null ? this : transform.parent.gameObject.Root; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        // Prefab assets are never active in the hierarchy, so they never run.
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active)
                {
                    return false;
                }
                return transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            active = value;
            EngineHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            EngineHost.InitSerializedFields(c);
            c.go = this;
            components.Add(c);
            EngineHost.Sync(this);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public bool CompareTag(string tag)
        {
            // A tag that was never defined just compares false here, unlike Unity, which logs an
            // error for it.
            return this.tag == tag;
        }

        public static GameObject Find(string name)
        {
            // Only an exact name match is found, so a name with slashes finds nothing, unlike
            // Unity, which reads such a name as a path through the hierarchy.
            return EngineHost.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>
        /// Calls the method on every component that has it, with the value when it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                var method = EngineHost.FindMethod(c.GetType(), methodName);
                if (method != null && activeInHierarchy)
                {
                    received = true;
                    EngineHost.Call(c, method, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public bool CompareTag(string tag)
        {
            return go.CompareTag(tag);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(methodName, value, options);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        // Positions are kept local only, so worldPositionStays changes nothing here.
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            EngineHost.Sync(gameObject);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect
        {
            // The size is taken straight from sizeDelta with the pivot at the centre, so a
            // sizeDelta of 100 by 40 gives x -50 and y -20. In Unity the rect also depends on the
            // pivot and on how far apart the anchors are.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                enabledValue = value;
                EngineHost.Sync(gameObject);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && !destroyed && go.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;

        /// <summary>
        /// Calls the method of that name, private ones too, after the given seconds of game time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.Timed { owner = this, method = methodName, due = Time.time + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal float resumeAt;
        internal bool done;
        int steppedInFrame;

        internal bool Ready
        {
            get
            {
                if (steppedInFrame == EngineHost.frameCount)
                {
                    return false;
                }
                if (waitingFor is WWW www)
                {
                    return www.isDone;
                }
                return !(waitingFor is WaitForSeconds) || Time.time >= resumeAt;
            }
        }

        internal void Step()
        {
            steppedInFrame = EngineHost.frameCount;
            if (!EngineHost.Call(owner, () => done = !routine.MoveNext()) || done)
            {
                done = true;
                return;
            }
            waitingFor = routine.Current;
            if (waitingFor is WaitForSeconds w)
            {
                resumeAt = Time.time + w.seconds;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate = -1;

        public static string persistentDataPath
        {
            get { return EngineHost.dataPath; }
        }

        public static void LoadLevel(string name)
        {
            EngineHost.RequestLoad(name);
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // The address is only logged, not opened, unlike Unity, which hands it to the system
            // to open.
            Debug.Log("OpenURL " + url);
        }
    }

    /// <summary>
    /// Kept in a plain text file under Application.persistentDataPath, written at the end of each
    /// frame that changed it and on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] p = line.Split('\t', 3);
                            values[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                                : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
            dirty = false;
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            dirty = true;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            if (!dirty)
            {
                return;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s")
                + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            dirty = false;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost.keysDown.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // The upper bound is excluded, as in Unity's int overload.
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float PingPong(float t, float length)
        {
            // A negative t differs from Unity, since C#'s % keeps the sign. For t -1 and length 2,
            // r is -1 and the result is 2 - 3 = -1, where Unity gives 1.
            float r = t % (2 * length);
            return length - Math.Abs(r - length);
        }

        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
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

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public static Color yellow
        {
            get { return new Color(1, 0.92f, 0.016f, 1); }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot argument is dropped, unlike Unity, which keeps it on the sprite.
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Reads a settings file of that name from the Resources folder beside the program.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
            // Only a TextAsset can come back, so asking for any other type gives null even when
            // the file exists, unlike Unity, which loads other asset types too.
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    /// <summary>
    /// Fetches http(s):// and file:// addresses; a coroutine that yields it waits until it is done.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            Uri uri = new Uri(url);
            download = uri.IsFile ? File.ReadAllBytesAsync(uri.LocalPath) : client.GetByteArrayAsync(uri);
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string error
        {
            get { return download.IsFaulted ? download.Exception.GetBaseException().Message : null; }
        }

        public byte[] bytes
        {
            get { return download.Result; }
        }

        // Width and height come from the PNG header; anything else reads as 8 by 8.
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                Texture2D t = new Texture2D { width = 8, height = 8 };
                if (b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                {
                    t.width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                    t.height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                }
                return t;
            }
        }

        public void Dispose()
        {
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static int vSyncCount;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float v) ? v : 0f;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox = new Material();
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float spatialBlend = 1f;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool playOnAwake = true;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true once set, since nothing plays; in Unity it turns false when the
            // clip ends.
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool v) && v;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public class Collider : Behaviour
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class CanvasGroup : Behaviour
    {
        float alphaValue = 1f;

        public float alpha
        {
            get { return alphaValue; }
            set { alphaValue = Mathf.Clamp01(value); }
        }
    }
}
