// Stand-in for the Unity engine (UnityEngine.dll): scene objects, components and the frame loop,
// with only the members that src/, the example and the tests call. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        // Copies the whole tree; a copied component's fields that point into the original tree point into the copy.
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(original, null, copies);
            foreach (var component in copies.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component) as Object;
                        if (value != null && copies.ContainsKey(value))
                        {
                            field.SetValue(component, copies[value]);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.components = new List<Component>();
            copies[original] = copy;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            copy.transform.children = new List<Transform>();
            copy.transform.SetParent(parent, false);
            GameObject.all.Add(copy);
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        // Takes effect at the end of the frame, on the object and all below it.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued here. A component passed in is cast to null and skipped,
            // so it stays, unlike Unity, which removes it.
            Engine.destroying.Add(obj as GameObject);
        }

        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
            all.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is called here, unlike Unity, which calls them when the
            // object's active state changes.
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// No Awake is called here or anywhere in this stub, unlike Unity, which calls it when a
        /// component is added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Active objects only.
        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invocations.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invocations.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        internal void Call(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // Turns about z only.
        public Quaternion rotation;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, false); }
        }

        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept as it is, unlike Unity, whose
        /// parent setter and SetParent with true keep the world position.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        private Vector3 lossyScale
        {
            get { return parent == null ? localScale : Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            // Parents' rotation is left out here, unlike Unity, which turns the local offset by
            // it.
            get { return parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition); }
        }

        // Moves in world units along the object's rotation.
        public void Translate(Vector3 translation)
        {
            var move = rotation * translation;
            var scale = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
            localPosition = localPosition + new Vector3(move.x / scale.x, move.y / scale.y, move.z / scale.z);
        }

        static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            // Here it is just localPosition's x and y, whatever the anchors, unlike Unity, which
            // measures it from the anchors.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Camera : Behaviour
    {
        // The first active camera.
        public static Camera main
        {
            // Any camera counts here, unlike Unity, which takes the first enabled camera tagged
            // MainCamera.
            get { return FindObjectsOfType<Camera>().FirstOrDefault(); }
        }
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which sets the trigger parameter on the animator.
        /// </summary>
        public void SetTrigger(string name)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    // Prints what it would play.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("music: " + clip.name + " from " + time + " s");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("music: stopped");
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("sound: " + clip.name);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    // Not Unity's: the host hands it scene 0's builder and runs the frames.
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        internal static List<Invocation> invocations = new List<Invocation>();
        internal static List<GameObject> destroying = new List<GameObject>();
        internal static bool loading;
        private static Action scene0;

        public static void Load(Action buildScene0)
        {
            scene0 = buildScene0;
            loading = true;
        }

        public static void Frame(float deltaTime)
        {
            if (loading)
            {
                loading = false;
                GameObject.all.ToList().ForEach(Remove);
                invocations.Clear();
                scene0();
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // What a Start makes is started in the same frame.
            List<MonoBehaviour> behaviours;
            while ((behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && !b.started).ToList()).Count > 0)
            {
                foreach (var behaviour in behaviours)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
            {
                behaviour.Call("Update");
            }
            foreach (var invocation in invocations.Where(i => i.due <= Time.time).ToList())
            {
                invocations.Remove(invocation);
                if (invocation.target)
                {
                    invocation.target.Call(invocation.method);
                    if (invocation.repeat > 0)
                    {
                        invocation.due += invocation.repeat;
                        invocations.Add(invocation);
                    }
                }
            }
            foreach (var obj in destroying.Where(o => o))
            {
                Remove(obj);
                obj.transform.SetParent(null, false);
            }
            destroying.Clear();
        }

        static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            GameObject.all.Remove(obj);
            obj.transform.children.ForEach(c => Remove(c.gameObject));
        }
    }
}
