// Stand-in for 2D Toolkit (tk2d) and EasyFontTextMesh: components that hold what the scripts set.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public Vector3 scale = Vector3.one;
    public string spriteName;

    public void SetSprite(string name) => spriteName = name;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public string shownText;

    public void Commit() => shownText = text;
}

public class tk2dTiledSprite : MonoBehaviour
{
    public Vector2 dimensions;
}

// A tk2d button: a click sends message, with this item, to target.
public class tk2dUIItem : MonoBehaviour
{
    public GameObject target;
    public string message;
}

public class tk2dUIScrollableArea : MonoBehaviour { }

public class tk2dUIScrollbar : MonoBehaviour { }

public class EasyFontTextMesh : MonoBehaviour
{
    public string Text;
}
