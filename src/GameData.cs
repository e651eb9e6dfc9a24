/*
 * Keeps persisted player data in PlayerPrefs: the coin total under M1, the selected spin index
 * under M2, and the spin list as JSON under M9. It credits in-app purchases, adding coins for a
 * coin product or turning ads off for the remove-ads product. It also provides editor context-menu
 * helpers for rebuilding and sorting spin data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class GameData : MonoBehaviour {
    public static GameData Instance = null;
    public static Action OnTotalCoinChanged;

    private static int _totalCoin;

    public static int TotalCoin
    {
        get
        {
            return PlayerPrefs.GetInt("M1");
        }
        set
        {
            PlayerPrefs.SetInt("M1", value);
            if (OnTotalCoinChanged != null)
            {
                OnTotalCoinChanged();
            }
        }
    }
    
    public static int CurrentSpinSelected
    {
        get
        {
            return PlayerPrefs.GetInt("M2");
        }
        set
        {
            PlayerPrefs.SetInt("M2", value);
        }
    }
    
    public List<SpinData> ListSpins;

    public List<Sprite> SpritesSpine;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UnityIap.Instance.OnPurchasingComplete += OnPurchasingComplete;
        LoadSpinData();
    }

    public void OnButtonRemoveAdsClick()
    {
        UnityIap.Instance.BuyNonConsumable("com.fidgetspinner.figet.spinnyfidget.figetspinner.fingerspinner.removeads");
    }

    void OnPurchasingComplete(string key)
    {
        var i = 0;
        // CoinsKey and CoinsValue are read as parallel lists: the index of the first matching key
        // selects the coin amount, and returning there skips the remove-ads check.
        foreach (var id in UnityIapKey.CoinsKey)
        {
            if (id == key)
            {
                TotalCoin += UnityIapKey.CoinsValue[i];
                return;
            }

            i++;
        }

        if (key == "com.fidgetspinner.figet.spinnyfidget.figetspinner.fingerspinner.removeads")
        {
            AdmobManager.IsRemoveAds = true;
            AdmobManager.Instance.HideBanner();
        }
    }

    public static List<string> ReadDataFromCsvFile(string fileName)
    {
        string path = Application.dataPath + "/Game/Datas/";
        var list = File.ReadAllLines(path + fileName + ".csv").ToList();
        // Drops the first line, treated as the CSV header.
        list.RemoveAt(0);
        return list;
    }

    public void SaveSpinData()
    {
        var json = JsonHelper.ToJson(ListSpins);
        PlayerPrefs.SetString("M9", json);
    }

    public void LoadSpinData()
    {
        var json = PlayerPrefs.GetString("M9", string.Empty);
        // With nothing saved, ListSpins refers to the shop popup's own list object rather than a
        // copy.
        if (json == string.Empty)
        {
            ListSpins = PageManager.Instance.SpinnerShopPopup.ListData;
        }
        else
        {
            ListSpins = JsonHelper.FromJson<SpinData>(json);
        }
    }

    [ContextMenu("Update list data")]
    public void UpdateListSpinData()
    {
        var s = FindObjectOfType<PageManager>().SpinnerShopPopup;
        s.CreateSpins();
        // The popup is active only around UpdateListSpinData and is deactivated again afterwards.
        s.gameObject.SetActive(true);
        s.UpdateListSpinData();
        s.gameObject.SetActive(false);
    }

    public static bool IsTryNewSpin;
    [ContextMenu("OrderSpin")]
    public void OrderSpin()
    {
        // Sorts by the number left after removing every 'a' from each sprite name, so a12 becomes
        // 12. A name that leaves a non-integer throws FormatException.
        SpritesSpine =
            SpritesSpine.OrderBy(s => int.Parse(s.name.Replace("a", string.Empty))).ToList();
    }
}
