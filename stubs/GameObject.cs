// Stand-in of the Unity engine's objects: Object, GameObject, Component, Behaviour, Transform.
// Written for the project's scripts: the scene is a tree of GameObjects held by Engine; Find, SendMessage
// and Instantiate behave as the scripts rely on (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        /// <summary>Clones a GameObject with its children and components into the scene, named "name(Clone)".</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = GameObject.Clone(original as GameObject, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        /// <summary>A new object at the scene's root; typeof(RectTransform) among the types makes it a UI object.</summary>
        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            foreach (Type t in types)
                if (t != typeof(RectTransform)) AddComponent(t);
            Engine.roots.Add(this);
        }

        /// <summary>
        /// In this stub only the flag changes, unlike Unity, which also calls OnEnable or OnDisable
        /// on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// In this stub no Awake or OnEnable runs here, unlike Unity, which calls them at once on
        /// an active object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public void SendMessage(string methodName) => Send(methodName, false, null);
        public void SendMessage(string methodName, object value) => Send(methodName, true, value);

        /// <summary>
        /// Calls the method on every MonoBehaviour of this object, whatever its visibility; a receiver without
        /// parameter ignores the value, an IEnumerator one starts as a coroutine. An inactive object gets nothing.
        /// </summary>
        void Send(string methodName, bool hasValue, object value)
        {
            if (!activeInHierarchy)
                return;
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = Engine.FindMethod(mb.GetType(), methodName, hasValue ? 1 : 0) ?? Engine.FindMethod(mb.GetType(), methodName, 0);
                if (m == null)
                    continue;
                received = true;
                Engine.CallOrStart(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        /// <summary>The first active object of that name, or of that path ("C-1/Carte3DSolrenia").</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Engine.SceneObjects().FirstOrDefault(o => o.activeInHierarchy && EndsWithPath(o, path));
        }

        static bool EndsWithPath(GameObject o, string[] path)
        {
            Transform t = o.transform;
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.gameObject.name != path[i])
                    return false;
            return true;
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var clone = new GameObject(source.name);
            clone.activeSelf = source.activeSelf;
            if (parent != null)
                clone.transform.SetParent(parent);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                clone.AddComponent(c.GetType()).CopyFrom(c);
            for (int i = 0; i < source.transform.childCount; i++)
                Clone(source.transform.GetChild(i).gameObject, clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);

        /// <summary>What Instantiate copies from the original component.</summary>
        internal virtual void CopyFrom(Component source) { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        internal override void CopyFrom(Component source) => enabled = ((Behaviour)source).enabled;
    }

    public class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => _parent;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// In this stub localScale is left as it is, unlike Unity, whose SetParent also adjusts the
        /// local scale so that the world scale stays the same.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (_parent != null) _parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            _parent = newParent;
            if (_parent != null) _parent.children.Add(this); else Engine.roots.Add(gameObject);
            position = p;
            rotation = r;
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, v = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
                localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
            }
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        internal IEnumerable<Transform> Children => children;
    }

    public class RectTransform : Transform { }
}
