using UnityEngine;

/// <summary>
/// A panel on the screen.
/// </summary>
public class UIPanel : UIBase
{
    // The point is the mouse's, from the bottom left, as Input gives it.
    public bool ClickIsContains(Vector3 point)
    {
        return RectElement.Contains(new Vector2(point.x, Screen.height - point.y));
    }
}
