// Stand-in for the game engine, which cannot run here: input, time, screen and application, and
// placeholder art, lights, sounds and animations. Nothing is drawn or heard: each change that a
// player would see or hear prints one line through Engine.Print.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape, LeftShift, Q, E }

    /// <summary>State that the host sets before a frame; what is pressed this frame is cleared after it.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool mouseDown;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(KeyCode key) => keysDown.Contains(key) || keysHeld.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public static class Time
    {
        static float scale = 1;

        /// <summary>A frame is 1/60 s, times the time scale.</summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale
        {
            get => scale;
            set { if (scale != value) Engine.Print("time scale " + value); scale = value; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random
    {
        internal static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        static bool full;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width == Screen.width && height == Screen.height && fullscreen == full) return;
            Screen.width = width;
            Screen.height = height;
            full = fullscreen;
            Engine.Print($"screen {width} x {height} {(fullscreen ? "fullscreen" : "windowed")}");
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Quit = true;
            Engine.Print("quit");
        }

        public static void OpenURL(string url) => Engine.Print("open " + url);
    }

    public static class RenderSettings
    {
        static Color ambient;

        public static Color ambientLight
        {
            get => ambient;
            set { if (!ambient.Equals(value)) Engine.Print("ambient light " + value); ambient = value; }
        }
    }

    /// <summary>Placeholder art: it holds a name and nothing else.</summary>
    public class Texture : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material
    {
        public Shader shader;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Light : Behaviour
    {
        float value = 1;

        public float intensity
        {
            get => value;
            set { if (this.value != value) Engine.Print($"{gameObject.name} light intensity {value}"); this.value = value; }
        }

        internal override void Switched() => Engine.Print(gameObject.name + " light " + (enabled ? "on" : "off"));
    }

    /// <summary>Makes no sound; plays for a placeholder clip length of one second. A sound that starts is printed, not a restart.</summary>
    public class AudioSource : Behaviour
    {
        float end = -1;

        public bool isPlaying => Engine.time < end;

        public void Play()
        {
            if (!isPlaying) Engine.Print(gameObject.name + " sound played");
            end = Engine.time + 1;
        }
    }

    /// <summary>A state's placeholder clip lasts two seconds of scaled time.</summary>
    public class Animator : Behaviour
    {
        string state;
        float start;

        public void Play(string stateName)
        {
            state = stateName;
            start = Engine.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = state, normalizedTime = (Engine.time - start) / 2 };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) => name == state;
    }
}
