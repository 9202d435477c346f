// Stand-in for the game engine, which cannot run here: the part that a host program drives. It
// holds the build list and the current scene's objects, and runs one frame a call: Start, Update,
// coroutines, falling bodies and trigger messages, delayed destroys, the texts shown, then a
// pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float wake;
        }

        /// <summary>Where the screen lines go; one line for each change a player would see or hear.</summary>
        public static Action<string> Print = Console.WriteLine;

        /// <summary>Set once the application quits.</summary>
        public static bool Quit { get; internal set; }

        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int sceneIndex = -1, pendingScene = -1, frame;
        internal static float time;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The current scene's objects.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Starts the engine afresh with this build list; the first frame loads scene 0.</summary>
        public static void Boot(params (string name, Action build)[] buildList)
        {
            scenes.Clear();
            scenes.AddRange(buildList);
            Unload();
            sceneIndex = -1;
            pendingScene = 0;
            time = 0;
            Quit = false;
            Input.keysHeld.Clear();
            Input.axes.Clear();
            Time.timeScale = 1;
            Screen.SetResolution(1920, 1080, false);
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;

            List<MonoBehaviour> behaviours = Live<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours)
                if (b.isActiveAndEnabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            foreach (MonoBehaviour b in behaviours)
                if (b.isActiveAndEnabled && b.started)
                    Send(b, "Update", null);

            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.destroyed || (c.frame < frame && c.wake <= time && !Step(c)))
                    coroutines.Remove(c);

            foreach (Rigidbody body in Live<Rigidbody>().ToList())
                body.Fall(Time.deltaTime);
            Collider[] boxes = Live<Collider>().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Trigger("OnTriggerEnter", a, b);
                    Trigger("OnTriggerStay", a, b);
                }
            touching = now;

            foreach (var d in destroys.ToList())
                if (d.at <= time)
                {
                    destroys.Remove(d);
                    Kill(d.obj);
                }

            foreach (UI.Text t in Live<UI.Text>()) t.Show();
            Input.keysDown.Clear();
            Input.buttonsDown.Clear();
            Input.mouseDown = false;

            if (pendingScene < 0) return;
            Unload();
            sceneIndex = pendingScene;
            pendingScene = -1;
            Print("scene " + scenes[sceneIndex].name + " loaded");
            scenes[sceneIndex].build();
        }

        static void Unload()
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            touching.Clear();
        }

        /// <summary>Components of type T on the current scene's active objects.</summary>
        internal static IEnumerable<T> Live<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        static void Trigger(string message, Collider a, Collider b)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, a);
        }

        /// <summary>Calls the behaviour's method of that name, private or not, with the argument if it takes one.</summary>
        static object Send(MonoBehaviour b, string message, object arg)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // Like the engine, a script's exception is logged and the frame goes on.
                Print($"exception in {b.GetType().Name}.{message}: {e.InnerException.Message}");
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, string methodName)
        {
            var c = new Coroutine { owner = owner, steps = (IEnumerator)Send(owner, methodName, null) };
            if (c.steps != null && Step(c)) coroutines.Add(c);
        }

        /// <summary>Runs a coroutine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.</summary>
        static bool Step(Coroutine c)
        {
            if (!c.steps.MoveNext()) return false;
            c.frame = frame;
            c.wake = c.steps.Current is WaitForSeconds w ? time + w.seconds : time;
            return true;
        }

        internal static void DestroyLater(Object obj, float t) => destroys.Add((obj, time + t));

        internal static void Kill(Object obj)
        {
            if (obj == null) return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var o = (GameObject)obj;
            objects.Remove(o);
            Print(o.name + " destroyed");
            foreach (GameObject child in objects.Where(x => x.transform.parent == o.transform).ToList()) Kill(child);
        }
    }
}
