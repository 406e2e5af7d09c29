// Stand-in for the Unity engine: the objects and components that the game's scripts use, written
// from those scripts. Engine.cs plays the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>Clones the object, its components and children into the scene; each clone wakes.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Copy clones each component with MemberwiseClone, so the clone's reference fields
            // still point where the original's did, even at objects in the original's own tree;
            // Unity instead points such references at the matching parts of the clone.
            GameObject clone = Copy(original, null, position - original.transform.position);
            clone.name = original.name + "(Clone)";
            clone.transform.rotation = rotation;
            foreach (GameObject o in clone.Tree()) o.Message("Awake");
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Vector3 offset)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = original.transform.position + offset;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.parent = parent;
            foreach (Component c in original.components.Skip(1))
            {
                var copied = (Component)c.MemberwiseClone();
                copied.gameObject = copy;
                copy.components.Add(copied);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform, offset);
            return copy;
        }

        /// <summary>Removes the object and its children at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>A new object joins the loaded scene.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (Engine.objects.Contains(this)) Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

        internal void Message(string method, params object[] args)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Call(behaviour, method, args);
        }

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Children keep their own world position here: moving or turning a parent leaves them in
        /// place, unlike Unity, where they follow it.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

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

        /// <summary>Finds a direct child by name.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        /// <summary>Moves in the object's own space.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);

        /// <summary>Runs the routine up to its first yield; the frames resume it.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Camera : Component
    {
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Orthographic, size 5, on an 800x600 screen: 60 pixels a unit around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - 400) / 60, p.y + (position.y - 300) / 60, p.z + position.z);
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box at the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        /// <summary>The other object.</summary>
        public GameObject gameObject { get; internal set; }
    }
}
