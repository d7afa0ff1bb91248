/*
 * Drives the settings panel for sound effects, music, haptics and control type, and lays out the
 * credits and restore-purchase buttons. Each Change method flips its flag, swaps the button
 * sprite, applies the setting to its subsystem and saves it through PlayerPrefManager. Start
 * inverts each stored value before calling the matching Change method, so the flip lands back on
 * the saved value and applies it at the same time. The button handlers reuse the same Change
 * methods and then report the new value to analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour
{
    public Image sfXImage;
    public Image hapticImage;
    public Image musicImage;

    /// <summary>
    /// In the code shown, creditsAndroid, creditsIOS and hapticIOS are used for the platform
    /// layout, and controlTypeParent's first two children mark the active control type.
    /// </summary>
    public Transform creditsAndroid, creditsIOS, hapticIOS, typeAParent, typeBParent, controlTypeParent, languageParent;

    /// <summary>
    /// Each flag holds the current setting and is only changed inside its Change method, which
    /// always flips it.
    /// </summary>
    bool sfx = true, music = true, haptic = true, typeA;

    private void Start()
    {
        InitializeForSpecificPlatforms();
        // Without touch pressure support the haptic button is made non-interactive, but
        // ChangeHaptic below still applies the saved haptic value.
        if (!Input.touchPressureSupported)
        {
            hapticImage.transform.parent.GetComponent<Button>().interactable = false;
        }
        // Example: a saved music status of true sets music to false, so ChangeMusic takes its else
        // branch, sets music back to true, shows musicON and writes true back unchanged.
        sfx = !PlayerPrefManager.Instance.GetSFXStatus();
        music = !PlayerPrefManager.Instance.GetMusicStatus();
        haptic = !PlayerPrefManager.Instance.GetHapticStatus();

        ChangeSFX();
        ChangeHaptic();
        ChangeMusic();

        // Global listener volume is forced to full; the music and sound-effect flags act only
        // through the AudioManager calls made above.
        AudioListener.volume = 1f;

        typeA = PlayerPrefManager.Instance.GetControlTypeAStatus();
        // Same inversion as above: a saved type A of true becomes false here, so ChangeControlType
        // takes its else branch and selects type A.
        typeA = !typeA;
        ChangeControlType();
    }

    public void InitializeForSpecificPlatforms()
    {
        creditsIOS.gameObject.SetActive(false);
        hapticIOS.gameObject.SetActive(false);

        creditsAndroid.gameObject.SetActive(true);

        // Expects a child named RestorePurchase under the haptic button's parent; if none is
        // found, Find returns null and reading its position throws.
        Transform restorePurchaseButton = hapticImage.transform.parent.parent.Find("RestorePurchase");
        // Android credits take the restore button's old position, and the restore button moves
        // into the slot left by the hidden iOS haptic entry.
        creditsAndroid.position = restorePurchaseButton.position;
        restorePurchaseButton.position = hapticIOS.position;
    }

    void ChangeMusic()
    {
        if (music)
        {
            musicImage.sprite = SpriteControllerScript.Instance.musicOFF;
            music = false;
        }
        else 
        {
            musicImage.sprite = SpriteControllerScript.Instance.musicON;
            music = true;
        }
        // AudioManager receives the inverse of the new flag, so a music value of true passes
        // false.
        AudioManager.Instance.ToggleMusic(!music);
        PlayerPrefManager.Instance.SetMusicStatus(music);
    }

    void ChangeSFX()
    {
        if (sfx)
        {
            sfXImage.sprite = SpriteControllerScript.Instance.sfxOFF;
            sfx = false;
        }
        else 
        {
            sfXImage.sprite = SpriteControllerScript.Instance.sfxOn;
            sfx = true;
        }
        // As with music, ToggleSFX is passed the inverse of the new sfx flag.
        AudioManager.Instance.ToggleSFX(!sfx);
        PlayerPrefManager.Instance.SetSFXStatus(sfx);
    }

    void ChangeHaptic()
    {
        if (haptic)
        {
            // Haptics are applied only by setting HapticUtilityScript's toggle; this method makes
            // no AudioManager call.
            HapticUtilityScript.Instance.toggle = false;
            hapticImage.sprite = SpriteControllerScript.Instance.hapticOFF;
            haptic = false;
        }
        else
        {
            HapticUtilityScript.Instance.toggle = true;
            hapticImage.sprite = SpriteControllerScript.Instance.hapticON;
            haptic = true;
        }
        PlayerPrefManager.Instance.SetHapticStatus(haptic);
    }

    public void SFXButtonClick()
    {
        ChangeSFX();
        UIScript.Instance.OnButtonTap();
        // Analytics receive the value after the flip, which is the setting now in effect.
        AnalayticsManagerScript.Instance.BooleanEvent("SFX", sfx);
    }

    public void MusicButtonClick()
    {
        UIScript.Instance.OnButtonTap();
        ChangeMusic();
        AnalayticsManagerScript.Instance.BooleanEvent("Music", music);
    }

    public void CreditsClick()
    {
        AnalayticsManagerScript.Instance.ClickEvent("Credits");
        TweenAnimations.Instance.BlackScreenAndFade(-1f);
        UIScript.Instance.OnButtonTap();

        HomeScreenScript.Instance.ShowCreditsScreen();
    }

    public void LanguageSelectionClick()
    {
        TweenAnimations.Instance.BlackScreenAndFade(-1f);
        UIScript.Instance.OnButtonTap();

        HomeScreenScript.Instance.ShowLanguageSelectionScreen();
        // The Android back handler is told the language screen is showing; BackFromLanguageClick
        // does not change this value.
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Language;
    }

    public void BackFromLanguageClick()
    {
        TweenAnimations.Instance.BlackScreenAndFade(-1f);
        UIScript.Instance.OnButtonTap();

        HomeScreenScript.Instance.BackFromLanguageSelectionScreen();
    }

    public void RestorePurchaseButtonClick()
    {
        UIScript.Instance.OnButtonTap();

        GameManager.Instance.iAPManager.RestorePurchases();
    }

    public void HapticButtonClick()
    {
        ChangeHaptic();
        UIScript.Instance.OnButtonTap();
        AnalayticsManagerScript.Instance.BooleanEvent("Haptic", haptic);
    }

    public void ChangeControlTypeClick()
    {
        UIScript.Instance.OnButtonTap();
        ChangeControlType();
        AnalayticsManagerScript.Instance.ControlTypeChangeEvent(typeA);
    }

    private void ChangeControlType()
    {
        // The branch is chosen by the current value, so a type A player switches to B and the
        // reverse; the new value is saved in both branches.
        if (typeA)
        {
            InputScript.Instance.SetControlTypeB();
            // Child 0 is shown for type A and child 1 for type B, with exactly one of them active.
            controlTypeParent.GetChild(0).gameObject.SetActive(false);
            controlTypeParent.GetChild(1).gameObject.SetActive(true);
            typeA = false;
            PlayerPrefManager.Instance.SetControlTypeAStatus(typeA);
        }
        else
        {
            InputScript.Instance.SetControlTypeA();
            controlTypeParent.GetChild(0).gameObject.SetActive(true);
            controlTypeParent.GetChild(1).gameObject.SetActive(false);
            typeA = true;
            PlayerPrefManager.Instance.SetControlTypeAStatus(typeA);
        }
    }
}
