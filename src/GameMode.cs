public enum GameMode
{
    Normal,
    Timed,
    SpeedRun,
    Demo,
    // The name the player sees for Normal mode.
    Hard = Normal
}
