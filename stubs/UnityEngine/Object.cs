// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each game object as a component list whose first entry is its Transform; Instantiate
    /// clones only GameObjects, so any other original fails the cast, while Unity also clones
    /// components.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static Object Instantiate(Object original)
        {
            var source = (GameObject)original;
            return Instantiate(original, source.transform.position, source.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var clone = Copy((GameObject)original, map, "(Clone)");
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            var copies = map.Values.OfType<Component>().ToList();
            foreach (var copy in copies)
            {
                for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var value = field.GetValue(copy);
                        if (value != null && map.TryGetValue(value, out var mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                    }
                }
            }
            copies.ForEach(Player.Awaken);
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map, string suffix)
        {
            var clone = new GameObject(original.name + suffix) { tag = original.tag };
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1))
            {
                // MemberwiseClone copies every field, while Unity copies only serialized ones and
                // leaves the rest at their defaults.
                var copy = (Component)component.MemberwiseClone();
                copy.go = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in original.transform.children)
            {
                var childClone = Copy(child.gameObject, map, "");
                childClone.transform.parent = clone.transform;
                // Cloned children get no localRotation from their originals and start unrotated,
                // unlike Unity.
                childClone.transform.localPosition = child.localPosition;
            }
            return clone;
        }

        public static void Destroy(Object o) => Player.doomed.Add(o);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static Object[] FindObjectsOfType(Type type) => Player.Live().SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, asset;

        /// <summary>
        /// Any string is accepted as a tag, while Unity throws for a tag it does not define.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            Player.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public AudioSource audio => GetComponent<AudioSource>();

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();


        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { go = this };
            components.Add(component);
            Player.Awaken(component);
            return component;
        }

        /// <summary>
        /// A message no behaviour handles is dropped silently, while Unity's default options log an
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Player.Call(behaviour, methodName, value);
            }
        }

        public static GameObject Find(string name) => Player.Live().FirstOrDefault(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Player.Live().Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public Rigidbody2D rigidbody2D => go.rigidbody2D;

        public string tag { get => go.tag; set => go.tag = value; }

        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>
        /// World rotation is just the local one and position adds only parent positions, while
        /// Unity applies each parent's rotation and scale too.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(float x, float y, float z) => position + rotation * new Vector3(x * localScale.x, y * localScale.y, z * localScale.z);

        public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
    }
}
