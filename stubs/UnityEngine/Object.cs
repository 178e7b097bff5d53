// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour, MonoBehaviour),
// written from what the game's scripts call; not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.m_destroyed;
            bool bIsNull = b is null || b.m_destroyed;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be passed here: a component fails the cast with an
            // InvalidCastException, while Unity clones the component's whole GameObject and
            // returns the copied component.
            return (T)(Object)Engine.Copy((GameObject)(Object)original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Copy((GameObject)(Object)original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Copy((GameObject)(Object)original, parent, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, 0.0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target is Component component ? component.gameObject : (GameObject)target;
            // Marks the root of the hierarchy. Unity applies this only to root objects and warns
            // for a child.
            gameObject.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.s_objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).OfType<T>().ToArray();
        }
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dontDestroyOnLoad;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            m_components.Add(new Transform { m_gameObject = this });
            Engine.s_objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            Engine.AwakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { m_gameObject = this };
            m_components.Add(component);
            Engine.AwakeAll();
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Descendants().Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> Descendants()
        {
            yield return this;
            foreach (Transform child in transform.m_children.ToList())
            {
                foreach (GameObject g in child.gameObject.Descendants())
                {
                    yield return g;
                }
            }
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name only. Unity treats a name containing '/' as a path through
            // the hierarchy.
            return Engine.s_objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.s_objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        internal virtual void OnCopied()
        {
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return m_gameObject.GetComponentInParent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Transform Find(string name)
        {
            // Only direct children are matched by name. Unity also accepts a '/' path reaching
            // deeper descendants.
            return m_children.FirstOrDefault(t => t.name == name);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            m_parent?.m_children.Add(this);
            // Only world position and rotation are kept; localScale is left as it was. Unity's
            // SetParent with worldPositionStays also keeps the world scale.
            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
            }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, localPosition); }
            set { localPosition = m_parent == null ? value : Vector3.Unscale(Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position), m_parent.lossyScale); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            // Sets only a rotation about z from the x and y of value, dropping its z. Unity
            // rotates Vector3.right onto the full 3D vector.
            set { rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { m_owner = this, m_routine = routine, m_startFrame = Time.frameCount };
            if (coroutine.Advance())
            {
                Engine.s_coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.s_invokes.Add(new Engine.Invocation { m_owner = this, m_method = methodName, m_next = Time.time + time, m_rate = repeatRate });
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_sceneName;
        internal float m_readyAt;

        public bool isDone { get; internal set; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal int m_startFrame;
        internal float m_resumeAt;
        internal AsyncOperation m_waitFor;

        internal bool Advance()
        {
            if (!m_routine.MoveNext())
            {
                return false;
            }
            m_waitFor = m_routine.Current as AsyncOperation;
            m_resumeAt = m_routine.Current is WaitForSeconds wait ? Time.time + wait.m_seconds : 0.0f;
            return true;
        }
    }

    public sealed class HideInInspector : System.Attribute
    {
    }
}
