/// <summary>
/// GameManager's round states, in the order a match runs through them.
/// </summary>
public enum GameMode
{
    kLoadResource,
    kReset,
    kIntroView,
    kReady,
    kControlGauge,
    kAction,
    kNextMatchSelect,
    kGameOver
}
