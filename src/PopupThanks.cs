/// <summary>
/// A page type with no members of its own beyond PageBase.
/// </summary>
public class PopupThanks : PageBase
{
}
