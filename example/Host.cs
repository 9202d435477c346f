// The host program: it does the game engine's part for the game's scripts. It registers the build
// list, builds each scene from plain objects as a scene file would, and plays them from typed
// input, one command a line (README.md lists them). The engine stand-in in stubs/ prints what a
// player would see or hear.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        // Reads until the input ends (ReadLine gives null) or a script quits the application, one
        // command a line.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>Registers the build list, loads scene 0 and runs its first frame.</summary>
    public static void Start()
    {
        Engine.Boot(("Menu", Menu), ("ProvingGround", Level), ("ChapterHouse", Home));
        // Boot only marks scene 0 as pending, so the first of these two frames runs on an empty
        // scene and builds the menu at its end, and the second runs the new scene's Start and
        // Update methods.
        Frames(2);
    }

    /// <summary>Carries out one command of the player's input.</summary>
    public static void Run(string line)
    {
        // Repeated spaces give no empty words, and a blank line does nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                // A missing or unparsable argument throws, and the catch below reports it instead
                // of ending the program.
                case "frames": Frames(int.Parse(w[1])); break;
                // The engine clears keysDown, buttonsDown and mouseDown at the end of each frame,
                // so key, button and click each press for exactly the one frame they run.
                case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); Frames(1); break;
                // Held keys and axis values stay until changed and run no frame, so they take
                // effect on the next frame that a later command runs; Boot clears both.
                case "hold": Input.keysHeld.Add(Enum.Parse<KeyCode>(w[1])); break;
                case "release": Input.keysHeld.Remove(Enum.Parse<KeyCode>(w[1])); break;
                case "button": Input.buttonsDown.Add(w[1]); Frames(1); break;
                case "axis": Input.axes[w[1]] = float.Parse(w[2]); break;
                case "click":
                    Input.mouseDown = true;
                    Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                    Frames(1);
                    break;
                // The words after the target are joined with single spaces as the argument, so
                // "call T.M a  b" passes "a b".
                case "call": Call(w[1], string.Join(" ", w.Skip(2))); Frames(1); break;
                case "slide": Find(w[1]).GetComponent<Slider>().value = float.Parse(w[2]); Frames(1); break;
                case "show":
                    GameObject o = Find(w[1]);
                    // Find also sees inactive objects, so the line says whether this one is
                    // active.
                    Engine.Print($"{o.name} {(o.activeInHierarchy ? "active" : "inactive")} tag {o.tag} position {o.transform.position} rotation {o.transform.rotation.eulerAngles}");
                    break;
                default: Engine.Print("unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // Invoke in Call wraps an exception thrown by the called method, so the inner
            // exception's message is shown when there is one.
            Engine.Print($"cannot do \"{line}\": {(e.InnerException ?? e).Message}");
        }
    }

    static void Frames(int n)
    {
        // Stops early once a script has quit the application.
        for (int i = 0; i < n && !Engine.Quit; i++)
            Engine.Frame();
    }

    /// <summary>
    /// The first object with that name in the scene's object list wins; a missing name throws, and
    /// Run reports it.
    /// </summary>
    static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    /// <summary>What a UI control does: calls public method M of the scene's T component.</summary>
    static void Call(string target, string arg)
    {
        // The target is "Type.Method"; without a dot, tm[1] throws. The component is the first one
        // with that type name on any object, inactive ones included.
        string[] tm = target.Split('.');
        Component c = Engine.Objects.Select(o => o.GetComponent(tm[0])).FirstOrDefault(x => x != null)
            ?? throw new ArgumentException("no component " + tm[0]);
        // GetMethod by name alone sees only public methods, and throws when the name is
        // overloaded.
        MethodInfo m = c.GetType().GetMethod(tm[1]) ?? throw new ArgumentException("no method " + target);
        // Only the first parameter's type decides how the argument is read: int, bool, an object
        // found by name, or else the text as it is; a method without parameters gets no argument
        // and the text is ignored.
        Type p = m.GetParameters().Select(x => x.ParameterType).FirstOrDefault();
        object value = p == null ? null : p == typeof(int) ? int.Parse(arg) : p == typeof(bool) ? bool.Parse(arg)
            : p == typeof(GameObject) ? Find(arg) : (object)arg;
        m.Invoke(c, p == null ? null : new[] { value });
    }

    static GameObject Place(GameObject o, float x, float y, float z, GameObject parent = null)
    {
        // The parent is set before the local position, so x, y and z count from the parent: the
        // door at (0.5, 1, 0) under the hinge at (-0.5, 0, -3) ends up at (0, 1, -3) in the world.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static GameObject Box(GameObject o, float x, float y, float z, bool trigger = false)
    {
        // The box's centre stays at zero, so it is centred on the object; the engine sends trigger
        // messages only for an overlapping pair in which at least one box is a trigger.
        Collider box = o.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return o;
    }

    /// <summary>Gives each unset GameObject or component field a new object named after the field.</summary>
    static void Fill(MonoBehaviour script)
    {
        // GetFields returns public fields only, and only those still null are filled, so fields a
        // scene assigns before Fill keep their values; fields of other types stay as they are.
        // Each new object joins the current scene.
        foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
            if (f.FieldType == typeof(GameObject))
                f.SetValue(script, new GameObject(f.Name));
            else if (f.FieldType.IsSubclassOf(typeof(Component)))
                f.SetValue(script, new GameObject(f.Name).AddComponent(f.FieldType));
    }

    /// <summary>The title, and the intro cutscene that its new game plays, in a corridor behind a door.</summary>
    static void Menu()
    {
        // The MainCamera tag and an enabled Camera are what Camera.main looks for; turning 90
        // degrees about y points the camera from x = -6 along +x.
        GameObject camera = Place(new GameObject("sceneCamera") { tag = "MainCamera" }, -6, 1.5f, 0);
        camera.transform.localRotation = Quaternion.Euler(0, 90, 0);
        camera.AddComponent<Camera>();
        menuScript title = new GameObject("title").AddComponent<menuScript>();
        HomeScript intro = new GameObject("intro").AddComponent<HomeScript>();
        title.sceneCamera = camera;
        title.homescript = intro;
        // sceneCamera and homescript are assigned first so that Fill keeps them.
        Fill(title);
        // brightnessSet exists only once Fill has created it, so this must follow Fill.
        title.brightnessSet.value = 100;

        intro.OpCheck = title;
        intro.mainCamera = camera.GetComponent<Camera>();
        // z = -4 - 3i places the three corridor pieces at -4, -7 and -10.
        for (int i = 0; i < 3; i++)
            Place(new GameObject("corridor" + i) { tag = "Ignore" }, 15.64f, 22, -4 - 3 * i)
                .AddComponent<Renderer>().material.color = new Color(0.4f, 0.3f, 0.2f, 1);
        GameObject hinge = Place(new GameObject("doorHinge"), -0.5f, 0, -3);
        intro.door = Box(Place(new GameObject("door") { tag = "Door" }, 0.5f, 1, 0, hinge), 1, 2, 0.2f, true);
        // The bottle hangs at (0, 4, -3), right above the door leaf; if its gravity is turned on,
        // it falls into the door's trigger box (x -0.5 to 0.5, y 0 to 2, z -3.1 to -2.9), so the
        // CollisionManager on the bottle gets trigger messages with the door.
        GameObject bottle = Box(Place(new GameObject("bottle"), 0, 4, -3), 0.2f, 0.4f, 0.2f);
        intro.bottle = bottle.AddComponent<Rigidbody>();
        intro.bottle.useGravity = false;
        CollisionManager bump = bottle.AddComponent<CollisionManager>();
        bump.doorNorm = intro.door;
        bump.homeScript = intro;
        Fill(intro);
    }

    /// <summary>The home, with the shop on the laptop, and the door to the level.</summary>
    static void Home()
    {
        Place(new GameObject("camera") { tag = "MainCamera" }, 0, 1.5f, 0).AddComponent<Camera>();
        Fill(new GameObject("home").AddComponent<HomeInteraction>());
        string[] tags = { "Door", "Laptop", "Phone", "Sink" };
        for (int i = 0; i < tags.Length; i++)
            Box(Place(new GameObject(tags[i].ToLower()) { tag = tags[i] }, 2 * i - 2, 1.5f, 4), 1, 1, 0.2f);
    }

    /// <summary>The level: a walk along z from the start to the exit, with an enemy beside the way.</summary>
    static void Level()
    {
        // The player's box is a trigger, so it gets trigger messages with the non-trigger boxes
        // along the way; being kinematic, its Rigidbody never falls.
        GameObject player = Box(Place(new GameObject("player") { tag = "Player" }, 0, 1, 0), 1, 2, 1, true);
        player.AddComponent<Rigidbody>().isKinematic = true;
        ThirdPersonController tpc = player.AddComponent<ThirdPersonController>();
        PlayerScript script = player.AddComponent<PlayerScript>();
        script.player = player;
        script.tpcMain = tpc;
        script.cam = Place(new GameObject("introCamera"), 0, 3, -5).AddComponent<Camera>();
        script.cam.gameObject.AddComponent<Animator>();
        script.cam2 = Place(new GameObject("camera2"), 0, 3, -4).AddComponent<Camera>();
        // Since enabled starts true, switching this camera off prints a camera-off line.
        script.cam2.enabled = false;

        script.Canvas = new GameObject("Canvas");
        GameUI ui = script.Canvas.AddComponent<GameUI>();
        ui.TPC = tpc;
        ui.bigScore = new GameObject("bigScore");
        ui.bigScore.AddComponent<RawImage>();
        ui.objText = new GameObject("objText").AddComponent<Text>();
        ui.objText.gameObject.AddComponent<Outline>();
        ui.bigScoreImage = new Texture { name = "bigScoreImage" };
        ui.noScoreImage = new Texture { name = "noScoreImage" };
        Fill(ui);
        // brightness, like brightnessSet in Menu, is only created by Fill, so its value is set
        // after it.
        ui.brightness.value = 100;

        // Along z: wallets at 4 and 7, objective at 10, the double door at 14, light switch at 18,
        // crate at 21, junk at 23, door at 26, exit at 40.
        Box(Place(new GameObject("wallet") { tag = "Wallet" }, 0, 1, 4), 0.5f, 0.5f, 0.5f).AddComponent<Renderer>();
        Box(Place(new GameObject("bigWallet") { tag = "Wallet2" }, 0, 1, 7), 0.5f, 0.5f, 0.5f).AddComponent<Renderer>();
        Box(Place(new GameObject("objective") { tag = "Objective" }, 0, 1, 10), 1, 2, 1)
            .AddComponent<ObjectiveUpdate>().objective = "Find the way out";
        // Hinges at x -1 and 1 with leaves offset 0.5 inward put the leaves' centres at -0.5 and
        // 0.5, so the two 1-wide boxes meet and close x -1 to 1.
        Door("doorLeft", "Door", -1, 0.5f, 14);
        Door("doorRight", "DoorR", 1, -0.5f, 14);
        LightSwitch lights = Box(Place(new GameObject("lightSwitch") { tag = "LSwitch" }, 0.8f, 1, 18), 1, 2, 1)
            .AddComponent<LightSwitch>();
        lights.thisLight = new GameObject("lamp1").AddComponent<Light>();
        lights.thisLight2 = new GameObject("lamp2").AddComponent<Light>();
        Box(Place(new GameObject("crate") { tag = "Destroy" }, 0, 1, 21), 1, 1, 1);
        Box(Place(new GameObject("junk") { tag = "Default" }, 0, 1, 23), 1, 1, 1);
        Door("door", "Door", -1, 0.5f, 26);
        GameObject enemy = Box(Place(new GameObject("enemy") { tag = "Enemy" }, -10, 2, 30), 1, 2, 1);
        enemy.AddComponent<Rigidbody>().isKinematic = true;
        EnemyScript guard = enemy.AddComponent<EnemyScript>();
        guard.TPC = tpc;
        guard.enemy = enemy;
        // The exit box has no tag and is not a trigger; the player's trigger box makes the overlap
        // count. If only ThirdPersonController moves the player, walking at 4 units a second with
        // Vertical at 1, its box first overlaps the exit past z = 38.5, after about 9.6 seconds,
        // or 578 frames at a time scale of 1.
        Box(Place(new GameObject("exit"), 0, 1, 40), 2, 2, 2).AddComponent<SceneChange>();
    }

    /// <summary>A door leaf beside its hinge, which is what opens it.</summary>
    static void Door(string name, string tag, float hingeX, float offset, float z)
    {
        // The hinge stands at floor height and the leaf hangs from it; turning the hinge swings
        // the leaf, since a child's position follows its parent's rotation, and the kinematic
        // Rigidbody keeps the leaf from falling.
        GameObject hinge = Place(new GameObject(name + "Hinge"), hingeX, 0, z);
        Box(Place(new GameObject(name) { tag = tag }, offset, 1, 0, hinge), 1, 2, 0.2f)
            .AddComponent<Rigidbody>().isKinematic = true;
    }
}
