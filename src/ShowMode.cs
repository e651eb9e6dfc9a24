/// <summary>
/// Page appearance mode; Scene gives ZoomOut to types named with Popup, else PopIn.
/// </summary>
public enum ShowMode
{
    PopIn,
    ZoomOut
}
