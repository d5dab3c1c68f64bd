// Stand-in for the Unity engine: objects, components and their hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => ((GameObject)original).Clone();
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>
        /// Done at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.toDestroy.Add((GameObject)obj);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Components on objects active in the hierarchy, in the order the objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        /// <summary>
        /// Like Unity's serializer, fills each null public field of a [Serializable] class with a
        /// new instance.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T component = Attach((T)Activator.CreateInstance(typeof(T), true));
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                if (field.GetValue(component) == null && type.IsClass && !type.IsArray && type.Assembly != typeof(object).Assembly
                    && type.IsDefined(typeof(SerializableAttribute), false))
                    field.SetValue(component, Activator.CreateInstance(type));
            }
            Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This object first, then its children depth first, inactive ones included.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(behaviour, methodName, value);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Awakes what has not been awoken yet, once the object is active in the hierarchy.
        /// </summary>
        internal void Wake()
        {
            if (!activeInHierarchy || Engine.cloning)
                return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
            {
                behaviour.awoken = true;
                Engine.Call(behaviour, "Awake");
            }
            foreach (Transform child in transform)
                child.gameObject.Wake();
        }

        internal void DestroyNow()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            foreach (Transform child in transform)
                child.gameObject.DestroyNow();
            transform.SetParent(null);
            Engine.objects.Remove(this);
        }

        /// <summary>
        /// Copies the whole hierarchy: public fields are copied, and references to objects inside
        /// it, alone or in arrays and lists, point at their copies. The copy has no parent.
        /// </summary>
        internal GameObject Clone()
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.cloning = true;
            GameObject copy = CloneTree(copies);
            Engine.cloning = false;
            foreach (var pair in copies.Where(p => p.Key is Component).ToArray())
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
            copy.Wake();
            return copy;
        }

        GameObject CloneTree(Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copies[this] = copy;
            foreach (Component component in components)
                copies[component] = component is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (Transform child in transform)
                child.gameObject.CloneTree(copies).transform.SetParent(copy.transform);
            return copy;
        }

        static object CopyValue(object value, Dictionary<object, object> copies)
        {
            if (value != null && copies.TryGetValue(value, out object copy))
                return copy;
            if (value is Array array)
            {
                Array copiedArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copiedArray.SetValue(CopyValue(array.GetValue(i), copies), i);
                return copiedArray;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copiedList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copiedList.Add(CopyValue(item, copies));
                return copiedList;
            }
            return value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            gameObject.Wake();
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void SetSiblingIndex(int index)
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Clamp(index, 0, parentTransform.children.Count), this);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// A direct child by name, or null.
        /// </summary>
        public Transform FindChild(string childName) => children.Find(c => c.name == childName);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
