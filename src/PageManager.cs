/*
 * Scene-wide UI hub. It holds references to the pages and popups, exposes itself through the
 * static Instance, and in Awake sets the starting screen so that, of the pages it touches, only
 * the home page is visible. It keeps the TotalCoin label matched to GameData through
 * OnTotalCoinChanged and logs an open event to Firebase analytics in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageManager : MonoBehaviour
{
    public static PageManager Instance;
    public HomePage HomePage;
    public GamePage GamePage;
    public SettingPopup SettingPopup;
    public FinishPopup FinishPopup;
    public PopupBonus BonusPopup;
    public PopupRate RatePopup;
    public PopupCoinShop CoinShopPopup;
    public PopupSpinnerShop SpinnerShopPopup;
    public PausePopup PausePopup;
    public PopupThanks PopupThanks;
    public PopupSorry PopupSorry;
    public PopupNotEnoughCoin PopupNotEnoughCoin;
    public PopupWouldYouLike PopupWouldYouLike;
    public PopupLevelUp PopupLevelUp;
    public PopupNotEnoughLevel PopupNotEnoughLevel;
    public MoreGamePage MoreGamePage;
    public PopupTrySpin PopupTrySpin;
    public PopupQuit PopupQuit;
    public GameObject ObjTotalCoin;
    public GameObject IapLoading;
    public Text TotalCoin;
    void Awake()
    {
        Instance = this;
        HomePage.gameObject.SetActive(true);
        GamePage.gameObject.SetActive(false);
        SettingPopup.gameObject.SetActive(false);
        FinishPopup.gameObject.SetActive(false);
        // The coin counter starts hidden; HomePage turns it on when it hides and off when it
        // shows.
        ObjTotalCoin.SetActive(false);
        TotalCoin.text = GameData.TotalCoin.ToString();
        GameData.OnTotalCoinChanged += () =>
        {
            TotalCoin.text = GameData.TotalCoin.ToString();
        };
    }
    void Start()
    {
        FirebaseAnalytiaManager.Instance.LogOpen("Open game");
    }

    public void OnButtonMorecoinClick()
    {
        SoundController.Instance.SoundButtonClick();
        // Skips Show when the coin shop is already open, so its entry animation is not restarted.
        if (!CoinShopPopup.gameObject.activeInHierarchy)
            CoinShopPopup.Show();
    }

    public void StartShowAutoAds()
    {

    }
    public void ShowAds()
    {

    }
    public void StopAutoShowAds()
    {

    }
}
