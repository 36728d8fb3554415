/// <summary>
/// The game runs in one of two states: play or pause.
/// </summary>
public enum GameState
{
    Play,
    Pause
}
