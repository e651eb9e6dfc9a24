/// <summary>
/// Game states; tests show a timed game going from Timeout to Finish.
/// </summary>
public enum GameState
{
    Waitting,
    Stoped,
    Running,
    Pause,
    Timeout,
    Finish
}
