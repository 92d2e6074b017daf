// Stand-in for the Unity engine, not Unity: the objects, components and the frame step that the
// game's scripts use. The host (the example or a test) builds the scene and calls Engine.Step.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Carried out at the end of the step, or at the first step end t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Doom(obj, t);

        /// <summary>Copies the object (not its children) with its components' field values; the copy is live.</summary>
        public static GameObject Instantiate(GameObject original) => original.Copy();

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>An inactive object (a prefab) stays out of the frame step; activating it wakes its components.</summary>
        public void SetActive(bool value)
        {
            // Deactivating sends no OnDisable, and reactivating does not send OnEnable again to
            // components already awoken, unlike Unity, which sends both each time.
            active = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag };
            copy.transform.position = transform.position;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            Engine.Wake(copy);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: switching it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    /// <summary>2D transform: a child keeps its offset from its parent, scaled by the parent's scale.</summary>
    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion localRotation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        Vector3 lossyScale => parent == null ? localScale : new Vector3(parent.lossyScale.x * localScale.x, parent.lossyScale.y * localScale.y, parent.lossyScale.z * localScale.z);

        public Vector3 position
        {
            // A child's offset is scaled but not turned by the parent's rotation, unlike Unity,
            // which rotates it.
            get => parent == null ? local : parent.position + new Vector3(parent.lossyScale.x * local.x, parent.lossyScale.y * local.y, parent.lossyScale.z * local.z);
            set
            {
                local = value;
                if (parent != null)
                {
                    Vector3 offset = value - parent.position;
                    local = new Vector3(offset.x / parent.lossyScale.x, offset.y / parent.lossyScale.y, offset.z / parent.lossyScale.z);
                }
            }
        }

        float angle => localRotation.eulerAngles.z + (parent == null ? 0f : parent.angle);

        public Quaternion rotation
        {
            get => Quaternion.Euler(0f, 0f, angle);
            set => localRotation = Quaternion.Euler(0f, 0f, value.eulerAngles.z - (parent == null ? 0f : parent.angle));
        }

        public Vector3 up
        {
            // up can only be set here; Unity's can also be read.
            set => rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90f);
        }

        public Vector3 right => new Vector3(Mathf.Cos(angle / Mathf.Rad2Deg), Mathf.Sin(angle / Mathf.Rad2Deg), 0f);
    }

    /// <summary>The frame step that the host calls in place of the engine's loop.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<Object, double> doomed = new Dictionary<Object, double>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static double now;
        internal static string sceneToLoad;

        /// <summary>
        /// One frame of the given seconds: input, Start, movement by velocity, trigger and collision
        /// messages, Update, then the destroys and the scene load that are due.
        /// </summary>
        public static void Step(float seconds)
        {
            // No FixedUpdate or LateUpdate is ever sent, unlike Unity's loop.
            Keyboard.current.Update();
            InputActionMap.UpdateEnabled();
            Time.deltaTime = seconds;
            now += seconds;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * seconds);
            }
            Contacts();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && b.started))
            {
                Send(behaviour, "Update");
            }
            foreach (Object obj in doomed.Where(d => d.Value <= now).Select(d => d.Key).ToList())
            {
                doomed.Remove(obj);
                Kill(obj);
            }
            if (sceneToLoad != null)
            {
                // Only the name changes: no objects of the new scene are built, unlike Unity,
                // which loads the scene's content.
                objects.ToList().ForEach(Kill);
                SceneManagement.SceneManager.active = sceneToLoad;
                sceneToLoad = null;
            }
        }

        /// <summary>Removes every object at once, unnames the scene and releases the keys, for a fresh start.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Kill);
            doomed.Clear();
            touching.Clear();
            sceneToLoad = null;
            SceneManagement.SceneManager.active = "";
            Keyboard.current.ReleaseAll();
        }

        internal static List<T> Live<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Doom(Object obj, float seconds)
        {
            double when = now + seconds - 0.0001;
            doomed[obj] = doomed.TryGetValue(obj, out double earlier) ? System.Math.Min(earlier, when) : when;
        }

        internal static void Wake(GameObject obj)
        {
            if (!obj.activeInHierarchy || obj.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
                if (behaviour.enabled)
                {
                    Send(behaviour, "OnEnable");
                }
            }
            obj.transform.children.ToList().ForEach(child => Wake(child.gameObject));
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.children.ToList().ForEach(child => Kill(child.gameObject));
                go.components.ToList().ForEach(Kill);
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                // OnDestroy is never sent, unlike Unity, which calls it on a destroyed behaviour
                // that was awoken.
                if (component is MonoBehaviour b && b.awoken && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, "OnDisable");
                }
                if (!(component is Transform))
                {
                    component.gameObject.components.Remove(component);
                }
            }
            obj.destroyed = true;
        }

        static void Contacts()
        {
            // No Rigidbody2D is needed for contacts here, whereas Unity sends trigger and
            // collision messages only when one of the pair has one; colliders under one root never
            // touch each other here.
            List<Collider2D> colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> found = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (Root(a.transform) == Root(b.transform) || !a.Overlaps(b))
                    {
                        continue;
                    }
                    found.Add((a, b));
                    // Only Enter and Stay messages are sent: no OnTriggerExit2D,
                    // OnCollisionEnter2D or OnCollisionExit2D, unlike Unity.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (!touching.Contains((a, b)))
                        {
                            SendAll(a.gameObject, "OnTriggerEnter2D", b);
                            SendAll(b.gameObject, "OnTriggerEnter2D", a);
                        }
                        SendAll(a.gameObject, "OnTriggerStay2D", b);
                        SendAll(b.gameObject, "OnTriggerStay2D", a);
                    }
                    else
                    {
                        SendAll(a.gameObject, "OnCollisionStay2D", new Collision2D(b));
                        SendAll(b.gameObject, "OnCollisionStay2D", new Collision2D(a));
                    }
                }
            }
            touching = found;
        }

        static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

        /// <summary>An object whose destroy is due gets no more trigger or collision messages.</summary>
        static void SendAll(GameObject obj, string message, object argument)
        {
            if (doomed.TryGetValue(obj, out double when) && when <= now)
            {
                return;
            }
            obj.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, argument));
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == arguments.Length)
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }
}
