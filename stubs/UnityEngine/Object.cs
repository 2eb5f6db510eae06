// Stand-in for the Unity engine: the object tree (Object, GameObject, Component, Transform).
// Plain C#, no rendering and no physics; only what the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            if (!x || !y)
            {
                return !x && !y;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the bare name, whereas Unity's Object.ToString adds the type in parentheses.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Clones the whole object of a component or GameObject, with its children and components;
        /// fields that point inside the cloned tree point at the clones. The clone has no parent.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            // Clones keep the source's names, while Unity's Instantiate appends "(Clone)" to the
            // name of the new root.
            GameObject clone = source.CloneTree(map);
            foreach (Object copy in map.Values)
            {
                for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object target = f.GetValue(copy) as Object;
                        if ((object)target != null && map.ContainsKey(target))
                        {
                            f.SetValue(copy, map[target]);
                        }
                    }
                }
            }
            GameObject.roots.Add(clone);
            // Only OnEnable is sent, and only to the active part of the clone; Unity also runs
            // Awake on the new behaviours.
            clone.SendToTree("OnEnable");
            return map[original];
        }

        /// <summary>
        /// Takes a GameObject and its tree out of the scene; references to them then test false.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is accepted here, so a component fails this cast. Removal is
            // immediate and sends no OnDisable or OnDestroy, while Unity's Destroy takes any
            // Object and acts at the end of the frame.
            GameObject go = (GameObject)obj;
            go.transform.SetParent(null);
            GameObject.roots.Remove(go);
            go.MarkDestroyed();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> roots = new List<GameObject>();

        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>
        /// A RectTransform among the components takes the place of the Transform, as in Unity.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform))
                {
                    AddComponent(t);
                }
            }
            roots.Add(this);
        }

        private GameObject()
        {
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating runs OnEnable of the behaviours that become active.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Deactivating sends nothing here, while Unity calls OnDisable on the behaviours that
            // stop being active.
            active = value;
            if (!was && activeInHierarchy)
            {
                SendToTree("OnEnable");
            }
        }

        /// <summary>
        /// No Awake or OnEnable runs for the new component, unlike Unity's AddComponent on an
        /// active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>
        /// This object first, then its active children depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Tree(true))
            {
                found.AddRange(go.GetComponents<T>());
            }
            return found.ToArray();
        }

        /// <summary>
        /// Compares plain names only, while Unity's GameObject.Find also takes a slash-separated
        /// path.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject go in root.Tree(true))
                {
                    if (go.name == name)
                    {
                        return go;
                    }
                }
            }
            return null;
        }

        internal List<GameObject> Tree(bool activeOnly)
        {
            List<GameObject> list = new List<GameObject>();
            if (!activeOnly || activeInHierarchy)
            {
                list.Add(this);
                foreach (Transform child in transform.children)
                {
                    list.AddRange(child.gameObject.Tree(activeOnly));
                }
            }
            return list;
        }

        /// <summary>
        /// Calls a message by name on every enabled behaviour of the active tree below this object.
        /// </summary>
        internal void SendToTree(string message)
        {
            foreach (GameObject go in Tree(true))
            {
                foreach (Behaviour b in go.GetComponents<Behaviour>())
                {
                    if (b.enabled)
                    {
                        b.Call(message, null);
                    }
                }
            }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject { name = name, tag = tag, active = active };
            map[this] = copy;
            foreach (Component c in components)
            {
                Component cc = c.CloneFor(copy);
                map[c] = cc;
                copy.components.Add(cc);
            }
            copy.transform = (Transform)map[transform];
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CloneTree(map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public Collider2D collider2D
        {
            get { return GetComponent<Collider2D>(); }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        /// <summary>
        /// Calls the named method on every behaviour of this object, as the engine delivers its
        /// messages (the host uses it for the physics events).
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no behaviour handles is dropped silently, while Unity by default logs
            // an error when no receiver is found.
            foreach (Behaviour b in GetComponents<Behaviour>())
            {
                b.Call(methodName, value);
            }
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        internal void Call(string message, object value)
        {
            MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// Adds the parents' positions only and ignores rotation and scale, which Unity's world
        /// position includes.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : Add(parentTransform.position, localPosition, 1f); }
            set { localPosition = parentTransform == null ? value : Add(value, parentTransform.position, -1f); }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                GameObject.roots.Remove(gameObject);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else if (!gameObject.destroyed)
            {
                GameObject.roots.Add(gameObject);
            }
            position = world;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Finds a direct child by name, active or not.
        /// </summary>
        public Transform FindChild(string name)
        {
            return children.Find(c => c.gameObject.name == name);
        }

        internal override Component CloneFor(GameObject owner)
        {
            Transform t = (Transform)base.CloneFor(owner);
            t.parentTransform = null;
            t.children = new List<Transform>();
            return t;
        }

        private static Vector3 Add(Vector3 a, Vector3 b, float sign)
        {
            return new Vector3(a.x + sign * b.x, a.y + sign * b.y, a.z + sign * b.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
