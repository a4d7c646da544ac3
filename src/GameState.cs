/// <summary>
/// The three round phases that Controller.State reports in the status line.
/// </summary>
public enum GameState
{
    Ready,
    Playing,
    GameOver
}
