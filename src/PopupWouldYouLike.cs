/// <summary>
/// An empty PageBase subclass; shows and hides only as PageBase does.
/// </summary>
public class PopupWouldYouLike : PageBase
{
}
