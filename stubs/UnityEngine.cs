// Stand-in for Unity 4's UnityEngine objects and components: only the members that the game's
// scripts, the example and the tests call. Nothing is drawn; Player.cs runs the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // As in Unity, a destroyed object tests false.
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static void DestroyImmediate(Object o)
        {
            o.Destroy();
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? ((Component)o).gameObject;
            g.kept = true;
        }

        internal virtual void Destroy()
        {
            destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Player.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here: unlike Unity, making an object active for the first time
            // does not send Awake to its scripts, and no OnEnable or OnDisable is sent.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            // A script added to an inactive object gets no Awake at all in this stub, whereas
            // Unity sends it once the object first becomes active.
            if (behaviour != null && activeInHierarchy)
            {
                behaviour.Send("Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                T found = c as T;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject o in Player.objects)
            {
                if (o.name == name && o.activeInHierarchy)
                {
                    return o;
                }
            }
            return null;
        }

        /// <summary>
        /// A method that no script has is skipped silently here; Unity's SendMessage, by default,
        /// logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour behaviour = c as MonoBehaviour;
                if (behaviour)
                {
                    behaviour.Send(methodName, value);
                }
            }
        }

        internal override void Destroy()
        {
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Destroy();
            }
            Player.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly List<Routine> routines = new List<Routine>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void StartCoroutine(string methodName)
        {
            Routine routine = new Routine();
            routine.name = methodName;
            routine.body = (IEnumerator)Send(methodName);
            routines.Add(routine);
            Step(routine);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.name == methodName);
        }

        // Calls a script's method by name, private ones included, as the engine does for Start,
        // Update and messages.
        internal object Send(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(this, args);
        }

        internal void RunCoroutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && Time.time >= routine.wakeAt)
                {
                    Step(routine);
                }
            }
        }

        void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.wakeAt = Time.time + (wait == null ? 0 : wait.seconds);
        }

        class Routine
        {
            public string name;
            public IEnumerator body;
            public float wakeAt;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    // Children follow their parent's position; rotation and the parent's scale are not modelled.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform = value;
                // Unlike Unity, the old parent keeps this transform among its children, null
                // throws instead of detaching, and localPosition is kept rather than the world
                // position.
                value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    // An orthographic camera looking along +z: it shows orthographicSize world units above and
    // below its position, and as far sideways as the screen's aspect gives.
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject o in Player.objects)
                {
                    if (o.tag == "MainCamera" && o.activeInHierarchy)
                    {
                        return o.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        float UnitsPerPixel
        {
            get { return 2 * orthographicSize / Screen.height; }
        }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 eye = transform.position;
            Ray ray = new Ray();
            ray.origin = new Vector3(eye.x + (point.x - Screen.width / 2f) * UnitsPerPixel, eye.y + (point.y - Screen.height / 2f) * UnitsPerPixel, eye.z);
            return ray;
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 eye = transform.position;
            return new Vector3(Screen.width / 2f + (world.x - eye.x) / UnitsPerPixel, Screen.height / 2f + (world.y - eye.y) / UnitsPerPixel, world.z - eye.z);
        }
    }

    // Every ray runs along +z from its origin, as the stand-in's cameras look.
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    // A box the size of its object's localScale, centred on its position.
    public class Collider : Component
    {
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (GameObject o in Player.objects)
            {
                Collider box = o.GetComponent<Collider>();
                if (box == null || !o.activeInHierarchy)
                {
                    continue;
                }
                Vector3 centre = o.transform.position;
                Vector3 size = o.transform.localScale;
                float distance = centre.z - ray.origin.z;
                if (Math.Abs(ray.origin.x - centre.x) <= size.x / 2 && Math.Abs(ray.origin.y - centre.y) <= size.y / 2 && distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    // No sound device here: a clip is a blank placeholder and playing it does nothing.
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
