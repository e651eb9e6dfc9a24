/*
 * Coin pack button: a click starts a consumable purchase of the product key found at KeyIndex in
 * UnityIapKey.CoinsKey.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ItemShopCoin : MonoBehaviour
{
    public int KeyIndex;

    public int CoinValue;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            UnityIap.Instance.BuyConsumable(UnityIapKey.CoinsKey[KeyIndex]);
        });
    }
}
