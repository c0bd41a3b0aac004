// Plain stand-in for the Unity engine, not the real thing: the objects, components and messages
// that the game's scripts use, and Host, the small part that runs scenes and frames as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Casts to GameObject, so instantiating a component throws InvalidCastException here,
            // unlike Unity, which clones the object that owns it.
            Transform transform = ((GameObject)(Object)original).transform;
            return Instantiate(original, transform.position, transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = ((GameObject)(Object)original).Clone();
            clone.name = original.name + "(Clone)";
            clone.transform.SetPositionAndRotation(position, rotation);
            Host.Wake(clone);
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.MarkDestroyed();
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene)
                Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && Host.objects.Contains(this))
                Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not sent here, unlike Unity, which sends it at once when a script is added
            // to an active object. In this stub it comes only from Wake, on scene load,
            // Instantiate or SetActive(true).
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components)
                clone.components.Add(component.CopyTo(clone));
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.SetParent(clone.transform, false);
            return clone;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script)
                script.awoken = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;

        /// <summary>
        /// Returns nothing, unlike Unity's Coroutine. Any yielded value other than WaitForSeconds
        /// is treated as a wait of zero.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                SetPositionAndRotation(oldPosition, oldRotation);
        }

        public void SetPositionAndRotation(Vector3 newPosition, Quaternion newRotation)
        {
            position = newPosition;
            rotation = newRotation;
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void Translate(Vector3 translation) => position = position + rotation * translation;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    // An axis-aligned box round the object's position; size is set by the scene.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            // Ignores rotation and scale, unlike Unity's box collider. It also fires
            // OnTriggerEnter for any overlap, with no need for a Rigidbody or the isTrigger flag.
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    // No renderer here: playing an animation shows nothing.
    public class Animation : Behaviour
    {
        public void Play(string animation) { }
    }

    public class AudioClip : Object { }

    // The loudspeaker's stand-in: a line naming the clip.
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The host's part: scenes by name, frames of a given length with their input, and the messages
    // Awake, Update and OnTriggerEnter sent by name; coroutines resume after Update, and destroyed
    // objects and a scene change take effect at the end of the frame.
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static string sceneToLoad;
        static double time;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // A prefab is made outside every scene and never runs; its clones do.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static void Load(string name)
        {
            Action build = scenes[name];
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            sceneToLoad = null;
            scene = name;
            build();
            foreach (GameObject gameObject in objects.ToArray())
                Wake(gameObject);
        }

        /// <summary>
        /// Only Update is sent each frame: Start, OnEnable, LateUpdate and OnTriggerExit never
        /// reach scripts here, unlike Unity.
        /// </summary>
        public static void Frame(float deltaTime, Touch[] touches = null, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Input.touches = touches ?? new Touch[0];
            Input.keys = keys;
            Triggers();
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.activeInHierarchy && !gameObject.destroyed)
                    foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                        if (script.enabled)
                            Send(script, "Update");
            foreach (var coroutine in coroutines.ToArray())
                if (time >= coroutine.at && coroutines.Remove(coroutine))
                    Step(coroutine.owner, coroutine.routine);
            foreach (GameObject gameObject in objects.Where(g => g.destroyed))
                gameObject.transform.parent?.children.Remove(gameObject.transform);
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            if (sceneToLoad != null)
                Load(sceneToLoad);
        }

        internal static void Wake(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
                return;
            foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (!script.awoken)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
            foreach (Transform child in gameObject.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Triggers()
        {
            List<Collider> colliders = objects.Where(g => g.activeInHierarchy && !g.destroyed)
                .SelectMany(g => g.components.OfType<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider collider in colliders)
                foreach (Collider other in colliders)
                    if (collider != other && collider.Overlaps(other) && now.Add((collider, other)) && !touching.Contains((collider, other)))
                        foreach (MonoBehaviour script in collider.gameObject.components.OfType<MonoBehaviour>().ToArray())
                            Send(script, "OnTriggerEnter", other);
            touching = now;
        }

        static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
