// Stand-in for the Unity engine (UnityEngine with its UI, EventSystems, SceneManagement, Audio and
// Events namespaces), written from the calls of the game's scripts and the example; not Unity's code.
// It runs the scripts' messages, coroutines, frames and scenes as ../shared/design.md describes;
// Player holds the few members that only the stand-in player needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; a destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Equality here is reference equality, so a destroyed object's Equals(null) is false.
        /// Unity's Equals follows the same null rule as ==.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroys a GameObject at the end of the frame; null is ignored.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued. A component or other object passed here is left as it
            // is, unlike Unity, which destroys it too.
            if (obj is GameObject go && go != null)
            {
                Player.destroying.Add(go);
            }
        }

        /// <summary>
        /// Resources.Load builds each prefab afresh, so the loaded copy itself is placed and woken.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // The given object itself is renamed, re-parented and returned, and
            // instantiateInWorldSpace is ignored. Unity returns a new copy and leaves the original
            // as it was.
            original.name += "(Clone)";
            original.transform.SetParent(parent);
            Player.Place(new List<GameObject> { original });
            return original;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Player.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).dontDestroyOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool placed;
        internal bool dontDestroyOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.Created(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// On an object in a scene and active, Awake and OnEnable run at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (placed && activeInHierarchy)
            {
                Player.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            if (placed && !value)
            {
                Player.Sleep(this);
            }
            activeSelf = value;
            if (placed && value)
            {
                Player.Wake(this);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// What the component shows on the printed screen, or null.
        /// </summary>
        internal virtual string Shows() => null;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here sends no OnEnable or OnDisable, unlike Unity, which sends them when
        /// the value changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;

        public void StartCoroutine(IEnumerator routine)
        {
            Player.Routine r = new Player.Routine { owner = this, steps = routine };
            Player.routines.Add(r);
            Player.Step(r);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Player.anyMember, Type.EmptyTypes).Invoke(this, null));
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void DetachChildren() => children.ToList().ForEach(child => child.SetParent(null));

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1f, 1f, 1f, 1f);

        public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    public record struct Color32(byte r, byte g, byte b, byte a)
    {
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool enabled { get; set; } = true;

        internal override string Shows()
        {
            if (!enabled)
            {
                return null;
            }
            return (sprite == null ? "" : "sprite " + sprite.name) + (color == Color.white ? "" : " colour " + color);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>
    /// Prints each clip it plays with its volume and pitch.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip audioClip)
        {
            Console.WriteLine(audioClip == null ? "PlayOneShot was called with a null AudioClip" : $"{name} plays {audioClip.name} at volume {volume} pitch {pitch}");
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        None,
        Escape = 27,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Player.keyDown == key;
    }

    public static class Time
    {
        /// <summary>
        /// Each frame lasts the same 0.02 seconds here, unlike Unity, where the value varies from
        /// frame to frame.
        /// </summary>
        public static float deltaTime => Player.step;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        /// <summary>
        /// The version is fixed here, unlike Unity, which returns the version set for the project.
        /// </summary>
        public static string version => "1.0";

        /// <summary>
        /// Ends the run at the end of the frame.
        /// </summary>
        public static void Quit() => Player.quitting = true;

        /// <summary>
        /// The URL is only printed here; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    /// <summary>
    /// Loads a registered prefab built afresh, or names the file Resources/PATH.* next to the program.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return Player.prefabs.TryGetValue(path, out Func<GameObject> prefab) ? (T)(Object)Player.Build(prefab) : null;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            // Non-prefab assets come back as empty objects of type T that carry only the file's
            // name. Unity loads the asset's data.
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>
    /// The stand-in player: scenes and prefabs registered by name, frames of a fixed game-time step,
    /// and a user's key presses, clicks, typing and look at the screen.
    /// </summary>
    public static class Player
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        public static bool quit;

        internal const float step = 0.02f;
        internal const BindingFlags anyMember = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static List<GameObject> building;
        internal static string activeScene, sceneToLoad;
        internal static bool quitting;
        internal static KeyCode keyDown;
        static int frameCount;

        static float time => frameCount * step;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal int frame;
            internal float due;
        }

        /// <summary>
        /// Loads the first scene, then runs its first frame.
        /// </summary>
        public static void Start(string scene)
        {
            quit = quitting = false;
            SceneManagement.SceneManager.LoadScene(scene);
            Frame();
            Frame();
        }

        /// <summary>
        /// Pending Starts, Updates, coroutines due, deferred destroys, then a scene load or the quit.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            starting.RemoveAll(m => m == null);
            foreach (MonoBehaviour m in starting.ToList().Where(m => m.enabled && m.gameObject.activeInHierarchy))
            {
                starting.Remove(m);
                Send(m, "Start");
            }
            foreach (GameObject go in objects.ToList().Where(go => go.activeInHierarchy))
            {
                foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>().Where(m => m.enabled && !starting.Contains(m)))
                {
                    Send(m, "Update");
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (frameCount >= r.frame && time >= r.due)
                {
                    Step(r);
                }
            }
            DestroyPending();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                objects.Where(go => go.transform.parent == null && !go.dontDestroyOnLoad).ToList().ForEach(DestroyNow);
                activeScene = scene;
                List<GameObject> built = Building(scenes[scene]);
                Place(built.Where(go => go.transform.parent == null).ToList());
                DestroyPending();
            }
            if (quitting)
            {
                objects.Where(go => go.transform.parent == null).ToList().ForEach(DestroyNow);
                routines.Clear();
                quit = true;
            }
            keyDown = KeyCode.None;
        }

        /// <summary>
        /// Runs frames until the given game time has passed.
        /// </summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / step - 0.001f); i > 0 && !quit; i--)
            {
                Frame();
            }
        }

        /// <summary>
        /// The key counts as pressed during the next frame.
        /// </summary>
        public static void Press(KeyCode key) => keyDown = key;

        /// <summary>
        /// The active object of that name, else any placed one of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy) ?? objects.FirstOrDefault(go => go.name == name);
        }

        /// <summary>
        /// Clicks the first object of that name that is active and under no CanvasGroup that blocks
        /// raycasts off; false where there is none.
        /// </summary>
        public static bool Click(string name)
        {
            GameObject target = objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy && !Blocked(go));
            if (target == null)
            {
                Console.WriteLine("Nothing to click: " + name);
                return false;
            }
            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
            {
                Guard(handler.GetType().Name + ".OnPointerClick", () => handler.OnPointerClick(new PointerEventData()));
            }
            return true;
        }

        public static void Type(string name, string text) => Find(name).GetComponent<TMP_InputField>().text = text;

        /// <summary>
        /// Every object active and under no CanvasGroup of alpha 0, indented by depth, with what it
        /// shows.
        /// </summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder();
            objects.Where(go => go.transform.parent == null).ToList().ForEach(go => Show(go, 0, screen));
            return screen.ToString();
        }

        static void Show(GameObject go, int depth, StringBuilder screen)
        {
            if (!go.activeSelf || go.GetComponent<CanvasGroup>()?.alpha == 0f)
            {
                return;
            }
            screen.Append(' ', depth * 2).Append(go.name);
            if (go.transform.localPosition != default)
            {
                screen.Append(" position ").Append(go.transform.localPosition);
            }
            if (go.transform.localScale != Vector3.one)
            {
                screen.Append(" scale ").Append(go.transform.localScale);
            }
            foreach (string shown in go.components.Select(c => c.Shows()).Where(s => !string.IsNullOrEmpty(s)))
            {
                screen.Append(' ').Append(shown.Trim());
            }
            screen.AppendLine();
            foreach (Transform child in go.transform)
            {
                Show(child.gameObject, depth + 1, screen);
            }
        }

        static bool Blocked(GameObject go)
        {
            return go.GetComponent<CanvasGroup>()?.blocksRaycasts == false || go.transform.parent != null && Blocked(go.transform.parent.gameObject);
        }

        internal static void Created(GameObject go)
        {
            if (building != null)
            {
                building.Add(go);
                return;
            }
            go.placed = true;
            objects.Add(go);
        }

        /// <summary>
        /// Runs a builder with no messages; what it creates stays outside any scene.
        /// </summary>
        static List<GameObject> Building(Action build)
        {
            List<GameObject> outer = building;
            building = new List<GameObject>();
            try
            {
                build();
                return building;
            }
            finally
            {
                building = outer;
            }
        }

        internal static GameObject Build(Func<GameObject> prefab)
        {
            GameObject root = null;
            Building(() => root = prefab());
            return root;
        }

        /// <summary>
        /// Puts built roots in the scene, then gives all their objects Awake and OnEnable.
        /// </summary>
        internal static void Place(List<GameObject> roots)
        {
            foreach (GameObject go in roots.SelectMany(Subtree))
            {
                go.placed = true;
                objects.Add(go);
            }
            roots.ForEach(Wake);
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            go.components.ToList().ForEach(Wake);
            foreach (Transform child in go.transform)
            {
                Wake(child.gameObject);
            }
        }

        internal static void Wake(Component component)
        {
            if (component is not MonoBehaviour m)
            {
                return;
            }
            if (!m.awoken)
            {
                m.awoken = true;
                starting.Add(m);
                Send(m, "Awake");
            }
            if (m.enabled)
            {
                Send(m, "OnEnable");
            }
        }

        internal static void Sleep(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>().Where(m => m.awoken && m.enabled))
            {
                Send(m, "OnDisable");
            }
            foreach (Transform child in go.transform)
            {
                Sleep(child.gameObject);
            }
        }

        static void DestroyPending()
        {
            while (destroying.Count > 0)
            {
                GameObject go = destroying[0];
                destroying.RemoveAt(0);
                DestroyNow(go);
            }
        }

        /// <summary>
        /// OnDisable and OnDestroy for the whole subtree, which then leaves the scene.
        /// </summary>
        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            Sleep(go);
            List<GameObject> all = Subtree(go).ToList();
            foreach (MonoBehaviour m in all.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(m => m.awoken))
            {
                Send(m, "OnDestroy");
            }
            foreach (GameObject o in all)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
            go.transform.SetParent(null);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(child => Subtree(child.gameObject)));
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time.
        /// </summary>
        internal static void Step(Routine r)
        {
            bool more = false;
            Guard(r.owner + " coroutine", () => more = r.steps.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount + 1;
            r.due = time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        static void Send(MonoBehaviour m, string message)
        {
            MethodInfo method = m.GetType().GetMethod(message, anyMember, System.Type.EmptyTypes);
            if (method != null)
            {
                Guard(m.GetType().Name + "." + message, () => method.Invoke(m, null));
            }
        }

        /// <summary>
        /// A script's exception is printed and the frame goes on, as in Unity.
        /// </summary>
        static void Guard(string where, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine($"{cause.GetType().Name} in {where}: {cause.Message}");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    /// <summary>
    /// Scenes load at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Player.sceneToLoad = sceneName;

        /// <summary>
        /// Nothing is returned here, unlike Unity, which returns an AsyncOperation for following
        /// the load.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Player.sceneToLoad = sceneName;

        public static Scene GetActiveScene() => new Scene(Player.activeScene);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }

        internal override string Shows() => sprite == null ? null : "sprite " + sprite.name;
    }

    /// <summary>
    /// A click invokes its onClick listeners.
    /// </summary>
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// A click invokes the listeners even when the Button is disabled. Unity ignores clicks on
        /// a button that is inactive or not interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
