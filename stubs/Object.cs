// Stand-in for the Unity engine's object model: UnityEngine.Object (null when destroyed),
// GameObject, Component and MonoBehaviour, with coroutines and RequireComponent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal virtual bool IsDestroyed
        {
            get { return destroyed; }
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.IsDestroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// This stub gives the bare name, while Unity's ToString adds the type in parentheses, as
        /// in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static Object Instantiate(Object original)
        {
            return Host.Instantiate(original, null, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Instantiate(original, position, rotation);
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Host.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if ((object)go != null)
            {
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        internal bool dontDestroyOnLoad;
        private bool active = true;

        public Transform transform { get; private set; }

        /// <summary>
        /// This stub takes any string as a tag, while Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Host.assetMode;
            transform = (Transform)AddComponentRaw(typeof(Transform));
            Host.Register(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t.parent)
                {
                    if (!t.gameObject.active)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            // Only activation is passed on to the host here, so deactivating just clears the flag
            // and no script is told, while Unity calls OnDisable on the scripts that leave the
            // active hierarchy.
            bool wasActive = activeInHierarchy;
            active = value;
            if (!wasActive && activeInHierarchy)
            {
                Host.Activated(this);
            }
        }

        /// <summary>Used by Instantiate: sets the clone's own flag without running anything.</summary>
        internal void SetActiveRaw(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.requiredType) == null)
                {
                    AddComponent(require.requiredType);
                }
            }
            Component component = AddComponentRaw(type);
            Host.Added(component);
            return component;
        }

        internal Component AddComponentRaw(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        /// <summary>The first active object with the tag, in creation order; null when none.</summary>
        public static GameObject FindWithTag(string tag)
        {
            return Host.FindWithTag(tag);
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public ParticleSystem particleSystem
        {
            get { return GetComponent<ParticleSystem>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool IsDestroyed
        {
            get { return destroyed || gameObject.destroyed; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public Collider collider
        {
            get { return gameObject.collider; }
        }

        public Renderer renderer
        {
            get { return gameObject.renderer; }
        }

        public ParticleSystem particleSystem
        {
            get { return gameObject.particleSystem; }
        }
    }

    /// <summary>Scripts: the host calls Awake, Start, Update, FixedUpdate and OnTriggerEnter by name.</summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutines(this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type requiredType;

        /// <summary>
        /// This stub takes one required type per attribute, while Unity's RequireComponent also has
        /// constructors for two and three types.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }
    }
}
