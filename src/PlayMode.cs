/// <summary>
/// The kinds of game a player can start, one value per mode.
/// </summary>
public enum PlayMode
{
    Survival,
    TimedSpin,
    FreeSpin,
    Toss
}
