// Stand-in for Unity's player: the host side of the engine stand-in. A host program (the example,
// or a test) uses it as the player would run a game:
//   EngineHost.Reset(folder)            fresh engine, PlayerPrefs kept in that folder
//   EngineHost.RegisterScene(name, b)   b builds the scene's objects when the scene loads
//   EngineHost.Prefab(name)             a GameObject kept as a prefab asset for Instantiate
//   EngineHost.Load(name)               loads the first scene
//   EngineHost.Frame(seconds)           runs one frame: Start, Update, Invoke, coroutines, LateUpdate
//   EngineHost.PressKey(key)            the key is down in the next frame
//   EngineHost.Click(gameObject)        a click through the event system
//   EngineHost.QuitRequested            Application.Quit was called
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public Object target;
            public float due;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timed> invokes = new List<Timed>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string sceneToLoad;
        internal static int frameCount;
        static int holdSync;
        internal static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "MASH");

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Starts a fresh engine: no objects, scenes, time or pending work, and PlayerPrefs read from
        /// the given folder (the user's own folder when it is null).
        /// </summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Destroy(go);
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            keysPressed.Clear();
            scenes.Clear();
            sceneToLoad = null;
            QuitRequested = false;
            Time.time = 0;
            Time.timeScale = 1;
            Application.loadedLevelName = "";
            Advertisements.Advertisement.Reset();
            if (persistentDataPath != null)
            {
                dataPath = persistentDataPath;
            }
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { isAsset = true };
        }

        public static void PressKey(KeyCode key)
        {
            keysPressed.Add(key);
        }

        public static void Click(GameObject target)
        {
            if (target != null && target.activeInHierarchy)
            {
                foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
                {
                    Call(handler as Object, () => handler.OnPointerClick(new PointerEventData()));
                }
            }
        }

        /// <summary>
        /// Loads a scene at once: every object of the old scene but those kept on load is destroyed,
        /// the new one is built, and its objects wake.
        /// </summary>
        public static void Load(string name)
        {
            sceneToLoad = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.isAsset && !go.keepOnLoad)
                {
                    Destroy(go);
                }
            }
            Application.loadedLevelName = name;
            holdSync++;
            try
            {
                scenes[name]();
            }
            finally
            {
                holdSync--;
            }
            foreach (GameObject go in objects.ToArray())
            {
                Sync(go);
            }
        }

        internal static void RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            sceneToLoad = name;
        }

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            MonoBehaviour[] behaviours = ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    SendLifeCycle(b, "Start");
                }
            }
            RunOnLiveBehaviours(behaviours, "Update");
            foreach (Timed t in invokes.Where(t => t.target == null && t.due <= Time.time).OrderBy(t => t.due).ToArray())
            {
                invokes.Remove(t);
                if (t.owner != null)
                {
                    SendLifeCycle(t.owner, t.method);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (c.Ready)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            RunOnLiveBehaviours(behaviours, "LateUpdate");
            foreach (Timed t in invokes.Where(t => t.target != null && t.due <= Time.time).ToArray())
            {
                invokes.Remove(t);
                Destroy(t.target);
            }
            keysDown.Clear();
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
            }
            // PlayerPrefs are written to disk at the end of every frame, whereas Unity writes them
            // only on PlayerPrefs.Save or when the application quits.
            PlayerPrefs.Save();
        }

        static void RunOnLiveBehaviours(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.isActiveAndEnabled && b.started)
                {
                    SendLifeCycle(b, message);
                }
            }
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(g => g.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Brings the behaviours under an object in line with its active state: Awake the first time
        /// it is active in the hierarchy, OnEnable and OnDisable as it and they turn on and off.
        /// </summary>
        internal static void Sync(GameObject go)
        {
            if (holdSync > 0 || go.destroyed || go.destroying)
            {
                return;
            }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (go.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    SendLifeCycle(b, "Awake");
                }
                bool on = b.isActiveAndEnabled;
                if (on != b.onEnableCalled && !b.destroyed)
                {
                    b.onEnableCalled = on;
                    SendLifeCycle(b, on ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in go.transform)
            {
                Sync(child.gameObject);
            }
        }

        /// <summary>
        /// Destruction takes effect at once, whereas Unity's Object.Destroy waits until the current
        /// Update loop has ended.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed || obj.destroying)
            {
                return;
            }
            obj.destroying = true;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                {
                    Destroy(child.gameObject);
                }
                foreach (Component c in go.components.Skip(1).ToArray())
                {
                    Destroy(c);
                }
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    if (b.onEnableCalled)
                    {
                        b.onEnableCalled = false;
                        SendLifeCycle(b, "OnDisable");
                    }
                    if (b.awoken)
                    {
                        SendLifeCycle(b, "OnDestroy");
                    }
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static void DestroyAfter(Object obj, float seconds)
        {
            invokes.Add(new Timed { target = obj, due = Time.time + seconds });
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        static void SendLifeCycle(MonoBehaviour b, string message)
        {
            MethodInfo method = FindMethod(b.GetType(), message);
            if (method != null && !b.destroyed)
            {
                Call(b, method, null);
            }
        }

        internal static void Call(Object owner, MethodInfo method, object[] args)
        {
            Call(owner, () => method.Invoke(owner, args));
        }

        /// <summary>
        /// As in Unity, an exception in a script is logged and the frame goes on.
        /// </summary>
        internal static bool Call(Object owner, Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + owner?.name + ")\n" + inner.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Copies a GameObject with its children and components; fields are copied, arrays and
        /// serializable classes deeply, and references into the copied tree point to the copies.
        /// </summary>
        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            holdSync++;
            GameObject copy;
            try
            {
                copy = CopyTree(original, null, map);
                foreach (KeyValuePair<object, object> pair in map.ToArray())
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                holdSync--;
            }
            Sync(copy);
            return copy;
        }

        /// <summary>
        /// As Unity's serializer does for a new component, serialized fields of string, array, event
        /// and other serializable class types start empty rather than null.
        /// </summary>
        internal static void InitSerializedFields(object target)
        {
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type t = f.FieldType;
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(target, "");
                }
                else if (t.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly && !t.IsAbstract)
                {
                    object value = Activator.CreateInstance(t, true);
                    InitSerializedFields(value);
                    f.SetValue(target, value);
                }
            }
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag, active = original.active };
            RectTransform from = (RectTransform)original.transform, to = (RectTransform)go.transform;
            to.localPosition = from.localPosition;
            to.localEulerAngles = from.localEulerAngles;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            map[original] = go;
            map[from] = to;
            to.SetParent(parent);
            foreach (Component c in original.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform)
            {
                CopyTree(child.gameObject, to, map);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Every instance field is copied, including private ones without SerializeField.
            // Unity's Instantiate carries only serialized fields over to the copy.
            for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(Component); t = t.BaseType)
            {
                // The life cycle state of a MonoBehaviour starts anew on the copy.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => t != typeof(MonoBehaviour)))
                {
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            // Unity's Instantiate keeps only persistent listeners. Here, delegates added at
            // runtime, such as those added with AddListener, are copied as well.
            if (value is Delegate d)
            {
                // Listeners on a copied object call the copy, as the inspector's listeners do.
                return Delegate.Combine(d.GetInvocationList().Select(l => l.Target is Object target && map.TryGetValue(target, out object t)
                    ? Delegate.CreateDelegate(d.GetType(), t, l.Method) : l).ToArray());
            }
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is System.Collections.IList list && value.GetType().IsGenericType)
            {
                System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // The map keeps an instance that two fields share still shared in the copy. Unity's
            // serializer gives each field its own copy of a plain serializable class.
            if ((value.GetType().Attributes & TypeAttributes.Serializable) != 0 && value.GetType().Assembly != typeof(object).Assembly)
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
