/// <summary>
/// Settings page that inherits all its behaviour from PageBase unchanged.
/// </summary>
public class SettingPopup : PageBase
{
}
