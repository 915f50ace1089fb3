using UnityEngine;
using System;

/// <summary>
/// A UI element. RectElement is its place on the screen in pixels, from the top left. Nothing is
/// drawn: the text, image and rectangle are what a screen shows.
/// </summary>
public class UIBase : MonoBehaviour
{
    public Rect RectElement;
}

[Serializable]
public class UIData
{
    public string Text;
    public Texture2D Image;
}
