// Stand-in for the game engine, which cannot run here: its UI widgets, its scene manager, and the
// event-system namespace, with only the members that the game's scripts call. Nothing is drawn:
// a new text or texture prints one line through Engine.Print.

namespace UnityEngine.UI
{
    /// <summary>A new text is printed at the end of the frame, as the player would see it then.</summary>
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
        string shown;

        internal void Show()
        {
            if (shown != text) Engine.Print($"{gameObject.name} text \"{text?.Replace("\n", " / ")}\"");
            shown = text;
        }
    }

    public class RectTransform
    {
        public Vector2 sizeDelta;
    }

    public class RawImage : Component
    {
        Texture image;

        public RectTransform rectTransform { get; } = new RectTransform();

        public Texture texture
        {
            get => image;
            set { if (image != value) Engine.Print($"{gameObject.name} texture {value?.name}"); image = value; }
        }
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Outline : Component
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Nothing of the event system is used; this lets its namespace be named.</summary>
    public class EventSystem { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>A load happens at the end of the frame: the current scene's objects go and the new one is built.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.sceneIndex };
    }
}
