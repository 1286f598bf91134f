// Host example: starts the game at "Loading" and passes a player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Invector.vCharacterController;
using Invector.vCharacterController.vActions;

/// <summary>
/// Does Unity's part: loads the scenes, steps the frames and turns each command line into a
/// player's input, then prints what the player sees.
/// </summary>
public static class Host
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Start();
        Console.WriteLine(Describe());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            Run(line);
            Console.WriteLine(Describe());
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        EngineHost.Step();
    }

    /// <summary>One command: tap NAME, key K, move X Y Z, land V or wait S.</summary>
    public static void Run(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Action command;
        try
        {
            command = a[0] switch
            {
                "tap" => Tap(a[1]),
                "key" => Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)),
                "move" => Move(new Vector3(Num(a[1]), Num(a[2]), Num(a[3]))),
                "land" => Land(Num(a[1])),
                "wait" => Wait(Num(a[1])),
                _ => throw new FormatException(),
            };
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("commands: tap NAME, key K, move X Y Z, land V, wait S");
            return;
        }
        string scene = SceneManager.GetActiveScene().name;
        command();
        // Unity draws a newly loaded scene only after its Start and first Update.
        if (SceneManager.GetActiveScene().name != scene)
        {
            EngineHost.Step();
        }
    }

    static float Num(string s) => float.Parse(s, NumberStyles.Float, Inv);

    static Action Key(KeyCode key) => () =>
    {
        EngineHost.PressKey(key);
        EngineHost.Step();
    };

    static Action Wait(float seconds) => () => EngineHost.Wait(seconds);

    static Action Tap(string name) => () =>
    {
        GameObject go = GameObject.Find(name);
        Button button = go ? go.GetComponent<Button>() : null;
        // A button takes a tap only where its image is shown, as a screen's raycast would find it.
        if (button != null && button.interactable && button.image.enabled)
        {
            button.onClick.Invoke();
        }
        else
        {
            Console.WriteLine("nothing to tap here: " + name);
        }
        EngineHost.Step();
    };

    /// <summary>The player stands there, while its controller takes input.</summary>
    static Action Move(Vector3 to) => () =>
    {
        vThirdPersonController player = Player();
        if (player != null && player.enabled)
        {
            player.transform.position = to;
        }
        else
        {
            Console.WriteLine("the player cannot move now");
        }
        EngineHost.Step();
    };

    /// <summary>The player touches the ground at that vertical speed for one frame.</summary>
    static Action Land(float speed) => () =>
    {
        vThirdPersonController player = Player();
        if (player != null)
        {
            player.verticalVelocity = speed;
            player.isGrounded = true;
        }
        EngineHost.Step();
        if (player != null && player.verticalVelocity == speed)
        {
            player.verticalVelocity = 0;
        }
    };

    static vThirdPersonController Player()
    {
        GameObject go = GameObject.Find("PlayerCharacter");
        return go ? go.GetComponent<vThirdPersonController>() : null;
    }

    /// <summary>The scene, its UI, and in a level the facing and what is left to collect.</summary>
    public static string Describe()
    {
        List<string> ui = new List<string>();
        foreach (RectTransform t in UnityEngine.Object.FindObjectsOfType<RectTransform>())
        {
            // The canvas itself, and a UI object whose only graphic is switched off, show nothing.
            Graphic graphic = t.GetComponent<Graphic>();
            if (t.GetComponent<Canvas>() == null && (graphic == null || graphic.enabled))
            {
                ui.Add(Label(t.gameObject));
            }
        }
        string text = "[" + SceneManager.GetActiveScene().name + "] " + string.Join(", ", ui);
        GameObject level = GameObject.Find("Rotate_Level");
        if (level)
        {
            vThirdPersonController player = Player();
            text += "\n  facing " + level.GetComponent<RotateLevel>().PlatformDirection
                + "; player at " + Pos(player.transform.position) + (player.GetComponent<Renderer>().enabled ? "" : " (gone)");
            if (player.GetComponent<PlayerDeath>() != null)
            {
                text += "; lives " + GameObject.Find("GameManager").GetComponent<GameManager>().HealthCounter;
            }
            foreach (DoorState door in UnityEngine.Object.FindObjectsOfType<DoorState>())
            {
                text += "; " + door.name + (door.IsDoorOpen ? " open" : " closed");
            }
            List<string> left = UnityEngine.Object.FindObjectsOfType<CollectCube>().Cast<Component>()
                .Concat(UnityEngine.Object.FindObjectsOfType<CollectKey>())
                .Select(c => c.name + " " + Pos(c.transform.position)).ToList();
            text += "\n  to collect: " + (left.Count > 0 ? string.Join(", ", left) : "nothing");
        }
        return text;
    }

    static string Label(GameObject go)
    {
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        return go.name + (text != null ? " \"" + text.text + "\"" : "")
            + (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : "");
    }

    static string Pos(Vector3 v) => string.Format(Inv, "({0:0.##} {1:0.##} {2:0.##})", v.x, v.y, v.z);
}
