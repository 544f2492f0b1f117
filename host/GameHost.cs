// The start: registers the scenes and prefabs, loads a scene and turns commands (one a line) into
// the input, contacts and time that the engine would give the game.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public class GameHost
{
    public GameHost(string saveFolder)
    {
        // float.Parse and int.Parse below use the current culture, so the invariant culture makes
        // "0.5" read the same on every machine. A comma-decimal culture would misread or reject
        // it.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset(saveFolder);
        // The third argument is the scene's index, 0 to 3. The editor scene is registered without
        // one.
        Engine.RegisterScene("menu", MenuSceneBuilder.Build, 0);
        Engine.RegisterScene("map", MapSceneBuilder.Build, 1);
        Engine.RegisterScene("game", GameSceneBuilder.Build, 2);
        Engine.RegisterScene("settings", SettingsSceneBuilder.Build, 3);
        Engine.RegisterScene("editor", EditorSceneBuilder.Build);
        Prefabs.Register();
    }

    public void Start(string scene)
    {
        Engine.LoadScene(scene);
        // One frame runs after loading, so the first command meets a scene that has already run a
        // frame.
        Engine.Frame();
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public bool Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces count as one. Blank lines and lines
        // starting with "#" do nothing and return true.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        string[] args = words.Skip(1).ToArray();
        switch (words[0])
        {
            // Press and release are both queued before Settle, so one settling run delivers the
            // whole tap.
            case "tap":
                Input.Press(ScreenPoint(args));
                Input.Release();
                Settle();
                break;
            // The finger stays down for later "move" and "release" commands.
            case "press":
                Input.Press(ScreenPoint(args));
                Settle();
                break;
            case "move":
                Move(ScreenPoint(args));
                break;
            case "release":
                Input.Release();
                Settle();
                break;
            case "back":
                Input.PressKey(KeyCode.Escape);
                Settle();
                break;
            case "wait":
                Engine.Run(float.Parse(args[0]));
                break;
            case "button":
                foreach (string binding in args)
                {
                    PressButton(binding);
                }
                Settle();
                break;
            case "place":
                Named(args[0]).transform.position = new Vector3(float.Parse(args[1]), float.Parse(args[2]), 0);
                Settle();
                break;
            case "hit":
                // The number becomes the x of a Vector2 whose y is 0.
                Named(args[0]).SendMessage("OnCollisionEnter2D", new Collision2D(Named(args[1]), new Vector2(float.Parse(args[2]), 0)));
                Settle();
                break;
            case "enter":
            case "exit":
                // Both words share one case. The message name comes from the word, and the
                // argument is the second object's collider.
                Named(args[0]).SendMessage(words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", ColliderOf(args[1]));
                Settle();
                break;
            case "stay":
                Stay(Named(args[0]), Named(args[1]), float.Parse(args[2]));
                break;
            case "spray":
                Spray(Named(args[0]), Named(args[1]).GetComponent<ParticleSystem>(), int.Parse(args[2]));
                break;
            case "push":
                Named(args[0]).GetComponent<SliderJoint2D>().jointTranslation = float.Parse(args[1]);
                Settle();
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        // Any command can make the game ask to quit, so this reads the flag afterwards. "quit"
        // returns false without running a frame.
        return !Engine.quitRequested;
    }

    /// <summary>Runs frames until the queued input is taken, and one more.</summary>
    static void Settle()
    {
        // At least one frame always runs, even with nothing queued. The loop also ends once quit
        // is requested, so input left pending cannot hold it there.
        do
        {
            Engine.Frame();
        } while (Input.pending && !Engine.quitRequested);
        // The extra frame lets whatever the taken input started take effect before the next
        // command.
        Engine.Frame();
    }

    /// <summary>Moves a held finger in small steps, a few frames each, as a drag does.</summary>
    static void Move(Vector2 to)
    {
        Vector2 from = Input.mousePosition;
        // There is one step per 10 screen units, rounded up, and at least one. A 25-unit drag
        // makes 3 steps of about 8.3 units, 5 frames each, 15 frames in all.
        int steps = Math.Max(1, (int)Math.Ceiling((to - from).magnitude / 10f));
        for (int i = 1; i <= steps; i++)
        {
            // i runs from 1 to steps, so the last step lands exactly on the target.
            Input.Move(from + (to - from) * ((float)i / steps));
            for (int f = 0; f < 5; f++)
            {
                Engine.Frame();
            }
        }
    }

    /// <summary>
    /// A screen point given as "x y", or the centre of the named collider (an enabled one first),
    /// moved by "dx dy" world units where they follow the name.
    /// </summary>
    static Vector2 ScreenPoint(string[] args)
    {
        // Only exactly two numbers make a screen point. A name with one number falls through and
        // gets no offset. A name with two numbers gets them as an offset.
        if (args.Length == 2 && float.TryParse(args[0], out float x) && float.TryParse(args[1], out float y))
        {
            return new Vector2(x, y);
        }
        Vector3 offset = args.Length == 3 ? new Vector3(float.Parse(args[1]), float.Parse(args[2]), 0) : Vector3.zero;
        // "(Clone)" matches copies made from prefabs. Enabled colliders sort first because false
        // orders before true, then the lowest z wins.
        Collider2D target = Engine.objects
            .Where(o => o.activeInHierarchy && (o.name == args[0] || o.name == args[0] + "(Clone)"))
            .Select(o => o.GetComponent<Collider2D>())
            .Where(c => c != null)
            .OrderBy(c => !c.enabled)
            .ThenBy(c => c.transform.position.z)
            .FirstOrDefault();
        if (target == null)
        {
            throw new ArgumentException("no active collider named " + args[0]);
        }
        return Camera.main.WorldToScreenPoint(target.bounds.center + offset);
    }

    /// <summary>
    /// This takes the first active match in Engine.objects order, and it throws rather than return
    /// null.
    /// </summary>
    static GameObject Named(string name) =>
        Engine.objects.FirstOrDefault(o => o.activeInHierarchy && (o.name == name || o.name == name + "(Clone)"))
        ?? throw new ArgumentException("no active object named " + name);

    static Collider2D ColliderOf(string name) =>
        Named(name).GetComponent<Collider2D>() ?? throw new ArgumentException("no collider on " + name);

    /// <summary>A collision that stays for some seconds, reported every frame, then ends.</summary>
    static void Stay(GameObject target, GameObject other, float seconds)
    {
        var contact = new Collision2D(other, Vector2.zero);
        // The same Collision2D is reused every frame. Zero or negative seconds send no stay
        // message, but the exit is still sent.
        for (float t = 0; t < seconds; t += Time.frameStep)
        {
            target.SendMessage("OnCollisionStay2D", contact);
            Engine.Frame();
        }
        target.SendMessage("OnCollisionExit2D", contact);
        Settle();
    }

    /// <summary>Particles of a system hitting a target, one a frame, while the system emits.</summary>
    static void Spray(GameObject target, ParticleSystem particles, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Emission is read every frame, so hits stop once the system stops emitting, while
            // frames still run for the full count.
            if (particles.emission.enabled)
            {
                target.SendMessage("OnParticleCollision", particles.gameObject);
            }
            Engine.Frame();
        }
        Settle();
    }

    /// <summary>A UI button's listener: a public method bound in the scene, as "Class.Method".</summary>
    static void PressButton(string binding)
    {
        // Only parts[0] and parts[1] are used. The target is the first object in scene order that
        // has that component.
        string[] parts = binding.Split('.');
        Component target = Engine.objects
            .Select(o => o.GetComponent(parts[0]))
            .FirstOrDefault(c => c != null)
            ?? throw new ArgumentException("no " + parts[0] + " in the scene");
        // Invoke passes no arguments, so only public parameterless instance methods work. An
        // overloaded name makes GetMethod throw.
        MethodInfo method = target.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public)
            ?? throw new ArgumentException("no " + binding + " in the scene");
        method.Invoke(target, null);
    }

    /// <summary>Prints the scene, the texts on screen and the clickable objects.</summary>
    static void Show()
    {
        Console.WriteLine("scene: " + Engine.sceneName);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            // A TMP_Text wins over a uGUI Text. Newlines become " | " so each text prints on one
            // line.
            string text = o.GetComponent<TMP_Text>()?.text ?? o.GetComponent<UnityEngine.UI.Text>()?.text;
            if (!string.IsNullOrWhiteSpace(text))
            {
                Console.WriteLine("text " + o.name + ": " + text.Replace("\n", " | "));
            }
            Collider2D collider = o.GetComponent<Collider2D>();
            // Disabled or zero-size colliders are not listed as buttons.
            if (collider != null && collider.enabled && collider.bounds.size != Vector3.zero)
            {
                Sprite sprite = o.GetComponent<SpriteRenderer>()?.sprite;
                Console.WriteLine("button " + o.name + (sprite != null ? " [" + sprite.name + "]" : ""));
            }
        }
    }
}
