/// <summary>
/// An image on the screen.
/// </summary>
public class UIDrawTexture : UIBase
{
    public UIData UI_Data = new UIData();
}
