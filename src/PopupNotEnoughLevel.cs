/*
 * Handles a spinner locked by level, picked by the static LevelSelected index into
 * GameData.Instance.ListSpins. Unlocking sets that entry's LevelUnlock to 0, and each handler
 * saves spin data as its last step.
 */
using UnityEngine;

public class PopupNotEnoughLevel : PageBase
{
    public static int LevelSelected;
    public PopupCoinShop CoinShopPopup;
    public void OnButtonUnlockClick()
    {
        Hide();
        // With coins covering the price, the purchase passes to the spinner shop; otherwise a
        // ready rewarded ad is shown and the level lock is cleared.
        if (GameData.TotalCoin >= GameData.Instance.ListSpins[LevelSelected].CoinsPrice)
        {
            Hide();
            PageManager.Instance.SpinnerShopPopup.CheckCoinToBuy();
        }
        else
        {
            if (AdmobManager.Instance.GetRewardedUnityAdsReady())
            {
                AdmobManager.Instance.ShowRewardedAds();

                GameData.Instance.ListSpins[LevelSelected].LevelUnlock = 0;
            }
        }
        GameData.Instance.SaveSpinData();
    }
    public void OnButtonCloseClick()
    {
        Hide();
    }
    public void OnButtonUnlockCoinClick()
    {
        // Needs the price plus 500, so a 1000-coin spinner requires 1500; the 500 is deducted here
        // before the shop's buy check.
        if (GameData.TotalCoin >= GameData.Instance.ListSpins[LevelSelected].CoinsPrice + 500)
        {
            GameData.Instance.ListSpins[LevelSelected].LevelUnlock = 0;
            Hide();
            GameData.TotalCoin = GameData.TotalCoin - 500;
            PageManager.Instance.SpinnerShopPopup.CheckCoinToBuy();
        }
        else
        {
            CoinShopPopup.Show();
        }
        GameData.Instance.SaveSpinData();
    }
}
