// A stand-in for the Unity engine, written for this game's scripts: objects, components and their messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object o) => !(o is null || o.destroyed);
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be destroyed in this stub, since the argument is cast to one.
        /// Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.doomed.Add(((GameObject)obj, t));
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>
        /// Likewise, only a GameObject can be copied here, while Unity's Instantiate also accepts a
        /// component and returns its copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = (GameObject)(Object)original;
            var copy = new GameObject(source.name + "(Clone)", source.components.Select(c => c.Copy()).ToArray()) { tag = source.tag };
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            Host.Add(copy);
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool kept;
        internal readonly List<Component> components;
        public Transform transform { get; }

        internal GameObject(string name, Component[] parts)
        {
            this.name = name;
            components = parts.ToList();
            if (!parts.OfType<Transform>().Any())
                components.Insert(0, new Transform());
            components.ForEach(c => c.gameObject = this);
            transform = GetComponent<Transform>();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Host.live.FirstOrDefault(g => g.name == name);
        internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles => localRotation.euler;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, sizeDelta;
    }
}
