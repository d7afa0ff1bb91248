/*
 * Holds the on and off sprites for the sound-effect, music and haptic toggles, reachable through
 * an Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteControllerScript : MonoBehaviour
{
    public Sprite sfxOn, sfxOFF, musicON, musicOFF;
    public Sprite hapticON, hapticOFF;

    public static SpriteControllerScript Instance;

    private void Awake()
    {
        Instance = this;
    }
}
