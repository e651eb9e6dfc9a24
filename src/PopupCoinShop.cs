/// <summary>
/// Coin shop page with no behaviour beyond what PageBase gives.
/// </summary>
public class PopupCoinShop : PageBase
{
}
