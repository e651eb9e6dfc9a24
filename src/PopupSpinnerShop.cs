/*
 * Runs the spinner shop: ListData is made and filled from the SpinData CSV, the scroll snap's page
 * picks a spinner, and every page change resets the image and price label. Buying selects an owned
 * spinner, shows the level popup for a locked one, or buys it with coins.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupSpinnerShop : PageBase
{
    public List<SpinData> ListData;
    public ScrollSnap _scrollSnap;
    public bool IsShowFull;
    [SerializeField] private Image _imgSpin;
    [SerializeField] private Text _txtPrice;

    public override void Awake()
    {
        base.Awake();
        _scrollSnap.OnScrollValueChanged += UpdateItem;
    }

    public override void Show()
    {
        base.Show();
        // Going to the selected page fires OnScrollValueChanged, so opening the shop refreshes its
        // image and price.
        _scrollSnap.GoToScreen(GameData.CurrentSpinSelected);
    }

    /// <summary>
    /// Owned needs both the level reached and a price of 0; buying zeroes the price, but a price-0
    /// spinner with LevelUnlock 3 still isn't owned at level 2.
    /// </summary>
    public static bool IsOwned(SpinData spin)
    {
        return spin.LevelUnlock <= GameController.Level && spin.CoinsPrice == 0;
    }

    private void UpdateItem(int index)
    {
        var spin = GameData.Instance.ListSpins[index];
        _imgSpin.sprite = GameData.Instance.SpritesSpine[index];
        if (IsOwned(spin))
        {
            _txtPrice.text = index == GameData.CurrentSpinSelected ? "Selected" : "Owned";
        }
        else if (spin.LevelUnlock > GameController.Level)
        {
            _txtPrice.text = $"LV.{spin.LevelUnlock}";
        }
        else
        {
            _txtPrice.text = spin.CoinsPrice.ToString();
        }
    }

    public void OnButtonBuyClick()
    {
        SoundController.Instance.SoundButtonClick();
        var index = _scrollSnap.CurrentPage;
        var spin = GameData.Instance.ListSpins[index];
        if (IsOwned(spin))
        {
            GameData.CurrentSpinSelected = index;
            UpdateItem(index);
        }
        else if (spin.LevelUnlock > GameController.Level)
        {
            PopupNotEnoughLevel.LevelSelected = index;
            PageManager.Instance.PopupNotEnoughLevel.Show();
        }
        else
        {
            CheckCoinToBuy();
        }
    }

    public void CheckCoinToBuy()
    {
        var index = _scrollSnap.CurrentPage;
        var spin = GameData.Instance.ListSpins[index];
        // Exactly enough coins is enough: 500 coins buy a 500-coin spinner, leaving 0.
        if (GameData.TotalCoin >= spin.CoinsPrice)
        {
            GameData.TotalCoin -= spin.CoinsPrice;
            spin.CoinsPrice = 0;
            GameData.CurrentSpinSelected = index;
            GameData.Instance.SaveSpinData();
            UpdateItem(index);
        }
        else
        {
            PageManager.Instance.PopupNotEnoughCoin.Show();
        }
    }

    public void CreateSpins()
    {
        // One empty SpinData per CSV row; UpdateListSpinData fills them by row index, so it must
        // run after this.
        ListData = GameData.ReadDataFromCsvFile("SpinData").Select(row => new SpinData()).ToList();
    }

    public void UpdateListSpinData()
    {
        var rows = GameData.ReadDataFromCsvFile("SpinData");
        for (var i = 0; i < rows.Count; i++)
        {
            // Columns are read by position in the order assigned below, parsed with the invariant
            // culture so a dot is always the decimal mark.
            var values = rows[i].Split(',');
            ListData[i].MaxVelocity = float.Parse(values[0], CultureInfo.InvariantCulture);
            ListData[i].Coin = float.Parse(values[1], CultureInfo.InvariantCulture);
            ListData[i].TimeSkip = float.Parse(values[2], CultureInfo.InvariantCulture);
            ListData[i].MaxAddVelocity = float.Parse(values[3], CultureInfo.InvariantCulture);
            ListData[i].LevelUnlock = int.Parse(values[4]);
            ListData[i].CoinsPrice = int.Parse(values[5]);
        }
    }
}
