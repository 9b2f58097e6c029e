// Does the host's part that the Unity player would: builds the four scenes in code, runs the
// frames and turns the commands typed on standard input into input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the Unity player. It builds each scene from code, turns one typed command into
/// input, and then runs one frame of the scripts. All of its state is static and shared with the
/// tests.
/// </summary>
public static class Host
{
    /// <summary>
    /// Frame length in seconds for every command except wait. It is also used for the frame that
    /// runs right after a scene is built.
    /// </summary>
    private const float shortFrame = 0.02f;
    /// <summary>
    /// Scripts that have already had Awake and Start. HashSet.Add returns false for one already
    /// seen, which is how Frame picks out new scripts. Build clears the set, so the scripts of a
    /// fresh scene are started again.
    /// </summary>
    private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    public static void Main()
    {
        // Input ends when ReadLine returns null, for example at end of a piped file.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        // The delegate must be set before LoadScene, because LoadScene calls it to fill the
        // emptied scene.
        SceneManager.build = Build;
        SceneManager.LoadScene(0);
    }

    // Carries out one typed command, then runs one frame.
    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless. A blank line gives an empty
        // array, FirstOrDefault gives null, and the default case reports an unknown command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float deltaTime = shortFrame;
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click":
                    Find<Button>(words).onClick.Invoke();
                    break;
                case "pick":
                    Dropdown dropdown = Find<Dropdown>(words);
                    // Matches the option text exactly, not its position. Options "0" to "4" make
                    // "pick screw 3" set value 3, and "pick hammer Hammer" sets value 1.
                    int option = dropdown.options.FindIndex(o => o.text == words[2]);
                    dropdown.value = option >= 0 ? option : throw new ArgumentException("No option " + words[2]);
                    break;
                case "enter":
                case "exit":
                    // Every script on the named object gets the trigger message, with the collider
                    // of the object tagged "player" as its argument, as a physics contact would
                    // deliver it.
                    Collider player = GameObject.FindGameObjectWithTag("player").GetComponent<Collider>();
                    string message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                    Find<Transform>(words).gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, message, player));
                    break;
                case "key":
                    // An unknown key name makes Enum.Parse throw ArgumentException, which is
                    // caught below. The key counts as pressed for the coming frame only.
                    Input.keyDown = Enum.Parse<KeyCode>(words[1]);
                    break;
                case "rightclick":
                    // Button index 1 is the right mouse button.
                    Input.mouseButtonDown = 1;
                    break;
                case "drag":
                    DragAndDrop item = Find<DragAndDrop>(words);
                    PointerEventData data = new PointerEventData();
                    // One pointer step with the typed delta, sent through the handlers in Unity's
                    // order. The item is printed before OnEndDrag, so its mid-drag state, such as
                    // the faded alpha, shows.
                    data.delta = new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
                    item.OnPointerDown(data);
                    item.OnBeginDrag(data);
                    item.OnDrag(data);
                    Show(item.gameObject);
                    item.OnEndDrag(data);
                    break;
                case "wait":
                    // A single frame of that length. "wait 15" advances the scripts' clocks by 15
                    // seconds at once.
                    deltaTime = float.Parse(words[1], CultureInfo.InvariantCulture);
                    break;
                case "show":
                    GameObject.scene.ForEach(Show);
                    // Prints every object in the scene, active or not, followed by the carried
                    // counts.
                    Console.WriteLine("carried: " + string.Join(" ", GetObjects.numberObjects));
                    break;
                default:
                    throw new ArgumentException("Unknown command: " + line);
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            // Bad input only prints the message and returns before Frame, so no time passes. Other
            // exceptions propagate.
            Console.WriteLine(e.Message);
            return;
        }
        Frame(deltaTime);
    }

    private static T Find<T>(string[] words) where T : class
    {
        // Searches the whole scene, inactive objects included, and takes the first name match. A
        // missing second word throws IndexOutOfRangeException, which Run catches.
        GameObject target = GameObject.scene.Find(o => o.name == words[1]);
        return target?.GetComponent<T>() ?? throw new ArgumentException("No " + typeof(T).Name + " named " + words[1]);
    }

    private static void Show(GameObject o)
    {
        // One line per object: name, tag, position, active state and scale, then extras for the
        // components present.
        string line = o.name + " " + o.tag + " " + o.transform.position + (o.activeSelf ? " active" : " inactive") + " scale " + o.transform.localScale;
        if (o.GetComponent<Image>() is Image image)
        {
            line += " sprite " + (image.sprite?.name ?? "none");
        }
        if (o.GetComponent<RectTransform>() is RectTransform rect)
        {
            // Cast through Vector2's implicit operator so it prints in Vector3's format with z 0.
            line += " anchored " + (Vector3)rect.anchoredPosition;
        }
        if (o.GetComponent<CanvasGroup>() is CanvasGroup group)
        {
            line += " alpha " + group.alpha.ToString(CultureInfo.InvariantCulture);
        }
        Console.WriteLine(line);
    }

    // Awake and Start once before a script's first Update, then Update and OnGUI on every script.
    private static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        List<MonoBehaviour> fresh;
        // Repeats until a pass finds no new script. Objects created during Awake or Start are then
        // started in a later pass. Every new script in a pass gets Awake before any of them gets
        // Start.
        while ((fresh = Scripts().Where(started.Add).ToList()).Count > 0)
        {
            fresh.ForEach(s => Send(s, "Awake"));
            fresh.ForEach(s => Send(s, "Start"));
        }
        // Scripts() is called again for each message, so an object activated or destroyed during
        // Update already counts for OnGUI.
        Scripts().ForEach(s => Send(s, "Update"));
        Scripts().ForEach(s => Send(s, "OnGUI"));
        // Cleared after the frame, so a typed key or click lasts exactly one frame.
        Input.keyDown = null;
        Input.mouseButtonDown = -1;
    }

    private static List<MonoBehaviour> Scripts()
    {
        // Scripts on inactive objects are skipped. They get no Awake, Start or Update until
        // SetActive(true).
        return GameObject.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }

    private static void Send(MonoBehaviour script, string message, params object[] args)
    {
        // Looks up the method by name, public or private. A script without it is skipped silently.
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }

    // Scenes as the build settings order them: 0 main, 1 game, 2 how-to, 3 credits.
    private static void Build(int index)
    {
        // LoadScene has already emptied the scene, and this lets the new scene's scripts get Awake
        // and Start.
        started.Clear();
        // The first object is named after the scene and carries the menu script. The tests read
        // GameObject.scene[0].name to tell which scene is loaded. An index above 3 throws
        // IndexOutOfRangeException.
        ManageScenes menu = Make(new[] { "main", "game", "howto", "credits" }[index]).AddComponent<ManageScenes>();
        if (index == 0)
        {
            MakeButton("play", menu.GotoGame);
            MakeButton("howto", menu.GotoHowToScene);
            MakeButton("credits", menu.GotoCreditsScene);
        }
        else if (index == 1)
        {
            BuildGame();
        }
        else
        {
            MakeButton("back", menu.GotoMainScene);
        }
        // Runs the new scene's first frame at once, so Awake and Start have run before the next
        // command.
        Frame(shortFrame);
    }

    private static void BuildGame()
    {
        // The MainCamera tag is what Camera.main looks for.
        GameObject camera = Make("camera", "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 10, -3);
        // The "player" tag is what the enter and exit commands look up.
        GameObject player = Make("player", "player");
        player.AddComponent<Collider>();
        GameObject house = Make("house");
        house.AddComponent<HouseGeneration>().player = player;
        house.AddComponent<RoomsPosition>().rooms = new List<GameObject> { Make("room1"), Make("room2"), Make("room3"), Make("room4") };
        house.AddComponent<BrokenRandom>();
        Make("table1", "table");
        Make("table2", "table");
        Make("chair1", "chair");
        Make("chair2", "chair");
        // Starts at value 0, "Hand". The hammer counts as held once "Hammer" is picked.
        MakeDropdown("hammer", "Hand", "Hammer").gameObject.tag = "dropdown";

        // Passing a null listener adds nothing, so clicks reach only listeners added elsewhere.
        Button take = MakeButton("take", null);
        GetObjects inventory = take.gameObject.AddComponent<GetObjects>();
        inventory.getObjects = take;
        foreach (string resource in new[] { "screw", "plank", "glue", "bolts", "pipe", "cables", "nails" })
        {
            // Set finds the field by this exact name, so each word must name a GetObjects field.
            Set(inventory, resource, MakeDropdown(resource, "0", "1", "2", "3", "4"));
        }
        inventory.objects = new List<GameObject>();
        for (int i = 1; i <= 4; i++)
        {
            // The four inventory slots start tagged Empty with no sprite.
            GameObject slot = Make("slot" + i, "Empty");
            slot.AddComponent<Image>();
            slot.AddComponent<DestoyResource>();
            inventory.objects.Add(slot);
        }
        // Blank placeholders for the missing art.
        inventory.screwImage = new Sprite { name = "screw" };
        inventory.plankImage = new Sprite { name = "plank" };

        GameObject bagPanel = Make("bagpanel");
        // The bag panel starts hidden.
        bagPanel.SetActive(false);
        Make("bag").AddComponent<ResourcesBag>().resourceBag = bagPanel;
        GameObject bar = Make("bar");
        // The Timer's bar Image sits on the same object whose scale the tests read.
        bar.AddComponent<Timer>().healthBar = bar.AddComponent<Image>();
        Canvas canvas = Make("canvas").AddComponent<Canvas>();
        GameObject item = Make("item");
        item.AddComponent<RectTransform>();
        item.AddComponent<CanvasGroup>();
        // Assigns the DragAndDrop's own field named "canvas", private or not.
        Set(item.AddComponent<DragAndDrop>(), "canvas", canvas);
    }

    private static GameObject Make(string name, string tag = "Untagged")
    {
        // The GameObject constructor adds the object to the live scene.
        return new GameObject(name) { tag = tag };
    }

    private static Button MakeButton(string name, Action onClick)
    {
        Button button = Make(name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    private static Dropdown MakeDropdown(string name, params string[] options)
    {
        Dropdown dropdown = Make(name).AddComponent<Dropdown>();
        dropdown.options = options.Select(o => new Dropdown.OptionData(o)).ToList();
        return dropdown;
    }

    // Sets a field as Unity's inspector would, private [SerializeField] ones too.
    private static void Set(MonoBehaviour script, string field, object value)
    {
        // An unknown field name makes GetField return null, so the call throws
        // NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }
}
