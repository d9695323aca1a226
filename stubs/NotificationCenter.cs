// Stand-in for NotificationCenter: observers by name; a post sends that message to each live observer.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();
    public List<KeyValuePair<string, Component>> observers = new List<KeyValuePair<string, Component>>();

    static NotificationCenter()
    {
        // The test host's reset forgets every observer; the hook belongs to the host, not to the
        // notification center.
        Host.OnReset += () => DefaultCenter.observers.Clear();
    }

    public void AddObserver(Component observer, string name)
    {
        KeyValuePair<string, Component> o = new KeyValuePair<string, Component>(name, observer);
        if (!observers.Contains(o))
            observers.Add(o);
    }

    public void PostNotification(Component sender, string name)
    {
        observers.RemoveAll(o => o.Value == null);
        foreach (KeyValuePair<string, Component> o in observers.ToArray())
            if (o.Key == name)
                o.Value.SendMessage(name, sender);
    }
}
