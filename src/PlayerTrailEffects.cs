using UnityEngine;

/// <summary>
/// On the player: the object holding its trail and particles, which follows the player.
/// </summary>
public class PlayerTrailEffects : MonoBehaviour
{
    public Transform playerTrailEffectsParent;

    void LateUpdate()
    {
        playerTrailEffectsParent.position = transform.position;
    }
}
