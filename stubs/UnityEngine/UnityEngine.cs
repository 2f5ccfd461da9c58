// Stands in for the Unity engine: only the members that the game's scripts call, plus the host's part
// (Engine: the frame loop, simple box physics, coroutines; Input for the host). It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement {
    static class SceneManager { }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text = "";
    }
}

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    public struct LayerMask {
        public int value;
    }

    public enum KeyCode { LeftArrow, RightArrow }
    public enum RigidbodyConstraints { None, FreezeAll }
    public class HideInInspector : Attribute { }
    public class Collision { }

    public class AudioClip {
        public string name;
    }

    public class WaitForSeconds {
        public readonly float seconds;
        public WaitForSeconds(float seconds){ this.seconds = seconds; }
    }

    public class GameObject {
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string name, tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public GameObject(string name){
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        /// <summary>
        /// Only the flag changes here, unlike Unity, which also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value){ activeSelf = value; }
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new(){
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine){ Engine.Run(routine); }
    }

    public class Transform : Component {
        Vector3 local;
        public Transform parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        /// <summary>
        /// A parent adds only its position here; Unity also applies the parent's rotation and scale
        /// to the local position.
        /// </summary>
        public Vector3 position {
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }
        /// <summary>
        /// Angles are added per component and never wrapped, so a turn of -45 reads back as -45,
        /// whereas Unity's eulerAngles reports 315.
        /// </summary>
        public void Rotate(Vector3 angles){ eulerAngles = eulerAngles + angles; }
    }

    public class Rigidbody : Component {
        public float mass = 1f;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        internal Vector3 force;
        public Quaternion rotation { set => transform.eulerAngles = value.eulerAngles; }
        public void AddForce(Vector3 force){ this.force = this.force + force; }
    }

    public class Collider : Component {
        public bool isTrigger;
    }

    public class AudioSource : Component {
        public AudioClip clip;
        /// <summary>
        /// isPlaying is a plain field that Play sets and nothing clears, unlike Unity, where it is
        /// read-only and turns false when the clip ends.
        /// </summary>
        public bool isPlaying;
        public void Play(){
            isPlaying = true;
            Console.WriteLine("sound: " + clip?.name);
        }
    }

    public static class Physics {
        /// <summary>
        /// Every collider counts as a box of its transform's position and localScale, ignoring
        /// rotation, unlike Unity, which tests the collider's real shape.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, LayerMask layerMask) =>
            Engine.Active<Collider>().Where(c => (layerMask.value & (1 << c.gameObject.layer)) != 0 && Distance(position, c.transform) <= radius).ToArray();

        static float Distance(Vector3 p, Transform box){
            Vector3 c = box.position, s = box.localScale;
            float Out(float a, float b, float size) => Math.Max(Math.Abs(a - b) - size / 2, 0);
            return MathF.Sqrt(MathF.Pow(Out(p.x, c.x, s.x), 2) + MathF.Pow(Out(p.y, c.y, s.y), 2) + MathF.Pow(Out(p.z, c.z, s.z), 2));
        }
    }

    public static class Input {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static void Hold(KeyCode key, bool down){ if (down) held.Add(key); else held.Remove(key); }
        public static void Press(string buttonName){ pressed.Add(buttonName); }
        internal static void Clear(){ held.Clear(); pressed.Clear(); }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public static class Application {
        public static event Action quitting;
        public static void Quit(){ quitting?.Invoke(); }
    }

    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, double until)> waiting = new List<(IEnumerator, double)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double time;

        public static void Clear(){
            objects.Clear();
            waiting.Clear();
            touching.Clear();
            Input.Clear();
            time = 0;
        }

        public static void Frame(float deltaTime){
            Time.deltaTime = deltaTime;
            time += deltaTime;
            var scripts = Active<MonoBehaviour>();
            // Awake waits for the first frame here, while Unity calls it as soon as the component
            // is added to an active object.
            foreach (var s in scripts.Where(s => !s.awoken)){ s.awoken = true; Send(s, "Awake"); }
            foreach (var s in scripts.Where(s => !s.started)){ s.started = true; Send(s, "Start"); }
            Step(deltaTime);
            foreach (var s in scripts) Send(s, "Update");
            foreach (var w in waiting.Where(w => w.until <= time + 1e-4).ToList()){
                waiting.Remove(w);
                Run(w.routine);
            }
            foreach (var s in scripts) Send(s, "LateUpdate");
            Input.pressed.Clear();
        }

        internal static void Run(IEnumerator routine){
            if (routine.MoveNext()) waiting.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Send(MonoBehaviour script, string message, params object[] args){
            if (!script.gameObject.activeSelf) return;
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void SendAll(GameObject target, string message, object arg){
            foreach (var s in target.components.OfType<MonoBehaviour>().ToList()) Send(s, message, arg);
        }

        static bool Near(float a, float b, float sizeA, float sizeB) => Math.Abs(a - b) <= (sizeA + sizeB) / 2 + 0.001f;

        static bool Touch(Transform a, Transform b) =>
            Near(a.position.x, b.position.x, a.localScale.x, b.localScale.x)
            && Near(a.position.y, b.position.y, a.localScale.y, b.localScale.y)
            && Near(a.position.z, b.position.z, a.localScale.z, b.localScale.z);

        static void Step(float dt){
            var colliders = Active<Collider>();
            foreach (var body in Active<Rigidbody>()){
                if (body.constraints == RigidbodyConstraints.FreezeAll){ body.force = default; continue; }
                body.velocity = body.velocity + (new Vector3(0, -9.81f, 0) + body.force * (1 / body.mass)) * dt;
                body.force = default;
                Transform t = body.transform;
                Vector3 old = t.position, next = old + body.velocity * dt;
                float half = t.localScale.y / 2;
                foreach (var c in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject)){
                    Transform ct = c.transform;
                    float top = ct.position.y + ct.localScale.y / 2;
                    if (body.velocity.y < 0 && old.y - half >= top - 0.01f && next.y - half < top
                        && Near(next.x, ct.position.x, t.localScale.x, ct.localScale.x) && Near(next.z, ct.position.z, t.localScale.z, ct.localScale.z)){
                        next.y = top + half;
                        body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                    }
                }
                t.position = next;
            }
            for (int i = 0; i < colliders.Count; i++){
                for (int j = i + 1; j < colliders.Count; j++){
                    Collider a = colliders[i], b = colliders[j];
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if (!a.gameObject.activeSelf || !b.gameObject.activeSelf || !Touch(a.transform, b.transform)){
                        touching.Remove((a, b));
                    }else if (touching.Add((a, b))){
                        bool trigger = a.isTrigger || b.isTrigger;
                        SendAll(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision());
                        SendAll(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision());
                    }
                }
            }
        }
    }
}
