/// <summary>
/// Coin packs: each CoinsKey product id pairs by index with the coin amount in CoinsValue, so keep
/// both arrays the same length.
/// </summary>
public static class UnityIapKey
{
    public static string[] CoinsKey =
    {
        "com.fidgetspinner.figet.spinnyfidget.figetspinner.fingerspinner.coins1000",
        "com.fidgetspinner.figet.spinnyfidget.figetspinner.fingerspinner.coins5000",
        "com.fidgetspinner.figet.spinnyfidget.figetspinner.fingerspinner.coins12000"
    };

    public static int[] CoinsValue = { 1000, 5000, 12000 };
}
