// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the game's scripts call. Unity itself is not rebuilt;
// lifecycle messages are delivered as Unity delivers them, driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool Alive => !destroyed;

        // Unity compares a destroyed object equal to null, and an object tests false when it is
        // null or destroyed.
        public static implicit operator bool(Object o) => o is not null && o.Alive;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Destroys at once, sends no OnDestroy, and casts to GameObject, so a component argument
        /// throws; Unity defers destruction to the end of the frame, sends OnDestroy and can
        /// destroy a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // The game destroys whole objects only.
            var go = (GameObject)obj;
            go.Deactivate();
            go.transform.parent = null;
            go.MarkDestroyed();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.persistent = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;
        private bool selfActive = true;

        public Transform transform { get; }
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, nonPublic: true);
            c.gameObject = this;
            components.Add(c);
            EngineHost.components.Add(c);
            if (!EngineHost.loading && activeInHierarchy)
                Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found is not null)
                    break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
                return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (EngineHost.loading)
                return;
            if (!was && activeInHierarchy)
                Activate();
            else if (was && !activeInHierarchy)
                Deactivate();
        }

        public static GameObject Find(string name) =>
            EngineHost.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A name that no component has is ignored here; Unity's default RequireReceiver option
        /// logs an error instead.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                Messages.Send(c, methodName, value);
        }

        // Awake once, then OnEnable, for each component, then the active children.
        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                if (activeInHierarchy)
                    Wake(c);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                    child.gameObject.Activate();
            }
        }

        private static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Send(c, "Awake");
            }
            if (!c.live && !c.destroyed && c.gameObject.activeInHierarchy && (c is not Behaviour b || b.enabled))
            {
                c.live = true;
                Messages.Send(c, "OnEnable");
            }
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToArray())
            {
                if (c.live)
                {
                    c.live = false;
                    Messages.Send(c, "OnDisable");
                }
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Deactivate();
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            EngineHost.objects.Remove(this);
            foreach (Component c in components)
            {
                c.destroyed = true;
                EngineHost.components.Remove(c);
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        internal bool awoken, live, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject?.name; set => gameObject.name = value; }

        internal override bool Alive => !destroyed && gameObject is not null && !gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (value && awoken && !live && gameObject.activeInHierarchy)
                {
                    live = true;
                    Messages.Send(this, "OnEnable");
                }
                else if (!value && live)
                {
                    live = false;
                    Messages.Send(this, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs to the first yield even when the object is inactive; Unity refuses to start a
        /// coroutine on an inactive object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            if (EngineHost.Advance(co))
                EngineHost.coroutines.Add(co);
            return co;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position is stored as it is given, so moving a parent does not move its children here,
        /// unlike Unity, where position is world space derived from the hierarchy.
        /// </summary>
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found is null)
                    return null;
            }
            return found;
        }
    }
}
