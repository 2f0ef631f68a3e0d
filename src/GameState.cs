/// <summary>
/// Ten game states, which UISuccess and UITryUse set and compare.
/// </summary>
public enum GameState
{
    GamePlay,
    GamePasue,
    GameOver,
    GameStart,
    GameResume,
    GameRevive,
    GameIdle,
    GameTutorial,
    LevelComplete,
    LevelFailed,
}
