/*
 * Per-spinner speed, reward and unlock terms, filled from SpinData CSV rows.
 */
using System;

[Serializable]
public class SpinData
{
    public float MaxVelocity;
    public float Coin;
    public float TimeSkip;
    public float MaxAddVelocity;
    public int LevelUnlock;
    public int CoinsPrice;
}
