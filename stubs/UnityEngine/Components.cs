// A plain stand-in for the Unity engine, not the engine: GUI, sound, animation and physics. The art
// and sound are blank named placeholders; what is drawn and played is recorded for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { public int width, height; }
    public class AudioClip : Object { }
    public class GUISkin : Object { }
    public class GUIStyle { public string name; }
    public class GUIText : Component { public string text; public Vector2 pixelOffset; }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawTexture(Rect r, Texture t) => Engine.drawn.Add($"texture {t?.name} {r}");
        public static void Label(Rect r, string text, GUIStyle style) => Engine.drawn.Add($"label {text} {r}");

        // True in the frame the mouse is released inside the rect (GUI units, top-left origin).
        public static bool Button(Rect r, string text, GUIStyle style)
        {
            Engine.drawn.Add($"button {style?.name} {r}");
            var p = new Vector2((Input.mousePosition.x - matrix.position.x) / matrix.scale.x,
                (Screen.height - Input.mousePosition.y - matrix.position.y) / matrix.scale.y);
            return Input.released && r.Contains(p);
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        /// <summary>
        /// Unity's Camera.main returns only an enabled camera tagged MainCamera, while this stub
        /// checks only that the object is active.
        /// </summary>
        public static Camera main => (Camera)GameObject.scene.Find(g => g.activeSelf && g.tag == "MainCamera")?.GetComponent(typeof(Camera));
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop, mute, isPlaying;
        public void Play() { isPlaying = true; Engine.events.Add("play " + clip?.name); }
        public void Stop() { isPlaying = false; Engine.events.Add("stop " + clip?.name); }
        public void PlayOneShot(AudioClip c) => Engine.events.Add("sound " + c?.name);
    }

    // States move by the controller table that the scene hands in: from (null: any state), to, and a condition.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state = "Idle";
        public float stateTime;
        public List<(string from, string to, Func<Animator, bool> when)> controller = new List<(string, string, Func<Animator, bool>)>();
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = "Base Layer." + state };

        internal void Step()
        {
            stateTime += Time.deltaTime;
            foreach (var (from, to, when) in controller)
                if ((from == null || from == state) && to != state && when(this)) { state = to; stateTime = 0; return; }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        /// <summary>
        /// This matches only the full "Base Layer." name and ignores the layer argument above,
        /// whereas Unity's IsName also accepts the bare state name.
        /// </summary>
        public bool IsName(string n) => n == name;
    }

    // Colliders are axis-aligned boxes.
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual (Vector3 lo, Vector3 hi) Box() => default;

        // Layer 2 (Ignore Raycast) holds the runner.
        internal bool Solid => !isTrigger && gameObject.layer != 2;

        internal bool Overlaps(Collider o)
        {
            var (a, b) = Box();
            var (c, d) = o.Box();
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override (Vector3, Vector3) Box() => (transform.position - size * 0.5f, transform.position + size * 0.5f);
    }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        public Vector3 center, velocity;

        internal override (Vector3, Vector3) Box()
        {
            var half = new Vector3(radius, height / 2, radius);
            return (transform.position + center - half, transform.position + center + half);
        }

        // Moves by the motion, but stops on the top of a box that it comes down on.
        public void Move(Vector3 motion)
        {
            // Sideways and upward motion pass through colliders, and nothing is returned, whereas
            // Unity's controller is blocked in every direction and returns CollisionFlags.
            var p = transform.position + motion;
            float foot = center.y - height / 2, bottom = transform.position.y + foot;
            if (motion.y < 0)
                foreach (var c in Engine.Live<Collider>())
                {
                    var (a, b) = c.Box();
                    if (c.Solid && p.x + radius > a.x && p.x - radius < b.x && p.z + radius > a.z && p.z - radius < b.z && bottom >= b.y - 0.01f && p.y + foot < b.y)
                        p.y = b.y - foot;
                }
            if (Time.deltaTime > 0) velocity = motion * (1 / Time.deltaTime);
            transform.position = p;
        }
    }

    public struct RaycastHit { public float distance; public Transform transform; }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // Straight down, as the project casts: the nearest solid box top under the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            // The direction argument is ignored, so the cast always goes down, and triggers are
            // never hit, whereas Unity casts along the direction and by default hits triggers.
            hit = default;
            foreach (var c in Engine.Live<Collider>())
            {
                var (a, b) = c.Box();
                float d = origin.y - b.y;
                if (c.Solid && origin.x >= a.x && origin.x <= b.x && origin.z >= a.z && origin.z <= b.z && d >= 0 && d <= distance && (hit.transform == null || d < hit.distance))
                    hit = new RaycastHit { distance = d, transform = c.transform };
            }
            return hit.transform != null;
        }
    }
}
