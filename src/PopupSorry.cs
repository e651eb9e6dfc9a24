/// <summary>
/// A page type adding no members, so it behaves as PageBase.
/// </summary>
public class PopupSorry : PageBase
{
}
