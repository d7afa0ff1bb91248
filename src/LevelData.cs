using UnityEngine;

/// <summary>
/// On each level prefab: where the player starts, how many stars the level holds and, for Cruel
/// mode, the seconds the countdown starts from.
/// </summary>
public class LevelData : MonoBehaviour
{
    public Vector2 playerResetPos;
    public int totalCoins = 3;
    public float timerToBeat;
}
