/// <summary>
/// A line of text on the screen.
/// </summary>
public class UILabel : UIBase
{
    public UIData UI_Data = new UIData();
}
