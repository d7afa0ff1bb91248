/// <summary>
/// (int)type is the slot of the saved speed-run records and game-service IDs: 1 to 3 the chapters,
/// 4 the whole game.
/// </summary>
public enum SpeedRunType
{
    None,
    Chap1 = 1,
    Chap2 = 2,
    Chap3 = 3,
    Full = 4
}
