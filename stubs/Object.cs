// Stand-in for Unity: Object, GameObject, Component and Transform as the game's scripts use them.
// Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Unity's null rule: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            // Position only: this stub ignores the rotation argument, which Unity applies.
            copy.transform.position = position;
            copy.Refresh();
            return (T)map[original];
        }

        // Copies what Unity serializes: public and [SerializeField] fields, and the stand-in's own
        // state. References into the copied hierarchy point at their copies.
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField)) || type.Assembly == typeof(Object).Assembly;
                    if (serialized && !field.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        field.SetValue(to, Map(field.GetValue(from), map));
                    }
                }
            }
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) result.SetValue(Map(array.GetValue(i), map), i);
                return result;
            }
            return value;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // Only GameObjects here: a component throws InvalidCastException, whereas Unity
            // removes just that component.
            World.destroys.Add((World.now + t, (GameObject)obj));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // This stub keeps the root of a child object. Unity keeps only root objects and warns
            // otherwise.
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return World.objects.Where(go => go.live).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, live, prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            World.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool CompareTag(string other) { return tag == other; }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component
        {
            // No Awake or OnEnable runs here, unlike Unity, which runs them at once on an active
            // object.
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= World.Send(behaviour, methodName, value);
            }
            if (!received) Debug.LogError($"SendMessage {methodName} has no receiver on {name}");
        }

        // Finds an object of the running scene, active or not, by name or by a path from its root.
        public static GameObject Find(string name)
        {
            // Unity's GameObject.Find returns only active objects; this stub also finds inactive
            // ones.
            string[] parts = name.Split('/');
            foreach (GameObject go in World.objects.Where(o => parts.Length == 1 || o.transform.parent == null))
            {
                Transform found = go.transform;
                for (int i = 1; i < parts.Length && found != null; i++)
                {
                    found = found.children.FirstOrDefault(c => c.name == parts[i]);
                }
                if (go.name == parts[0] && found != null) return found.gameObject;
            }
            return null;
        }

        // Sends Awake, OnEnable and OnDisable where activity has changed, children included.
        internal void Refresh()
        {
            if (World.loading > 0 || destroyed || prefab) return;
            bool now = activeInHierarchy;
            if (now != live)
            {
                live = now;
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                {
                    if (now && !behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        World.Send(behaviour, "Awake");
                    }
                    if (!now) World.routines.ForEach(r => r.stopped |= r.owner == behaviour);
                    World.Send(behaviour, now ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Refresh();
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.position = transform.position;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform) child.gameObject.Copy(copy.transform, map);
            return copy;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            activeSelf = false;
            Refresh();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            transform.SetParent(null);
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            World.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public bool CompareTag(string other) { return gameObject.CompareTag(other); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        // Called each frame on the components of active objects, for the stand-in's own work.
        internal virtual void Tick() { }
    }

    public class Transform : Component, IEnumerable
    {
        private Vector3 worldPosition;
        public Vector3 localEulerAngles;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Transform root { get { return parent == null ? this : parent.root; } }

        // Children move with their parent.
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position += delta;
            }
        }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: changing it sends no OnEnable or OnDisable, as Unity's
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // This stub calls no Awake or OnEnable, unlike Unity.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
