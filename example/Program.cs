// The start: a console program that plays the engine's part. It builds the game's scenes, runs
// frames, stands in for the physics engine's EMP triggers and collisions, and turns typed commands,
// one a line, into the taps, touches and events that the engine would deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps three lists across frames, so enter, collision and pointer-down events go out once for
/// each change of state rather than once a frame: the EMP and collider pairs now inside a trigger,
/// the object pairs now in contact, and the controls a finger now holds.
/// </summary>
public static class Program
{
    /// <summary>
    /// Both are world distances tested with a strict less-than, so a collider exactly 20 units from
    /// an EMP is outside it, and two objects exactly 2 units apart are not touching.
    /// </summary>
    public const float EmpRadius = 20, TouchDistance = 2;
    /// <summary>
    /// Starts empty, so the first frame after Main loads Garage prints "Scene: Garage".
    /// </summary>
    static string shownScene = "";
    /// <summary>
    /// A pair matches on its EMP and its collider together; an entry means OnTriggerEnter was sent
    /// and OnTriggerExit not yet.
    /// </summary>
    static List<KeyValuePair<EMP, Collider>> inside = new List<KeyValuePair<EMP, Collider>>();
    /// <summary>
    /// A contact is unordered: each pair is listed once, in the order it was first met, and is
    /// looked up in both orders.
    /// </summary>
    static List<KeyValuePair<GameObject, GameObject>> contacts = new List<KeyValuePair<GameObject, GameObject>>();
    /// <summary>
    /// One entry a held control, with its last position; touching the same control again replaces
    /// the position instead of adding a finger.
    /// </summary>
    static Dictionary<GameObject, PointerEventData> fingers = new Dictionary<GameObject, PointerEventData>();

    /// <summary>
    /// Each command gets the rest of its line, or an empty string. A missing name fails through
    /// Showing, First and Last throw when nothing matches, and int.Parse and Number throw on text
    /// that is no number; Main catches all of these. For example "ctrl 2" sends SetCtrl2 to the
    /// Setting instance, "level 3" clicks the LevelIcon whose level is 3, and "wait 1.5" runs 1.5
    /// seconds of frames, and then Main runs one more frame.
    /// </summary>
    static readonly Dictionary<string, Action<string>> commands = new Dictionary<string, Action<string>>
    {
        { "boost", a => Tap("BoostButtonTap") },
        { "oil", a => Tap("OilButtonTap") },
        { "emp", a => Tap("EMPButtonTap") },
        { "pause", a => Tap("PauseButton") },
        { "continue", a => Tap("Continue") },
        { "camera", a => Tap("CameraButton") },
        { "ctrl", a => Setting.GetInstance().SendMessage("SetCtrl" + int.Parse(a)) },
        { "skip", a => Tap("SkipButton") },
        { "win", a => Object.FindObjectsOfType<MissionNode>().First(n => n.isActive && !(n is MissionCtrl)).MissionComplete() },
        { "lose", a => GameRunCtrl.GetSingle().GameOver() },
        { "again", a => Tap("Again") },
        { "next", a => Tap("Next") },
        { "skiplevel", a => Tap("SkipLevel") },
        { "menu", a => Tap("Menu") },
        { "level", a => Object.FindObjectsOfType<LevelIcon>().First(i => i.level == int.Parse(a)).button.onClick.Invoke() },
        { "play", a => Tap("Play") },
        { "wait", a => Run(Number(a)) },
        { "status", a => Status() },
        { "scene", a => Application.LoadLevel(a) },
        { "tap", a => Tap(a) },
        { "yes", a => Shown().OnYes() },
        { "no", a => Shown().OnNo() },
        { "touch", a => Touch(a.Split(' ', StringSplitOptions.RemoveEmptyEntries)) },
        { "release", a => Release(Showing(a)) },
        { "show", a => Show(Showing(a).transform, "") },
    };

    public static void Main()
    {
        Host.print = Console.WriteLine;
        // Registers the scene builders and the prefabs that the LoadLevel below and later commands
        // look up by name.
        Scenes.Register();
        Application.LoadLevel("Garage");
        Run(0.2f);
        for (string line; (line = Console.ReadLine()) != null; )
        {
            // Splits the line into at most two trimmed words, the command and the rest: "touch
            // Joystick 150 150" gives "touch" and "Joystick 150 150". A blank line gives no words
            // and is skipped.
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            Action<string> command;
            if (words.Length == 0)
                continue;
            if (!commands.TryGetValue(words[0], out command))
            {
                Console.WriteLine("unknown command: " + words[0] + "; the commands: " + string.Join(", ", commands.Keys));
                continue;
            }
            try
            {
                command(words.Length > 1 ? words[1] : "");
                // One frame after each command lets its effects run before the next line is read.
                Run(Host.frameTime);
            }
            catch (Exception e)
            {
                // A failing command or frame is reported and the loop goes on; anything it changed
                // before throwing stays changed.
                Console.WriteLine("cannot '" + line + "' here: " + e.Message);
            }
        }
    }

    /// <summary>Runs frames for some seconds, with the EMP triggers, collisions and held fingers, and
    /// tells each scene change.</summary>
    public static void Run(float seconds)
    {
        Host.Run(seconds, delegate
        {
            Triggers();
            Collisions();
            // Loops over a copy because destroyed controls are removed inside the loop; a held
            // control with a drag handler gets OnDrag with its last position on every pass until
            // it is released.
            foreach (KeyValuePair<GameObject, PointerEventData> finger in fingers.ToArray())
                if (finger.Key == null)
                    fingers.Remove(finger.Key);
                else if (finger.Key.GetComponent<IDragHandler>() != null)
                    finger.Key.GetComponent<IDragHandler>().OnDrag(finger.Value);
            if (Application.loadedLevelName != shownScene)
                Console.WriteLine("Scene: " + (shownScene = Application.loadedLevelName));
        });
    }

    /// <summary>The physics engine's part: a collider within an EMP's radius enters its trigger.</summary>
    static void Triggers()
    {
        // Pairs whose EMP or collider was destroyed are dropped without an OnTriggerExit.
        inside.RemoveAll(p => p.Key == null || p.Value == null);
        foreach (EMP emp in Object.FindObjectsOfType<EMP>())
            foreach (Collider other in Object.FindObjectsOfType<Collider>())
            {
                KeyValuePair<EMP, Collider> pair = new KeyValuePair<EMP, Collider>(emp, other);
                bool near = Vector3.Distance(emp.transform.position, other.transform.position) < EmpRadius;
                // Only a change is reported. A collider moving from 25 to 15 units away is added
                // and gets OnTriggerEnter once; moving back to 25 removes it and sends
                // OnTriggerExit once.
                if (near == inside.Contains(pair))
                    continue;
                if (near)
                    inside.Add(pair);
                else
                    inside.Remove(pair);
                emp.SendMessage(near ? "OnTriggerEnter" : "OnTriggerExit", other);
            }
    }

    /// <summary>The physics engine's part: a body within touching distance of another body or
    /// collider hits it; each of the two is sent OnCollisionEnter once a contact.</summary>
    static void Collisions()
    {
        // Pairs no longer touching, or with a destroyed side, are dropped first, so two objects
        // that part and meet again collide again.
        contacts.RemoveAll(p => !Touching(p.Key, p.Value));
        GameObject[] bodies = Object.FindObjectsOfType<Rigidbody>().Select(r => r.gameObject).ToArray();
        // The second list holds the bodies too, each once after Distinct, so a body can hit a body
        // or a plain collider; two plain colliders never hit each other.
        GameObject[] others = bodies.Concat(Object.FindObjectsOfType<Collider>().Select(c => c.gameObject)).Distinct().ToArray();
        foreach (GameObject a in bodies)
            foreach (GameObject b in others)
            {
                // Two bodies are met as both (a, b) and (b, a), and checking both orders keeps the
                // second from firing again.
                if (a == b || !Touching(a, b) || contacts.Any(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a)))
                    continue;
                contacts.Add(new KeyValuePair<GameObject, GameObject>(a, b));
                a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
                b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
            }
    }

    static bool Touching(GameObject a, GameObject b)
    {
        // A UnityEngine object tests false when it is null or destroyed, so a destroyed side
        // counts as apart.
        return a && b && Vector3.Distance(a.transform.position, b.transform.position) < TouchDistance;
    }

    /// <summary>
    /// Turns a name that Find does not return into an error naming it, which Main prints.
    /// </summary>
    static GameObject Showing(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null)
            throw new InvalidOperationException("no " + name + " shows");
        return g;
    }

    /// <summary>Taps a uGUI Button, or a tk2d button, which sends its message with itself.</summary>
    public static void Tap(string name)
    {
        GameObject g = Showing(name);
        tk2dUIItem item = g.GetComponent<tk2dUIItem>();
        // A tk2d item is used before a Button on the same object; its target gets the item's
        // message, with the item as the argument.
        if (item != null)
            item.target.SendMessage(item.message, item);
        else if (g.GetComponent<Button>() != null)
            g.GetComponent<Button>().onClick.Invoke();
        else
            throw new InvalidOperationException(name + " is no button");
    }

    public static Dialog Shown()
    {
        // Throws while no dialog is showing, so yes and no fail with a message until a delayed
        // dialog appears.
        return Object.FindObjectsOfType<Dialog>().Last(d => d.isShow);
    }

    /// <summary>A finger down on a control at a screen point, or a held finger moved there.</summary>
    static void Touch(string[] args)
    {
        // Expects a name and two screen coordinates; with fewer words it throws an index error
        // that Main reports.
        GameObject control = Showing(args[0]);
        PointerEventData finger = new PointerEventData { position = new Vector2(Number(args[1]), Number(args[2])) };
        // OnPointerDown goes only to a control not yet held; a later touch only moves the finger,
        // and OnDrag in the next frames uses the new position.
        if (!fingers.ContainsKey(control) && control.GetComponent<IPointerDownHandler>() != null)
            control.GetComponent<IPointerDownHandler>().OnPointerDown(finger);
        fingers[control] = finger;
    }

    static void Release(GameObject control)
    {
        PointerEventData finger;
        // finger is null when the control was not held; OnPointerUp is still sent, with an empty
        // PointerEventData.
        fingers.Remove(control, out finger);
        if (control.GetComponent<IPointerUpHandler>() != null)
            control.GetComponent<IPointerUpHandler>().OnPointerUp(finger ?? new PointerEventData());
    }

    /// <summary>An object and its children, one a line: active or not, position, scale, and what it shows.</summary>
    static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        Text text = g.GetComponent<Text>();
        Image image = g.GetComponent<Image>();
        tk2dTextMesh mesh = g.GetComponent<tk2dTextMesh>();
        tk2dSprite sprite = g.GetComponent<tk2dSprite>();
        EasyFontTextMesh easy = g.GetComponent<EasyFontTextMesh>();
        string line = indent + g.name + (g.activeSelf ? " active" : " inactive") + " at " + V(t.position) + " scale " + V(t.localScale);
        if (text)
            line += ", text \"" + text.text + "\"";
        if (image)
            line += ", image " + (image.sprite ? image.sprite.name + " " : "") + C(image.color) + (image.enabled ? "" : " off");
        if (mesh)
            line += ", text \"" + mesh.shownText + "\"";
        if (sprite)
            line += ", sprite " + sprite.spriteName + " " + C(sprite.color) + " scale " + V(sprite.scale);
        if (easy)
            line += ", text \"" + easy.Text + "\"";
        Console.WriteLine(line);
        // Children follow their parent, each level indented two more spaces.
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }

    /// <summary>
    /// Uses the invariant culture, so "1.5" parses the same whatever the machine's settings.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    /// <summary>
    /// At most two decimals and no trailing zeros: 1.456 prints as 1.46 and 2 as 2.
    /// </summary>
    static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
    static string V(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }
    static string C(Color c) { return "colour (" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")"; }

    static void Status()
    {
        // run is null outside InGame, and then the clock, the camera and the car line are left
        // out.
        GameRunCtrl run = GameRunCtrl.GetSingle();
        // global:: reaches the Main type, because inside Program the name Main means the Main
        // method.
        UserData user = global::Main.Sington().GetUserData();
        Console.WriteLine("scene " + Application.loadedLevelName + (run ? ", clock " + run.ui.gameTime.text + ", camera " + run.mainCamera.nowView : "")
            + ", money " + user.money + ", oil " + user.oil + ", boost " + user.boost + ", EMP " + user.EMP + ", level " + user.nowlevel);
        if (run && run.policeCar)
            Console.WriteLine("car at " + V(run.policeCar.transform.position) + ", heading " + F(run.policeCar.transform.eulerAngles.y)
                + ", speed " + F(run.policeCar.GetComponent<Rigidbody>().velocity.magnitude));
        Console.WriteLine("unlocked levels: " + string.Join(" ", global::Main.Sington().gameData.LevelData.Where(l => l.isunlcok).Select(l => l.levelNumber)));
        Console.WriteLine("showing: " + string.Join(", ", Object.FindObjectsOfType<UITween>().Where(t => t.isShow).Select(t => t.name)));
    }
}
