/// <summary>
/// A page type that adds nothing to PageBase; everything is inherited.
/// </summary>
public class MoreGamePage : PageBase
{
}
