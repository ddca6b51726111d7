/*
 * Does the Unity player's part for the scripts in src/: builds the scenes Login, Game and Shop with
 * the objects and inspector values the scripts look up, starts at Login, runs the frame loop and
 * reads one command a line from standard input until the input ends or the game quits. Every
 * command but wait and show is followed by one frame.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main()
    {
        Boot("Login");
        string line;
        while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Boot(string scene)
    {
        SceneManager.scenes["Login"] = Login;
        SceneManager.scenes["Game"] = Game;
        SceneManager.scenes["Shop"] = Shop;
        PlayerLoop.Reset();
        PlayerLoop.Load(scene);
    }

    public static void Command(string line)
    {
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null:
                return;
            case "press":
            case "release":
                if (!Enum.TryParse(w.ElementAtOrDefault(1), out KeyCode key))
                {
                    Console.Error.WriteLine("no key " + w.ElementAtOrDefault(1));
                    return;
                }
                if (w[0] == "press")
                {
                    Input.Press(key);
                }
                else
                {
                    Input.held.Remove(key);
                }
                break;
            case "wait":
                for (int n = w.Length > 1 ? int.Parse(w[1]) : 1; n > 0 && !PlayerLoop.quit; n--)
                {
                    PlayerLoop.Step();
                }
                return;
            default:
                GameObject a = GameObject.Find(w.ElementAtOrDefault(1) ?? "");
                GameObject b = w[0] == "touch" || w[0] == "part" ? GameObject.Find(w.ElementAtOrDefault(2) ?? "") : a;
                if (a == null || b == null)
                {
                    Console.Error.WriteLine("no such object: " + line);
                    return;
                }
                if (!Act(w[0], a, b, w.ElementAtOrDefault(2) ?? ""))
                {
                    return;
                }
                break;
        }
        PlayerLoop.Step();
    }

    // Returns whether a frame is to follow.
    static bool Act(string command, GameObject a, GameObject b, string text)
    {
        switch (command)
        {
            case "touch":
                PlayerLoop.contacts.Add((a, b));
                return true;
            case "part":
                PlayerLoop.contacts.RemoveAll(c => c == (a, b) || c == (b, a));
                PlayerLoop.Collide(a, b, "OnCollisionExit2D");
                return true;
            case "type":
                a.GetComponent<TMP_InputField>().text = text;
                return true;
            case "pick":
                a.GetComponent<TMP_Dropdown>().value = int.Parse(text);
                return true;
            case "click":
                var (target, method) = a.components.Select(c => (c, c.GetType().GetMethod(text, Type.EmptyTypes))).FirstOrDefault(t => t.Item2 != null);
                if (method == null)
                {
                    Console.Error.WriteLine("no " + text + " on " + a.name);
                    return false;
                }
                PlayerLoop.Invoke(target, method);
                return true;
            case "show":
                Console.WriteLine(a.name + " position " + a.transform.position + " scale " + a.transform.localScale);
                foreach (var c in a.components.Where(c => !(c is Transform)))
                {
                    Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields().Where(f => f.DeclaringType != typeof(UnityEngine.Object)).Select(f => " " + f.Name + "=" + Show(f.GetValue(c)))));
                }
                return false;
            default:
                Console.Error.WriteLine("unknown command " + command);
                return false;
        }
    }

    static string Show(object value)
    {
        if (value is UnityEngine.Object o)
        {
            return o == null ? "null" : o is Component c ? c.gameObject.name : o.name;
        }
        if (value is Vector2 v)
        {
            return ((Vector3)v).ToString();
        }
        return value is Array array ? "[" + string.Join(", ", array.Cast<object>().Select(Show)) + "]" : value?.ToString()?.Replace("\n", "\\n") ?? "null";
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null, bool prefab = false)
    {
        var o = new GameObject(name, prefab) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        if (parent != null)
        {
            o.transform.SetParent(parent.transform);
        }
        return o;
    }

    static T Add<T>(GameObject o, T component) where T : Component
    {
        return o.AddComponent(component);
    }

    static GameObject Label(string name, float x = 0, float y = 0, GameObject parent = null, bool prefab = false)
    {
        GameObject o = Make(name, x, y, parent: parent, prefab: prefab);
        Add(o, new TextMeshProUGUI());
        return o;
    }

    static void Login()
    {
        GameObject errorBox = Label("Tekster");
        Add(Make("1"), new perehod { namee = "Game", UsernameLabel = Label("UsernameLabel", 960, 900).GetComponent<TMP_Text>(), Vivod1 = errorBox.GetComponent<TMP_Text>() });
        Add(Make("9"), new PanelToggle { panel = Make("SettingsPanel", 9120, 0) });
        GameObject field = Make("UsernameInput", 960, 540);
        Add(field, new UsernameForm { usernameField = Add(field, new TMP_InputField()) });
        Add(Make("Splash", 960, 540), new Cut());
        Add(Make("ExitButton", 960, 200), new ExitButton());
        GameObject sounds = Make("Sounds");
        Add(sounds, new AudioSource());
        Add(sounds, new Audioclip { clips = new[] { new AudioClip { name = "Click" }, new AudioClip { name = "Chime" } } });
        GameObject music = Make("Music");
        Add(music, new AudioSource());
        Add(music, new aUDIOmUSIC());
        Add(Make("Logo", 960, 1000), new menegers { logo = "Game" });
        var sample = Add(Make("DropdownSample"), new DropdownSample());
        Inspect(sample, "text", Label("DropdownLabel").GetComponent<TextMeshProUGUI>());
        Inspect(sample, "dropdownWithoutPlaceholder", Add(Make("Dropdown"), new TMP_Dropdown()));
        Inspect(sample, "dropdownWithPlaceholder", Add(Make("DropdownWithPlaceholder"), new TMP_Dropdown { value = -1 }));
        Add(Make("Example"), new Example());
        Add(Make("Proverka"), new Proverka());
    }

    // Sets a private field that the inspector shows.
    static void Inspect(object component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    static void Game()
    {
        GameObject bear = Make("Bear", 0, 0, "pla_g");
        GameObject look = Make("BearSprite", 0, 0, "Our_Player", bear);
        Add(bear, new Rigidbody2D());
        Add(bear, new BoxCollider2D());
        Add(bear, new Player_Control { speed = 50, jumpForce = 5, playerSprite = look, controlEnabled = 1 });
        Add(bear, new Dobicha { namee = "Flower", ogranic = 45, spriteRenderer = Add(look, new SpriteRenderer()), mySprite = new Sprite { name = "BearWithNectar" }, mySprite2 = new Sprite { name = "Bear" } });
        Make("Flower", 20, 0, "Flower");
        GameObject hive = Make("Trigger_Mioda", -20, 0, "Trig");
        Add(hive, new Miod { nektarSpeed = 100, speed = 500, TriggerRadius = 10 });
        Add(Make("Base", -30, 0), new Saver());
        Make("Rocket", -52, 2);
        Add(Make("Dum", -52, -2), new SpriteRenderer());
        Make("Orbit", -52, 310, "SPH");
        Make("Start", 150, 4);
        Make("Platform", 60, 0);
        Make("Final", -200, 4);
        Make("E2", -200, -200);
        GameObject airship = Make("Dirizabl", tag: "Dirizabl", prefab: true);
        Add(airship, new Operaotrd { speed = 100, miodMax = 50, miodMin = 25, DockTolerance = 0.5f, InteractRadius = 10 });
        Add(Make("Airfield"), new Star_D { airshipPrefab = airship });
        string[] modes = { "HiveNektar", "BearNektar", "RocketStatus", "AirshipStatus", "Money", "FuelStatus", "Honey" };
        for (int mode = 0; mode < modes.Length; mode++)
        {
            Add(Label(modes[mode], 100, 1000 - 40 * mode), new Vivod { target = mode == 1 ? bear : hive, displayMode = mode });
        }
        Add(Make("HiveBar"), new Miod2 { TargetTag = "Trig", Mode = 0 });
        Add(Make("BearBar"), new Miod2 { TargetTag = "pla_g", Mode = 1 });
        Add(Make("HiveBarWide"), new Miod2 { TargetTag = "Trig", Mode = 2 });
        Add(Make("HiveBarNarrow"), new Miod2 { TargetTag = "Trig", Mode = 3 });
        Add(Make("BearGauge"), new Operator_nc { nic = "pla_g" });
        Add(Make("Views"), new Camera_Rendr { cameraOne = Add(Make("CameraOne"), new Camera()), cameraTwo = Add(Make("CameraTwo"), new Camera()) });
        Make("rt", -2220, 0);
        Make("Iss", -4220, 0);
        Make("Gs", -2220, 0);
        Make("I52", -2220, 0);
        GameObject mainCamera = Make("MainCamera", 0, 0, "MainCamera");
        Add(mainCamera, new Camera());
        Add(mainCamera, new Move_Camera { g = 10 });
        Add(Make("Resetter0"), new LevelResetter { movingObject = Make("RetryPanel0", -2276, 0), stage = 0 });
        Add(Make("Resetter1"), new LevelResetter { movingObject = Make("RetryPanel1", -1195, 0), stage = 1 });
        Add(Make("Menu", 100, 100), new Menu_game());
        GameObject gate1 = Make("Gate1");
        Add(gate1, new Razbloc { targetBlock = gate1, blockObject = Make("Block1"), state = 0 });
        Add(Make("Gate2"), new Razbloc { targetBlock = gate1, blockObject = Make("Block2"), state = 1 });
        Add(Make("Lock"), new Unlock { lockObject = Make("Padlock"), state = 0 });
        Body(Make("Balloon", 300, 0), new Engine { speed = 1, height = 10, damping = 10 });
        Body(Make("Cloud", 2495, 50), new Move());
        Body(Make("Plane", 400, 20), new Demo_Move { speed = 5 });
        Body(Make("Comet", 500, 80), new RandomImpulse());
        Body(Make("Asteroid", 600, 60), new RandomSpinner { speed = 5 });
        Body(Make("Planet", 700, 100), new Rotate());
        Add(Make("ShopButton", 1800, 1000), new Operator { namee = "Shop" });
    }

    static void Body(GameObject o, MonoBehaviour script)
    {
        Add(o, new Rigidbody2D());
        Add(o, script);
    }

    static void Shop()
    {
        GameObject item = Make("ShopItem", prefab: true);
        Add(item, new Byer { priceText = Label("Price", 0, -20, item, true) });
        GameObject shop = Make("Operator");
        Add(shop, new Opers { ShopItemPrefab = item });
        Make("uid", 1663, 300);
        Add(Label("ShopStock", 100, 1000), new Vivod { target = shop, displayMode = 7 });
        Add(Label("ShopMoney", 100, 960), new Vivod { target = shop, displayMode = 8 });
        Add(Make("GameButton", 1800, 1000), new Operator { namee = "Game" });
    }
}
