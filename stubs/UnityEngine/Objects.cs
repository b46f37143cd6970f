// A plain stand-in for the Unity engine, not the engine: objects, components and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.Dead;

        // Copies a prefab's components (not its children) into the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var prefab = (GameObject)original;
            var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag, layer = prefab.layer };
            foreach (var c in prefab.components.Where(c => c is not Transform))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            // The rotation argument is ignored here and the copy keeps its default yaw, unlike
            // Unity, which applies the given rotation.
            copy.transform.position = position;
            return copy;
        }

        public static void Destroy(Object o) => Engine.doomed.Add(o);

        public static void DestroyImmediate(Object o)
        {
            // Given a component, this stub destroys its whole game object, unlike Unity, which
            // removes only that component.
            var g = o as GameObject ?? ((Component)o).gameObject;
            g.destroyed = true;
            GameObject.scene.Remove(g);
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> scene = new List<GameObject>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            scene.Add(this);
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (var t in types) AddComponent(t);
        }

        public Component AddComponent(Type t)
        {
            Component c;
            Engine.constructing = typeof(MonoBehaviour).IsAssignableFrom(t);
            try { c = (Component)Activator.CreateInstance(t); } finally { Engine.constructing = false; }
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type t) => components.Find(t.IsInstanceOfType);
        public Component GetComponent(string t) => components.Find(c => c.GetType().Name == t);
        public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));
        public void SetActive(bool on) => activeSelf = on;
        public static GameObject Find(string name) => scene.Find(g => g.activeSelf && g.name == name);

        // Calls the method of that name on every behaviour, with the value when it takes one; one that
        // returns IEnumerator runs as a coroutine.
        public void SendMessage(string method, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Dead => gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public Component GetComponent(string t) => gameObject.GetComponent(t);
    }

    // Rotation is kept as yaw alone (eulerAngles.y); a child moves with its parent.
    public class Transform : Component
    {
        Vector3 pos;
        Transform par;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => pos;
            set { var d = value - pos; pos = value; foreach (var c in children) c.position += d; }
        }

        public Transform parent
        {
            get => par;
            set { par?.children.Remove(this); par = value; value?.children.Add(this); }
        }

        public Vector3 forward => TransformDirection(new Vector3(0, 0, 1));

        public Vector3 TransformDirection(Vector3 v) => Yaw(v, eulerAngles.y);

        // About the up axis, as the project turns things.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            position = point + Yaw(pos - point, angle);
            eulerAngles.y += angle;
        }

        static Vector3 Yaw(Vector3 v, float degrees)
        {
            float s = Mathf.Sin(degrees * Mathf.Deg2Rad), c = Mathf.Cos(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool started;

        public bool enabled
        {
            get => on;
            // Only turning off is reported; turning on calls nothing in this stub, unlike Unity,
            // which calls OnEnable.
            set { if (on && !value && this is MonoBehaviour m) Engine.Call(m, "OnDisable"); on = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time) =>
            Engine.timers.Add(new Engine.Timer { owner = this, due = Time.time + time, method = method });

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Timer { owner = this, routine = routine });
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
