/*
 * Popup for too few coins, offering the coin shop, a rewarded video or a close button.
 */
using com.cyborgAssets.inspectorButtonPro;
using UnityEngine;

public class PopupNotEnoughCoin : PageBase
{
    public int CoinValue;
    public override void Show()
    {
        // Integer division raises the offer every five levels: level 4 gives 200, and level 12
        // gives 200 + 2 * 20 = 240.
        CoinValue = 200 + GameController.Level / 5 * 20;
        base.Show();
    }
    public void OnButtonCoinShopClick()
    {
        SoundController.Instance.SoundButtonClick();
        Hide();
        PageManager.Instance.CoinShopPopup.Show();
    }
    public void OnButtonVideoClick()
    {
        AdmobManager.Instance.ShowRewardedAds();
    }
    public void OnButtonCloseClick()
    {
        SoundController.Instance.SoundButtonClick();
        Hide();
    }
}
