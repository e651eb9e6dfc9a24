/// <summary>
/// Level-up popup: showing it requests interstitial slot 3 and pauses the game, hiding it resumes
/// play, and the shop button hides it before opening the spinner shop.
/// </summary>
public class PopupLevelUp : PageBase
{
    public void OnButtonGoToShop()
    {
        Hide();
        PageManager.Instance.SpinnerShopPopup.Show();
    }

    public override void Show()
    {
        AdmobManager.Instance.ShowFull(3);
        GameController.Instance.PauseGame();
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
        GameController.Instance.PlayGame();
    }

}
