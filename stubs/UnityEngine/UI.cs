// Stands in for the Unity engine's UI: only the members the game's scripts call.
using System;

namespace UnityEngine.UI;

public class Image : Component
{
    public Sprite sprite;
    public Color color = new Color(1, 1, 1, 1);
}

public class Text : Component
{
    public string text = "";
    public Color color = new Color(1, 1, 1, 1);
}

public class Button : Behaviour
{
    public Action onClick;
}
