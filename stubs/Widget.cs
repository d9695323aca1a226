// Stand-in for eeGames widgets: widgets registered by name, pushed live or made from their prefab.
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    // From 1, so a widget whose Id was never set (0) is found by no name.
    public enum WidgetName { ShopPanle = 1, ShopPanle2 }

    public class Widget : MonoBehaviour
    {
        public WidgetName Id;

        protected virtual void Awake() => WidgetManager.Instance.Register(this);

        public void DestroyWidget() => WidgetManager.Instance.widgets.Remove(this);
    }

    public class WidgetManager
    {
        public static readonly WidgetManager Instance = new WidgetManager();
        public List<Widget> widgets = new List<Widget>();

        static WidgetManager()
        {
            Host.OnReset += () => Instance.widgets.Clear();
        }

        public void Register(Widget w)
        {
            widgets.Remove(w);
            widgets.Add(w);
        }

        // Activates the live widget of that name, else an instance of the prefab at Resources path
        // name. The flags are taken as the callers pass them and not used here.
        public void Push(WidgetName name, bool show, bool flag2 = false, bool flag3 = false, bool flag4 = false)
        {
            Widget w = GetWidget(name);
            if (w == null)
            {
                GameObject prefab = Resources.Load(name.ToString()) as GameObject;
                w = prefab == null ? null : ((GameObject)Object.Instantiate(prefab)).GetComponent<Widget>();
                if (w == null)
                {
                    Debug.Log("WidgetManager: no widget prefab " + name);
                    return;
                }
                w.Id = name;
                Register(w);
            }
            w.gameObject.SetActive(true);
        }

        public Widget GetWidget(WidgetName name)
        {
            widgets.RemoveAll(w => w == null);
            return widgets.Find(w => w.Id == name);
        }
    }
}
