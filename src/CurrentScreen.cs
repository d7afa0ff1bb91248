/// <summary>
/// The screen the back key acts on; see AndroidBackHandlerScript.
/// </summary>
public enum CurrentScreen
{
    Home,
    Settings,
    Credits,
    Language,
    Chapter,
    Level,
    Lives,
    Premium,
    Pause,
    Game,
    LevelCompletion,
    ChapterCompletion,
    GameCompletion,
    SpeedRunCompletion,
    SpeedRunQuitScreen
}
