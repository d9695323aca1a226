using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on the example's scenes, afresh, and runs frames as the start does.</summary>
public static class Play
{
    public static void Fresh()
    {
        Host.Reset();
        TimeManager.scale = 1;
        HelpDescription.showTime = 0;
        Scenes.Register();
    }

    public static void Load(string scene, float seconds = 0.1f)
    {
        Application.LoadLevel(scene);
        Program.Run(seconds);
    }

    public static GameRunCtrl Chase(int level = 1)
    {
        Fresh();
        User.nowlevel = level;
        Load("InGame");
        return GameRunCtrl.GetSingle();
    }

    public static UserData User { get { return Main.Sington().GetUserData(); } }

    public static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }
}

/// <summary>Hears the notifications that the game posts and that no script of its own observes.</summary>
public class Listener : MonoBehaviour
{
    public List<string> heard = new List<string>();

    public static Listener On(params string[] names)
    {
        Listener listener = new GameObject("Listener").AddComponent<Listener>();
        foreach (string name in names)
            NotificationCenter.DefaultCenter.AddObserver(listener, name);
        return listener;
    }

    void HideControl() { heard.Add("HideControl"); }
    void FreashCtrl() { heard.Add("FreashCtrl"); }
    void FreshNumberState() { heard.Add("FreshNumberState"); }
}
