// Stand-in for the Unity engine, written from how the scripts in src/ use it. Engine is the stand-in's
// own class for what only a host does: registering scenes, stepping frames and feeding input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const int FramesPerSecond = 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float at)> routines =
            new List<(MonoBehaviour, IEnumerator, int, float)>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        internal static string scene, pending;
        internal static int frame;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static Vector2? click;

        /// <summary>The GUI labels drawn in the last frame.</summary>
        public static readonly List<(Rect rect, string text)> labels = new List<(Rect, string)>();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>A new run: empties the scene, the clock and what PlayerPrefs holds in memory, then builds the scene.</summary>
        public static void Start(string sceneName)
        {
            objects.ToList().ForEach(Remove);
            destroys.Clear();
            routines.Clear();
            touching.Clear();
            labels.Clear();
            ClearInput();
            frame = 0;
            PlayerPrefs.values = null;
            pending = sceneName;
            LoadPending();
        }

        /// <summary>An object outside the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static void KeyDown(KeyCode key) => keys.Add(key);
        public static void Touch(TouchPhase phase) => touches.Add(new Touch { phase = phase });
        public static void Click(float x, float y) => click = new Vector2(x, y);

        /// <summary>The alpha a graphic shows: its color's, times its cross-fade.</summary>
        public static float Alpha(Graphic graphic) => graphic.color.a * graphic.FadedAlpha();

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * FramesPerSecond); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            Physics();
            foreach (var script in Scripts().Where(s => s.started)) Send(script, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.frame == frame || !Due(r.at)) continue;
                routines.Remove(r);
                if (r.owner != null) Resume(r.owner, r.routine);
            }
            labels.Clear();
            foreach (var script in Scripts().Where(s => s.started)) Send(script, "OnGUI");
            foreach (var d in destroys.Where(d => Due(d.at)).ToList())
            {
                destroys.Remove(d);
                Remove(d.obj);
            }
            LoadPending();
            ClearInput();
            frame++;
        }

        /// <summary>Whether a time has come, allowing for the rounding of the summed frame times.</summary>
        static bool Due(float at) => at <= Time.time + 1e-4f;

        internal static IEnumerable<Component> Components() => objects.SelectMany(o => o.components).ToList();

        static List<MonoBehaviour> Scripts() => Components().OfType<MonoBehaviour>().ToList();

        static void ClearInput()
        {
            keys.Clear();
            touches.Clear();
            click = null;
        }

        static void LoadPending()
        {
            if (pending == null) return;
            scene = pending;
            pending = null;
            objects.Where(o => !o.kept).ToList().ForEach(Remove);
            scenes[scene]();
        }

        /// <summary>
        /// Removed objects and components get no OnDestroy or OnDisable message in this stub,
        /// unlike Unity, which sends them.
        /// </summary>
        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>Calls a message by name, private ones included; an exception is logged, as Unity does.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((owner, routine, frame, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
            catch (Exception e) { Debug.LogError(e); }
        }

        /// <summary>
        /// Gravity and motion step once per rendered frame here, before Update, whereas Unity steps
        /// 2D physics on its fixed timestep. Only circle colliders are tested, and touching bodies
        /// are not pushed apart, unlike Unity, which resolves the contact.
        /// </summary>
        static void Physics()
        {
            float dt = Time.deltaTime;
            foreach (var body in Components().OfType<Rigidbody2D>())
            {
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            var colliders = Components().OfType<CircleCollider2D>().ToList();
            foreach (var a in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                foreach (var b in colliders.Where(c => c.gameObject != a.gameObject))
                {
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    float dx = pa.x - pb.x, dy = pa.y - pb.y, reach = a.radius + b.radius;
                    if (dx * dx + dy * dy >= reach * reach || !now.Add((a, b))) continue;
                    now.Add((b, a));
                    if (touching.Contains((a, b))) continue;
                    Collide(a.gameObject, b.gameObject);
                    Collide(b.gameObject, a.gameObject);
                }
            }
            touching = now;
        }

        /// <summary>
        /// The Collision2D passed here carries only the other gameObject, unlike Unity's, which
        /// also gives contacts, the rigidbody and the relative velocity.
        /// </summary>
        static void Collide(GameObject target, GameObject other)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
                Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
    }
}
