// Stand-in for Unity: the object model (objects, components, transforms) over the host's scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// A copy of the object and its components at that place; it wakes on the next frame.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only the components are copied, not child objects; Unity's Instantiate clones the
            // whole hierarchy and runs Awake straight away.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var component in original.components.Skip(1))
            {
                component.CopyTo(copy);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Removed from the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a listed GameObject leaves the scene, and its children stay; Unity also
            // destroys the children and can remove a single component.
            Host.destroyed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<T>()
                .FirstOrDefault(found => !(found is Behaviour behaviour) || behaviour.enabled);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            // The children's scripts keep running here; in Unity an inactive parent makes its
            // children inactive too.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next frame here; Unity runs it during AddComponent on an active
            // object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // This object's components, then every descendant's.
        public T[] GetComponentsInChildren<T>()
        {
            // Inactive descendants are included, unlike Unity's default, which skips them.
            return gameObject.components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
        }

        internal void CopyTo(GameObject target)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            copy.awoken = copy.started = false;
            target.components.Add(copy);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Calls the method by name after the given seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Host.Schedule(this, () => Host.Send(this, methodName), time, false);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(this, routine);
        }

        public void StopAllCoroutines()
        {
            Host.timers.RemoveAll(timer => timer.owner == this && timer.routine);
        }
    }

    /// <summary>
    /// Position without rotation or scale: a child keeps its offset from its parent.
    /// </summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }
    }
}
