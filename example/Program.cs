// The start: a console program that plays the engine's part. It builds the game's scenes, runs
// frames, stands in for the physics engine's EMP triggers, and turns typed commands, one a line,
// into the taps and events that the engine would deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public const float EmpRadius = 20;
    static string shownScene = "";
    static List<KeyValuePair<EMP, Collider>> inside = new List<KeyValuePair<EMP, Collider>>();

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
        { "wait", a => Run(float.Parse(a, CultureInfo.InvariantCulture)) },
        { "status", a => Status() },
    };

    public static void Main()
    {
        Host.print = Console.WriteLine;
        Scenes.Register();
        Application.LoadLevel("Garage");
        Run(0.2f);
        for (string line; (line = Console.ReadLine()) != null; )
        {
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
                Run(Host.frameTime);
            }
            catch (Exception e)
            {
                Console.WriteLine("cannot '" + line + "' here: " + e.Message);
            }
        }
    }

    /// <summary>Runs frames for some seconds, with the EMP triggers, and tells each scene change.</summary>
    public static void Run(float seconds)
    {
        Host.Run(seconds, delegate
        {
            Triggers();
            if (Application.loadedLevelName != shownScene)
                Console.WriteLine("Scene: " + (shownScene = Application.loadedLevelName));
        });
    }

    /// <summary>The physics engine's part: a collider within an EMP's radius enters its trigger.</summary>
    static void Triggers()
    {
        inside.RemoveAll(p => p.Key == null || p.Value == null);
        foreach (EMP emp in Object.FindObjectsOfType<EMP>())
            foreach (Collider other in Object.FindObjectsOfType<Collider>())
            {
                KeyValuePair<EMP, Collider> pair = new KeyValuePair<EMP, Collider>(emp, other);
                bool near = Vector3.Distance(emp.transform.position, other.transform.position) < EmpRadius;
                if (near == inside.Contains(pair))
                    continue;
                if (near)
                    inside.Add(pair);
                else
                    inside.Remove(pair);
                emp.SendMessage(near ? "OnTriggerEnter" : "OnTriggerExit", other);
            }
    }

    public static void Tap(string name)
    {
        GameObject button = GameObject.Find(name);
        if (button == null)
            throw new InvalidOperationException("no " + name + " button shows");
        button.GetComponent<Button>().onClick.Invoke();
    }

    static void Status()
    {
        GameRunCtrl run = GameRunCtrl.GetSingle();
        UserData user = global::Main.Sington().GetUserData();
        Console.WriteLine("scene " + Application.loadedLevelName + (run ? ", clock " + run.ui.gameTime.text + ", camera " + run.mainCamera.nowView : "")
            + ", money " + user.money + ", oil " + user.oil + ", boost " + user.boost + ", EMP " + user.EMP + ", level " + user.nowlevel);
        Console.WriteLine("unlocked levels: " + string.Join(" ", global::Main.Sington().gameData.LevelData.Where(l => l.isunlcok).Select(l => l.levelNumber)));
        Console.WriteLine("showing: " + string.Join(", ", Object.FindObjectsOfType<UITween>().Where(t => t.isShow).Select(t => t.name)));
    }
}
