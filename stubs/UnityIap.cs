// Stand-in for the Unity IAP store: every purchase answers unpaid and never completes.
using System;
using UnityEngine;

public class UnityIap : MonoBehaviour
{
    public static UnityIap Instance;
    public Action<string> OnPurchasingComplete;

    private void Awake()
    {
        Instance = this;
    }

    public void BuyConsumable(string productId)
    {
        Console.WriteLine("Store: " + productId + " unpaid, the purchase does not complete");
    }

    public void BuyNonConsumable(string productId)
    {
        BuyConsumable(productId);
    }
}
