/*
 * Holds twelve hard-coded string tables for the game's user-facing text and pushes the selected
 * table onto the scene's UI. Awake publishes the component through the static Instance, fills the
 * tables with Initialize and caches the "freeIn" entry for the current languageIndex. Initialize
 * must run before any lookup, because every table slot is null until then. ChangeGameLanguage
 * switches languageIndex and rewrites Text components reached through GameManager,
 * HomeScreenScript, UIScript and ColorsScript. It then refreshes the public message strings and
 * freeInText, reports the language name to analytics and stores the index through
 * PlayerPrefManager, while the Get methods let other code read single entries on demand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity does not order Awake calls between different scripts unless an execution order is set, so
/// a script that reads LanguageManagerScript.Instance in its own Awake may run before this
/// component has assigned it.
/// </summary>
public class LanguageManagerScript : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake and null before that, so member access through it from earlier code throws
    /// NullReferenceException; with several components alive, it points at whichever one woke last.
    /// </summary>
    public static LanguageManagerScript Instance;
    /// <summary>
    /// Twelve slots indexed by languageIndex, each mapping a text key such as "play" or "chapter"
    /// to that language's string. The array exists as soon as the object does, but every slot stays
    /// null until Initialize assigns it. Indexing a table with a key it lacks throws
    /// KeyNotFoundException rather than returning a default.
    /// </summary>
    private Dictionary<string, string>[] languages = new Dictionary<string, string>[12];

    /// <summary>
    /// Selects the table in languages, so valid values are 0 to 11. Because it is public, the
    /// Inspector value is what Awake uses for its first freeInText lookup. ChangeGameLanguage
    /// assigns it before any lookup, so an out-of-range argument leaves this field holding that
    /// value when the IndexOutOfRangeException is thrown.
    /// </summary>
    public int languageIndex = 0;
    /// <summary>
    /// Cached copy of the "freeIn" entry, refreshed in Awake and near the end of
    /// ChangeGameLanguage. GetFreeInText returns this cache instead of doing a lookup, so it
    /// reflects the table that was active at the last refresh.
    /// </summary>
    private string freeInText;

    /// <summary>
    /// These public message strings are filled only by ChangeGameLanguage. Awake does not set them,
    /// so until the first ChangeGameLanguage call they hold whatever was serialized on the
    /// component. Other scripts read the fields directly rather than through a getter.
    /// </summary>
    public string gameServiceString;
    public string gameCenterString;
    public string playerNotSignedInString;
    public string okString;
    public string adUnavailableString;
    public string tryAgainString;
    public string itemAlreadyPurchasedString;
    public string restoreForFreeString;
    public string unableToPurchaseString;
    public string successString;
    public string purchaseRestoredString;
    public string oopsString;
    public string purchaseNotFoundString;
    public string restoreFailedString;
    public string enableCheckPointString;
    public string skipLevelString;
    public string notificationString;

    /// <summary>
    /// Keeps a fixed order. Instance is published first, Initialize then fills all twelve tables,
    /// and only after that is freeInText looked up. Swapping the last two steps would index a null
    /// slot and throw.
    /// </summary>
    void Awake()
    {
        // Overwrites any earlier value, so if two of these components exist, the one whose Awake
        // ran last is the one other scripts talk to.
        Instance = this;
        // Initialize is private and called only here, so the tables are built once per component
        // instance.
        Initialize();
        // Uses the Inspector value of languageIndex; with the default 0 this caches "Free In". No
        // UI label is written here, so scene text stays as authored until ChangeGameLanguage is
        // called.
        freeInText = languages[languageIndex]["freeIn"];
    }

    /// <summary>
    /// Makes index the active table and rewrites every label below from it. The paths are fixed:
    /// GetChild depends on sibling order and Find on a child's name, so reordering or renaming
    /// objects sends strings to the wrong label or makes the chain throw. If a Text component is
    /// missing, GetComponent returns null and the assignment throws. Any exception stops the method
    /// partway and leaves the later labels, cached strings, analytics and saved index unchanged.
    /// For example, ChangeGameLanguage(2) puts "Spielen" on the home play button and saves 2.
    /// </summary>
    public void ChangeGameLanguage(int index)
    {
        // Assigned before any lookup, so every languages[languageIndex] below reads the new table.
        // There is no range check, so an index outside 0 to 11 throws at the very next lookup,
        // before any label changes.
        languageIndex = index;

        // Child 0 of each home button is taken to hold its caption Text. "play" is also written to
        // the speed-run start button and to the level-selection SpeedRun panel further down, so a
        // change to that key shows in all three places.
        GameManager.Instance.homeAnimCanvas.homePlay.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["play"];
        GameManager.Instance.homeAnimCanvas.settingsMoreGames.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["moreGames"];
        // The on-screen controls caption is written twice from "onscreencontrols": once on the
        // disable text object itself, and once at child 1 of child 0 under the control border.
        GameManager.Instance.homeAnimCanvas.settingsControlDisableText.GetComponent<Text>().text = languages[languageIndex]["onscreencontrols"];
        GameManager.Instance.homeAnimCanvas.settingsControlBorder.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = languages[languageIndex]["onscreencontrols"];
        // The settings screen shows the table's own "Name" entry, which is the same value later
        // sent to analytics, e.g. "Deutsche" for index 2.
        UIScript.Instance.languageTextInSettings.text = languages[languageIndex]["Name"];

        // All three chapter buttons receive the same "chapter" word, and no chapter number is
        // appended here.
        GameManager.Instance.homeAnimCanvas.chapter1.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["chapter"];
        GameManager.Instance.homeAnimCanvas.chapter2.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["chapter"];
        GameManager.Instance.homeAnimCanvas.chapter3.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["chapter"];
        // The fourth chapter-style button is labelled with "speedrun", the same key used for the
        // speed-run start title and the third mode button on the level-selection screen.
        GameManager.Instance.homeAnimCanvas.chapterSpeed.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["speedrun"];

        // The speed-run start screen texts are direct Text references on homeAnimCanvas, so they
        // need no hierarchy path, unlike the button captions reached through GetChild(0).
        GameManager.Instance.homeAnimCanvas.speedStartTitle.text = languages[languageIndex]["speedrun"];
        GameManager.Instance.homeAnimCanvas.speedStartSubTitle.text = languages[languageIndex]["speedruntitle"];
        GameManager.Instance.homeAnimCanvas.speedStartBestText.text = languages[languageIndex]["best"];
        GameManager.Instance.homeAnimCanvas.speedStartDeathText.text = languages[languageIndex]["death"];
        GameManager.Instance.homeAnimCanvas.speedStartStarsText.text = languages[languageIndex]["stars"];
        GameManager.Instance.homeAnimCanvas.speedStartPlay.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["play"];

        // Child 0 of the level-selection screen receives "hardTitle" here.
        // GetLevelSelectionTitleText returns that same string for GameMode.Hard and other titles
        // for the other modes, so callers can switch this label by mode.
        HomeScreenScript.Instance.LevelSelectionScreen.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["hardTitle"];
        // Under child 2 of the level-selection screen, children 0, 1 and 2 are paired in that
        // order with "hard", "cruel" and "speedrun", each caption sitting at child 1 of its
        // button.
        HomeScreenScript.Instance.LevelSelectionScreen.GetChild(2).GetChild(0).GetChild(1).GetComponent<Text>().text = languages[languageIndex]["hard"];
        HomeScreenScript.Instance.LevelSelectionScreen.GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().text = languages[languageIndex]["cruel"];
        HomeScreenScript.Instance.LevelSelectionScreen.GetChild(2).GetChild(2).GetChild(1).GetComponent<Text>().text = languages[languageIndex]["speedrun"];

        // Find("SpeedRun") looks by name among the direct children of LevelSelectionScreen. Child
        // 1 of that panel holds four entries whose child 0 Text receives "best", "death", "stars"
        // and "play" in sibling order. If no child has that name, Find returns null and the
        // chained GetChild throws.
        HomeScreenScript.Instance.LevelSelectionScreen.Find("SpeedRun").GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = languages[languageIndex]["best"];
        HomeScreenScript.Instance.LevelSelectionScreen.Find("SpeedRun").GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().text = languages[languageIndex]["death"];
        HomeScreenScript.Instance.LevelSelectionScreen.Find("SpeedRun").GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>().text = languages[languageIndex]["stars"];
        HomeScreenScript.Instance.LevelSelectionScreen.Find("SpeedRun").GetChild(1).GetChild(3).GetChild(0).GetComponent<Text>().text = languages[languageIndex]["play"];

        // The translated word is followed by a fixed suffix: a newline, then Unity rich-text size
        // 60 around " 10~". The suffix is identical for every language. It renders as sized text
        // only when the Text component has rich text enabled; otherwise the tags show literally.
        GameManager.Instance.homeAnimCanvas.livesFree.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["free"] + "\n<size=60> 10~</size>";
        // Uses the same layout as the free button, with "watchAd" and the fixed " 25~" suffix
        // inside the size tag. With index 0 the caption is "Watch Ad", a line break, then the
        // sized suffix.
        GameManager.Instance.homeAnimCanvas.livesAd.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["watchAd"] + "\n<size=60> 25~</size>";
        // The buy button uses "premium" with no suffix. The same key also labels the chapter
        // no-ads button and the NoAds button on the level-completion canvas.
        GameManager.Instance.homeAnimCanvas.livesBuy.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["premium"];

        // The speed-run quit dialog is reached through ColorsScript rather than GameManager.
        // Children 0 and 1 are its title and subtitle Text objects directly, with no caption child
        // in between.
        ColorsScript.Instance.speedRunQuitScreen.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["speedrunQuitTitle"];
        ColorsScript.Instance.speedRunQuitScreen.GetChild(1).GetComponent<Text>().text = languages[languageIndex]["speedrunQuitSubTitle"];
        // Sibling order runs opposite to the code order: child 3 gets "yes" and child 2 gets "no".
        // Swapping these indices, or the buttons' order in the hierarchy, would put the confirm
        // and cancel captions on the wrong buttons.
        ColorsScript.Instance.speedRunQuitScreen.GetChild(3).GetChild(0).GetComponent<Text>().text = languages[languageIndex]["yes"];
        ColorsScript.Instance.speedRunQuitScreen.GetChild(2).GetChild(0).GetComponent<Text>().text = languages[languageIndex]["no"];

        // On the speed-run end screen, the title, chapter, best, current, time, death and stars
        // labels are direct Text references; only the done button goes through its child 0
        // caption.
        GameManager.Instance.homeAnimCanvas.speedEndTitle.text = languages[languageIndex]["speedrunCompleted"];
        GameManager.Instance.homeAnimCanvas.speedEndChapter.text = languages[languageIndex]["chapter"];
        GameManager.Instance.homeAnimCanvas.speedEndBest.text = languages[languageIndex]["best"];
        GameManager.Instance.homeAnimCanvas.speedEndCurrent.text = languages[languageIndex]["current"];
        GameManager.Instance.homeAnimCanvas.speedEndTimeText.text = languages[languageIndex]["time"];
        GameManager.Instance.homeAnimCanvas.speedEndDeathText.text = languages[languageIndex]["death"];
        GameManager.Instance.homeAnimCanvas.speedEndStarsText.text = languages[languageIndex]["stars"];
        GameManager.Instance.homeAnimCanvas.speedEndDone.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["done"];

        // Chapter completion shows "chapter" and "completed" as separate title and subtitle.
        // GetChapterText and GetCompletedText return the same two entries for code that builds
        // these texts itself.
        GameManager.Instance.homeAnimCanvas.chapCompTitle.text = languages[languageIndex]["chapter"];
        GameManager.Instance.homeAnimCanvas.chapCompSubTitle.text = languages[languageIndex]["completed"];
        GameManager.Instance.homeAnimCanvas.chapCompRate.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["rateUs"];

        // The game-completion title gets "theEnd", and the caption of its next button gets
        // "moreChallenge".
        GameManager.Instance.homeAnimCanvas.gameCompTitle.text = languages[languageIndex]["theEnd"];
        GameManager.Instance.homeAnimCanvas.gameCompNext.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["moreChallenge"];

        // Because this runs inside the switch, the done button on the language screen immediately
        // shows the newly chosen language's word, e.g. "Fertig" for index 2.
        GameManager.Instance.homeAnimCanvas.languageHome.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["done"];

        // The ad pop-up hangs off GameManager directly rather than homeAnimCanvas. Child 0 is its
        // title, child 1 the "or" separator, and child 2 the show-advert button with its caption
        // at child 0.
        GameManager.Instance.adPopUpScreen.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["adTime"];
        GameManager.Instance.adPopUpScreen.GetChild(1).GetComponent<Text>().text = languages[languageIndex]["or"];
        GameManager.Instance.adPopUpScreen.GetChild(2).GetChild(0).GetComponent<Text>().text = languages[languageIndex]["showAdvert"];

        // The three premium feature lines are direct Text references, so they do not depend on
        // hierarchy order.
        GameManager.Instance.homeAnimCanvas.premiumInfinite.text = languages[languageIndex]["infiniteLives"];
        GameManager.Instance.homeAnimCanvas.premiumRemoveAds.text = languages[languageIndex]["removeAds"];
        GameManager.Instance.homeAnimCanvas.premiumFreeCheckpoint.text = languages[languageIndex]["freeCheckpoints"];

        GameManager.Instance.homeAnimCanvas.chapterNoAds.transform.GetChild(0).GetComponent<Text>().text = languages[languageIndex]["premium"];
        // Find("NoAds") searches only the direct children of child 0 of the level-completion
        // canvas. If NoAds is missing or renamed, Find returns null and this line throws after
        // every label above has already been updated.
        ColorsScript.Instance.levelCompletionCanvas.GetChild(0).Find("NoAds").GetChild(0).GetComponent<Text>().text = languages[languageIndex]["premium"];

        // From here on no scene object is touched; these lines copy entries into the public fields
        // that other scripts read. Key and field names differ in places: unableToPurchaseString
        // reads "purchaseFailed", restoreForFreeString reads "restoredForFree", and
        // playerNotSignedInString reads "playerNotSignedin" with a lower-case i.
        enableCheckPointString = languages[languageIndex]["enableCheckpoint"];
        skipLevelString = languages[languageIndex]["skipLevel"];
        adUnavailableString = languages[languageIndex]["adUnavailable"];
        tryAgainString= languages[languageIndex]["tryAgain"];
        okString = languages[languageIndex]["ok"];
        gameServiceString = languages[languageIndex]["gameservice"];
        gameCenterString = languages[languageIndex]["gamecenter"];
        playerNotSignedInString = languages[languageIndex]["playerNotSignedin"];
        itemAlreadyPurchasedString = languages[languageIndex]["itemAlreadyPurchased"];
        restoreForFreeString = languages[languageIndex]["restoredForFree"];
        unableToPurchaseString = languages[languageIndex]["purchaseFailed"];
        successString = languages[languageIndex]["success"];
        purchaseRestoredString = languages[languageIndex]["purchaseRestored"];
        oopsString = languages[languageIndex]["oops"];
        purchaseNotFoundString = languages[languageIndex]["purchaseNotFound"];
        restoreFailedString = languages[languageIndex]["restoreFailed"];
        notificationString = languages[languageIndex]["notification"];

        // Refreshes the cache that GetFreeInText returns; for index 1 it stores "Gratuit dans".
        freeInText = languages[languageIndex]["freeIn"];

        // Reports the table's "Name" entry rather than the index, so analytics receives a display
        // name such as "English" or "日本語".
        AnalayticsManagerScript.Instance.LanguageChanged(languages[languageIndex]["Name"]);

        // Saving comes last, so the index is stored only when every label and lookup above has
        // succeeded. This class never reads the saved value back: Awake uses the Inspector value
        // of languageIndex.
        PlayerPrefManager.Instance.SetCurrentLanguageIndex(languageIndex);
    }

    /// <summary>
    /// Returns the level-selection title for a mode from the current table. Both parameters are
    /// optional, so a call with no arguments returns "hardTitle". speedrunLocked is read only for
    /// GameMode.SpeedRun: with index 0, (SpeedRun, true) gives "Finish hard mode to unlock" and
    /// (SpeedRun, false) gives "Play through this chapter".
    /// </summary>
    public string GetLevelSelectionTitleText(GameMode mode = GameMode.Hard, bool speedrunLocked = true)
    {
        if(mode == GameMode.Hard)
        {
            return languages[languageIndex]["hardTitle"];
        }

        else if(mode == GameMode.Timed)
        {
            // GameMode.Timed maps to the "cruelTitle" key even though the mode and key names
            // differ; with index 0 this returns "Run before time runs you out".
            return languages[languageIndex]["cruelTitle"];
        }

        else if(mode == GameMode.SpeedRun)
        {
            // The locked and unlocked titles are two separate keys, so both must exist in every
            // table for either branch to be safe.
            if(speedrunLocked)
                return languages[languageIndex]["chapSpeedRunLockedTitle"];
            else
                return languages[languageIndex]["chapSpeedRunUnlockedTitle"];
        }

        // Reached for any GameMode value other than Hard, Timed and SpeedRun. It returns an empty
        // string rather than throwing, so a label set from it simply goes blank.
        return string.Empty;
    }

    /// <summary>
    /// Looked up on every call, so it follows the current languageIndex without needing any
    /// refresh.
    /// </summary>
    public string GetCompletedText()
    {
        return languages[languageIndex]["completed"];
    }

    /// <summary>
    /// Maps order 1, 2 and 3 to the keys "tutorial1" to "tutorial3"; with index 0, order 3 gives
    /// "Tap ^ to jump".
    /// </summary>
    public string GetTutorialText(int order)
    {
        if(order == 1)
        {
            return languages[languageIndex]["tutorial1"];
        }

        else if (order == 2)
        {
            return languages[languageIndex]["tutorial2"];
        }

        else if (order == 3)
        {
            return languages[languageIndex]["tutorial3"];
        }

        // Zero, negative values and anything above 3 land here and get string.Empty instead of an
        // exception.
        return string.Empty;
    }

    /// <summary>
    /// Returns the "level" word alone, with no number attached; with index 4 this is "Nível".
    /// </summary>
    public string GetLevelText()
    {
        return languages[languageIndex]["level"];
    }

    /// <summary>
    /// Returns the same entry that ChangeGameLanguage writes to the chapter buttons and the
    /// completion title; with index 8 it is "チャプター".
    /// </summary>
    public string GetChapterText()
    {
        return languages[languageIndex]["chapter"];
    }

    /// <summary>
    /// "wholegame" is written to no label by ChangeGameLanguage, so this getter is the only place
    /// in this class that reads that key.
    /// </summary>
    public string GetWholeGameText()
    {
        return languages[languageIndex]["wholegame"];
    }

    /// <summary>
    /// Returns the plain "free" word, without the rich-text suffix that ChangeGameLanguage appends
    /// for the lives button.
    /// </summary>
    public string GetFreeText()
    {
        return languages[languageIndex]["free"];
    }

    /// <summary>
    /// Unlike the other getters, this returns the cached field rather than doing a fresh lookup.
    /// Awake and ChangeGameLanguage both set it from "freeIn", so the two agree unless
    /// languageIndex is assigned directly from outside without a switch.
    /// </summary>
    public string GetFreeInText()
    {
        return freeInText;
    }

    /// <summary>
    /// Builds the twelve tables and stores them in slots 0 to 11. Each block starts a new
    /// Dictionary, fills it with Add and assigns it to its slot. Add throws ArgumentException on a
    /// key repeated within one block, which would stop Initialize and leave that slot and every
    /// later one null. Every key the lookups in this class read must exist in each table, or
    /// switching to that language throws KeyNotFoundException.
    /// </summary>
    void Initialize()
    {

        // Reused for every block. The new Dictionary created before each block keeps the slots
        // from sharing one instance, because assigning tempDict to a slot stores the reference,
        // not a copy.
        Dictionary<string, string> tempDict;

        //english
        tempDict = new Dictionary<string, string>();
        // "Name" is each table's own display name; ChangeGameLanguage shows it in the settings
        // screen and sends it to analytics.
        tempDict.Add("Name", "English");
        tempDict.Add("play", "Play");
        tempDict.Add("moreGames", "More Games");

        // "chapter", "speedrun", "best", "death", "stars" and "play" are each written to several
        // labels, so one edit to an entry here changes every place it appears.
        tempDict.Add("chapter", "Chapter");
        tempDict.Add("speedrun", "Speed Run");
        tempDict.Add("speedruntitle", "Play through the whole game");
        tempDict.Add("hard", "Hard");
        tempDict.Add("cruel", "Cruel");
        // These four title keys feed GetLevelSelectionTitleText, and "hardTitle" is also written
        // directly to the level-selection screen by ChangeGameLanguage.
        tempDict.Add("hardTitle", "Try to collect all 3 stars");
        tempDict.Add("cruelTitle", "Run before time runs you out");
        tempDict.Add("chapSpeedRunLockedTitle", "Finish hard mode to unlock");
        tempDict.Add("chapSpeedRunUnlockedTitle", "Play through this chapter");
        tempDict.Add("best", "Best");
        tempDict.Add("death", "Death");
        tempDict.Add("stars", "Stars");
        tempDict.Add("time", "Time");
        tempDict.Add("current", "Current");
        tempDict.Add("done", "Done");
        tempDict.Add("speedrunCompleted", "Speed Run Completed");
        tempDict.Add("speedrunQuitTitle", "Quit Running?");
        tempDict.Add("speedrunQuitSubTitle", "Your progress will be reset");
        tempDict.Add("yes", "Yes");
        tempDict.Add("no", "No");

        // "free" gets a fixed rich-text suffix on the lives button, while "freeIn" is copied into
        // freeInText at Awake and on every language switch.
        tempDict.Add("free", "Free");
        tempDict.Add("freeIn", "Free In");
        tempDict.Add("watchAd", "Watch Ad");
        tempDict.Add("level", "Level");

        // Read only through GetTutorialText with orders 1 to 3.
        tempDict.Add("tutorial1", "Slide Right - Speed Up");
        tempDict.Add("tutorial2", "Slide Left - Slow Down");
        tempDict.Add("tutorial3", "Tap ^ to jump");
        tempDict.Add("completed", "Completed");

        // "rateUs" labels the chapter-completion rate button, and "theEnd" and "moreChallenge"
        // label the game-completion screen.
        tempDict.Add("rateUs", "Rate us now?");
        tempDict.Add("theEnd", "The End");
        tempDict.Add("moreChallenge", "More challenges awaits");
        tempDict.Add("wholegame", "Whole game");
        // The entries from "enableCheckpoint" through "notification" are copied into the public
        // string fields, except "adTime", "showAdvert" and "or", which label the ad pop-up.
        tempDict.Add("enableCheckpoint", "Enable Checkpoint?");
        tempDict.Add("skipLevel", "Skip level?");
        tempDict.Add("adTime", "Ad Time");
        tempDict.Add("showAdvert", "Show advert");
        tempDict.Add("or", "Or");
        tempDict.Add("adUnavailable", "Ad unavailable");
        tempDict.Add("tryAgain", "Please try again");
        tempDict.Add("ok", "Ok");
        tempDict.Add("gameservice", "Game service not available!");
        tempDict.Add("gamecenter", "Game center not available!");
        tempDict.Add("playerNotSignedin", "Player is not signed in");
        tempDict.Add("itemAlreadyPurchased", "Item already purchased!");
        tempDict.Add("restoredForFree", "It will be restored for free");
        tempDict.Add("purchaseFailed", "Unable to purchase");
        tempDict.Add("success", "Success!");
        tempDict.Add("purchaseRestored", "Purchase restored");
        tempDict.Add("oops", "Oops!");
        tempDict.Add("purchaseNotFound", "No purchase found");
        tempDict.Add("restoreFailed", "Restore failed!");
        tempDict.Add("notification", "Claim your free lives and start running...");
        // The last five keys label the on-screen controls and the premium offer; "premium" alone
        // is written to three different buttons.
        tempDict.Add("onscreencontrols", "On-Screen Controls");
        tempDict.Add("premium", "Premium");
        tempDict.Add("infiniteLives", "Infinite Lives");
        tempDict.Add("removeAds", "Remove Ads");
        tempDict.Add("freeCheckpoints", "Free Checkpoints");

        // Slot 0 is the table Awake reads when languageIndex keeps its default of 0.
        languages[0] = tempDict;

        //french
        tempDict = new Dictionary<string, string>();
        // Selected by index 1; ChangeGameLanguage(1) writes "Jouer" to the play buttons and
        // "Chapitre" to the chapter buttons.
        tempDict.Add("Name", "français");
        tempDict.Add("play", "Jouer");
        tempDict.Add("moreGames", "Plus de parties");

        tempDict.Add("chapter", "Chapitre");
        tempDict.Add("speedrun", "Speed Run");
        tempDict.Add("speedruntitle", "Joue le jeu dans son intégralité");
        tempDict.Add("hard", "Matériel");
        tempDict.Add("cruel", "Cruel");
        tempDict.Add("hardTitle", "Essaye de collecter toutes les 3 étoiles");
        tempDict.Add("cruelTitle", "Arrive avant que le temps ne t'élimine");
        tempDict.Add("chapSpeedRunLockedTitle", "Termine le mode difficile pour débloquer");
        tempDict.Add("chapSpeedRunUnlockedTitle", "Joue ce chapitre");
        tempDict.Add("best", "Meilleur");
        tempDict.Add("death", "Mort");
        tempDict.Add("stars", "Étoiles");
        tempDict.Add("time", "Heure");
        tempDict.Add("current", "Actuel");
        tempDict.Add("done", "Terminé");
        tempDict.Add("speedrunCompleted", "Speed Run terminé");
        tempDict.Add("speedrunQuitTitle", "Quitter la course ?");
        tempDict.Add("speedrunQuitSubTitle", "Ta progression sera réinitialisée");
        tempDict.Add("yes", "Oui");
        tempDict.Add("no", "Non");

        tempDict.Add("free", "Gratuit");
        // After a switch to index 1, this value becomes what GetFreeInText returns.
        tempDict.Add("freeIn", "Gratuit dans");
        tempDict.Add("watchAd", "Voir publicité");
        tempDict.Add("level", "Niveau");

        tempDict.Add("tutorial1", "Glisser à droite - Accélérer");
        tempDict.Add("tutorial2", "Glisser à gauche - Ralentir");
        tempDict.Add("tutorial3", "Appuie sur ^ pour sauter");
        tempDict.Add("completed", "Terminé");

        tempDict.Add("rateUs", "Évalue-nous maintenant");
        tempDict.Add("theEnd", "Fin");
        tempDict.Add("moreChallenge", "Plus de défis t'attendent");
        tempDict.Add("wholegame", "Tout le jeu");
        tempDict.Add("enableCheckpoint", "Activer point de passage ?");
        tempDict.Add("skipLevel", "Passer le niveau ?");
        tempDict.Add("adTime", "Temps publicitaire");
        tempDict.Add("showAdvert", "Afficher publicité");
        tempDict.Add("or", "Ou");
        tempDict.Add("adUnavailable", "Publicité indisponible");
        tempDict.Add("tryAgain", "Veuillez réessayer");
        tempDict.Add("ok", "Ok");
        tempDict.Add("gameservice", "Service du jeu indisponible !");
        tempDict.Add("gamecenter", "Centre de jeu indisponible !");
        tempDict.Add("playerNotSignedin", "Le joueur n'est pas identifié");
        tempDict.Add("itemAlreadyPurchased", "Objet déjà acheté !");
        tempDict.Add("restoredForFree", "Il sera restauré gratuitement");
        tempDict.Add("purchaseFailed", "Impossible d'acheter");
        tempDict.Add("success", "Succès !");
        tempDict.Add("purchaseRestored", "Achat restauré");
        tempDict.Add("oops", "Oups !");
        tempDict.Add("purchaseNotFound", "Aucun achat trouvé");
        tempDict.Add("restoreFailed", "Restauration échouée !");
        tempDict.Add("notification", "Réclamez vos vies gratuites et commencez à courir");
        tempDict.Add("onscreencontrols", "Commandes à l'écran");
        tempDict.Add("premium", "Obtenir Premium");
        tempDict.Add("infiniteLives", "Vies infinies ");
        tempDict.Add("removeAds", "Supprimer les pubs");
        tempDict.Add("freeCheckpoints", "Activer point de passage");



        // ChangeGameLanguage(1) stores 1 through PlayerPrefManager only after applying this table
        // without error.
        languages[1] = tempDict;

        //german
        tempDict = new Dictionary<string, string>();
        // Selected by index 2; while it is active, GetLevelSelectionTitleText(GameMode.SpeedRun,
        // true) returns "Meistere zum Freischalten den Hart-Modus".
        tempDict.Add("Name", "Deutsche");
        tempDict.Add("play", "Spielen");
        tempDict.Add("moreGames", "Mehr Spiele");
        tempDict.Add("chapter", "Kapitel");
        tempDict.Add("speedrun", "Volldampf");
        tempDict.Add("speedruntitle", "Spiel dich durchs ganze Spiel");
        tempDict.Add("hard", "Hart");
        tempDict.Add("cruel", "Grausam");
        tempDict.Add("hardTitle", "Versuch, alle 3 Sterne zu sammeln");
        tempDict.Add("cruelTitle", "Renn, bevor die Zeit abläuft");
        tempDict.Add("chapSpeedRunLockedTitle", "Meistere zum Freischalten den Hart-Modus");
        tempDict.Add("chapSpeedRunUnlockedTitle", "Spiel dich durch dieses Kapitel");
        tempDict.Add("best", "Beste");
        tempDict.Add("death", "Tod");
        tempDict.Add("stars", "Sterne");
        tempDict.Add("time", "Zeit");
        tempDict.Add("current", "Aktuell");
        tempDict.Add("done", "Fertig");
        tempDict.Add("speedrunCompleted", "Volldampf geschafft");
        tempDict.Add("speedrunQuitTitle", "Aufgeben?");
        tempDict.Add("speedrunQuitSubTitle", "Dein Fortschritt verfällt");
        tempDict.Add("yes", "Ja");
        tempDict.Add("no", "Nein");
        tempDict.Add("free", "Frei");
        tempDict.Add("freeIn", "Frei in");
        tempDict.Add("watchAd", "Werbung anschauen");
        tempDict.Add("level", "Level");
        tempDict.Add("tutorial1", "Rechtswischen – Beschleunigen");
        tempDict.Add("tutorial2", "Linkswischen – Abbremsen");
        tempDict.Add("tutorial3", "Zum Springen auf ^ tippen");
        tempDict.Add("completed", "Geschafft");
        tempDict.Add("rateUs", "Gib uns deine Bewertung");
        tempDict.Add("theEnd", "Ende");
        tempDict.Add("moreChallenge", "Reichlich mehr Herausforderungen warten auf dich");
        tempDict.Add("wholegame", "Heel spel");
        tempDict.Add("enableCheckpoint", "Checkpunkt aktivieren?");
        tempDict.Add("skipLevel", "Level überspringen?");
        tempDict.Add("adTime", "Werbezeit");
        tempDict.Add("showAdvert", "Werbung anzeigen");
        tempDict.Add("or", "Oder");
        tempDict.Add("adUnavailable", "Keine Werbung gefunden");
        tempDict.Add("tryAgain", "Bitte noch einmal versuchen");
        tempDict.Add("ok", "Ok");
        tempDict.Add("gameservice", "Spielservice nicht erreichbar!");
        tempDict.Add("gamecenter", "Spielcenter nicht erreichbar!");
        tempDict.Add("playerNotSignedin", "Spieler ist nicht angemeldet");
        tempDict.Add("itemAlreadyPurchased", "Gegenstand schon gekauft!");
        tempDict.Add("restoredForFree", "Wird kostenlos wiederhergestellt");
        tempDict.Add("purchaseFailed", "Kauf nicht möglich");
        tempDict.Add("success", "Erfolg!");
        tempDict.Add("purchaseRestored", "Kauf wiederhergestellt");
        tempDict.Add("oops", "Hoppla!");
        tempDict.Add("purchaseNotFound", "Kein Kauf gefunden");
        tempDict.Add("restoreFailed", "Wiederherstellen fehlgeschlagen");
        tempDict.Add("notification", "Hol dir deine Gratisleben und fang an zu rennen");
        tempDict.Add("onscreencontrols", "Bildschirmsteuerung");
        tempDict.Add("premium", "Premium kaufen");
        tempDict.Add("infiniteLives", "Unendlich viele Leben");
        tempDict.Add("removeAds", "keine Werbung mehr");
        tempDict.Add("freeCheckpoints", "Checkpunkt aktivieren");

        // When this slot is chosen, analytics receives "Deutsche" as the language name.
        languages[2] = tempDict;


        //italian
        tempDict = new Dictionary<string, string>();
        // Selected by index 3; GetTutorialText(1) returns "Scorri a destra - Accelera" while it is
        // active.
        tempDict.Add("Name", "italiano");
        tempDict.Add("play", "Gioca");
        tempDict.Add("moreGames", "Altri giochi");

        tempDict.Add("chapter", "Capitolo");
        tempDict.Add("speedrun", "Speed Run");
        tempDict.Add("speedruntitle", "Gioca l'intero gioco");
        tempDict.Add("hard", "Duro");
        tempDict.Add("cruel", "Crudele");
        tempDict.Add("hardTitle", "Prova a collezionare tutte e 3 le stelle");
        tempDict.Add("cruelTitle", "Corri prima che il tempo scada");
        tempDict.Add("chapSpeedRunLockedTitle", "Completa la modalità dura per sbloccare");
        tempDict.Add("chapSpeedRunUnlockedTitle", "Gioca questo capitolo");
        tempDict.Add("best", "Migliore");
        tempDict.Add("death", "Morte");
        tempDict.Add("stars", "Stelle");
        tempDict.Add("time", "Tempo");
        tempDict.Add("current", "Corrente");
        tempDict.Add("done", "Fatto");
        tempDict.Add("speedrunCompleted", "Speed Run completato");
        tempDict.Add("speedrunQuitTitle", "Terminare l'esecuzione?");
        tempDict.Add("speedrunQuitSubTitle", "Il tuo avanzamento sarà reimpostato");
        tempDict.Add("yes", "Sì");
        tempDict.Add("no", "No");

        tempDict.Add("free", "Libero");
        tempDict.Add("freeIn", "Libero tra");
        tempDict.Add("watchAd", "Guarda annuncio");
        tempDict.Add("level", "Livello");

        tempDict.Add("tutorial1", "Scorri a destra - Accelera");
        tempDict.Add("tutorial2", "Scorri a sinistra - Rallenta");
        tempDict.Add("tutorial3", "Tocca ^ per saltare");
        tempDict.Add("completed", "Completato");

        tempDict.Add("rateUs", "Valutaci adesso");
        tempDict.Add("theEnd", "Fine");
        tempDict.Add("moreChallenge", "Altre sfide sono in attesa");
        tempDict.Add("wholegame", "Gioco intero");
        tempDict.Add("enableCheckpoint", "Abilitare checkpoint?");
        tempDict.Add("skipLevel", "Saltare livello?");
        tempDict.Add("adTime", "Momento pubblicitario");
        tempDict.Add("showAdvert", "Mostra annuncio");
        tempDict.Add("or", "O");
        tempDict.Add("adUnavailable", "Annuncio non disponibile");
        tempDict.Add("tryAgain", "Si prega di riprovare");
        tempDict.Add("ok", "Ok");
        tempDict.Add("gameservice", "Servizio di gioco non disponibile!");
        tempDict.Add("gamecenter", "Centro giochi non disponibile!");
        tempDict.Add("playerNotSignedin", "Il giocatore non è connesso");
        tempDict.Add("itemAlreadyPurchased", "Voce già acquistata!");
        tempDict.Add("restoredForFree", "Sarà ripristinata gratuitamente");
        tempDict.Add("purchaseFailed", "Impossibile acquistare");
        tempDict.Add("success", "Completato!");
        tempDict.Add("purchaseRestored", "Acquisto ripristinato");
        tempDict.Add("oops", "Ops!");
        tempDict.Add("purchaseNotFound", "Nessun acquisto trovato");
        tempDict.Add("restoreFailed", "Ripristino non riuscito");
        tempDict.Add("notification", "Riscuoti le tue vite gratis e comincia a correre");
        tempDict.Add("onscreencontrols", "Comandi su schermo");
        tempDict.Add("premium", "Passate a Premium");
        tempDict.Add("infiniteLives", "Vite infinite");
        tempDict.Add("removeAds", "Rimuovi annunci");
        tempDict.Add("freeCheckpoints", "Abilitare checkpoint");

        // With index 3, the free lives button reads "Libero" followed by the fixed sized suffix.
        languages[3] = tempDict;

        //portuguese
        tempDict = new Dictionary<string, string>();
        // Selected by index 4; the speed-run quit dialog then shows "Encerrar corrida?", with
        // "Sim" on child 3 and "Não" on child 2.
        tempDict.Add("Name", "Português");
        tempDict.Add("play", "Jogar");
        tempDict.Add("moreGames", "Mais jogos");

        tempDict.Add("chapter", "Capítulo");
        tempDict.Add("speedrun", "Corrida rápida");
        tempDict.Add("speedruntitle", "Jogue durante todo o jogo");
        tempDict.Add("hard", "Difícil");
        tempDict.Add("cruel", "Cruel");
        tempDict.Add("hardTitle", "Tente coletar todas as 3 estrelas");
        tempDict.Add("cruelTitle", "Corra antes que o tempo se esgote");
        tempDict.Add("chapSpeedRunLockedTitle", "Termina no modo difícil para desbloquear");
        tempDict.Add("chapSpeedRunUnlockedTitle", "Jogue ao longo deste capítulo");
        tempDict.Add("best", "Melhor");
        tempDict.Add("death", "Morte");
        tempDict.Add("stars", "Estrelas");
        tempDict.Add("time", "Tempo");
        tempDict.Add("current", "Atual");
        tempDict.Add("done", "Realizado");
        tempDict.Add("speedrunCompleted", "Corrida rápida concluída");
        tempDict.Add("speedrunQuitTitle", "Encerrar corrida?");
        tempDict.Add("speedrunQuitSubTitle", "Seu progresso será reiniciado");
        tempDict.Add("yes", "Sim");
        tempDict.Add("no", "Não");

        tempDict.Add("free", "Gratuito");
        tempDict.Add("freeIn", "Livre em");
        tempDict.Add("watchAd", "Assista o anúncio");
        tempDict.Add("level", "Nível");

        tempDict.Add("tutorial1", "Deslize para a direita - Acelerar");
        tempDict.Add("tutorial2", "Deslize para a esquerda - Desacelerar");
        tempDict.Add("tutorial3", "Toque para pular");
        tempDict.Add("completed", "Concluído");

        tempDict.Add("rateUs", "Classifique-nos agora");
        tempDict.Add("theEnd", "Fim");
        tempDict.Add("moreChallenge", "Ainda há mais desafios");
        tempDict.Add("wholegame", "Jogo inteiro");
        tempDict.Add("enableCheckpoint", "Ativar ponto de verificação?");
        tempDict.Add("skipLevel", "Ignorar nível?");
        tempDict.Add("adTime", "Tempo do anúncio");
        tempDict.Add("showAdvert", "Mostrar anúncio");
        tempDict.Add("or", "Ou");
        tempDict.Add("adUnavailable", "Anúncio indisponível");
        tempDict.Add("tryAgain", "Tente novamente");
        tempDict.Add("ok", "Ok");
        tempDict.Add("gameservice", "O serviço de jogos não está disponível!");
        tempDict.Add("gamecenter", "O centro de jogos não está disponível!");
        tempDict.Add("playerNotSignedin", "O jogador não tem sessão iniciada");
        tempDict.Add("itemAlreadyPurchased", "O item já foi comprado!");
        tempDict.Add("restoredForFree", "Será restaurado gratuitamente");
        tempDict.Add("purchaseFailed", "Não é possível comprar");
        tempDict.Add("success", "Êxito!");
        tempDict.Add("purchaseRestored", "Compra restaurada");
        tempDict.Add("oops", "Ups!");
        tempDict.Add("purchaseNotFound", "Nenhuma compra encontrada");
        tempDict.Add("restoreFailed", "Falha ao restaurar!");
        tempDict.Add("notification", "Apanhe as vidas extra e corra");
        tempDict.Add("onscreencontrols", "Controles na tela");
        tempDict.Add("premium", "Obter o Premium");
        tempDict.Add("infiniteLives", "Vidas infinitas");
        tempDict.Add("removeAds", "Remoção de anúncios");
        tempDict.Add("freeCheckpoints", "Ativar ponto de verificação");

        // Once index 4 is applied, freeInText and GetFreeInText hold "Livre em".
        languages[4] = tempDict;

        //russian
        tempDict = new Dictionary<string, string>();
        // Selected by index 5; after ChangeGameLanguage(5), okString holds "ОК".
        tempDict.Add("Name", "русский");
        tempDict.Add("play", "Играть");
        tempDict.Add("moreGames", "Другие игры");

        tempDict.Add("chapter", "Глава");
        tempDict.Add("speedrun", "Быстрый режим");
        tempDict.Add("speedruntitle", "Пройдите всю игру");
        tempDict.Add("hard", "Трудный режим");
        tempDict.Add("cruel", "Жестокий режим");
        tempDict.Add("hardTitle", "Попытайтесь получить все 3 звезды");
        tempDict.Add("cruelTitle", "Успейте до окончания времени");
        tempDict.Add("chapSpeedRunLockedTitle", "Чтобы разблокировать, пройдите в трудном режиме");
        tempDict.Add("chapSpeedRunUnlockedTitle", "Играть эту главу");
        tempDict.Add("best", "Лучший");
        tempDict.Add("death", "Смерть");
        tempDict.Add("stars", "Звезды");
        tempDict.Add("time", "Время");
        tempDict.Add("current", "Текущее");
        tempDict.Add("done", "Готово");
        tempDict.Add("speedrunCompleted", "Пройдено");
        tempDict.Add("speedrunQuitTitle", "Выйти?");
        tempDict.Add("speedrunQuitSubTitle", "Ход выполнения будет сброшен");
        tempDict.Add("yes", "Да");
        tempDict.Add("no", "Нет");

        tempDict.Add("free", "Бесплатно");
        tempDict.Add("freeIn", "Попробовать бесплатно");
        tempDict.Add("watchAd", "Смотреть рекламу");
        tempDict.Add("level", "Уровень");

        tempDict.Add("tutorial1", "Сдвиг вправо — быстрее");
        tempDict.Add("tutorial2", "Сдвиг влево — медленнее");
        tempDict.Add("tutorial3", "Для прыжка нажмите ^");
        tempDict.Add("completed", "Завершено");

        tempDict.Add("rateUs", "Оцените эту игру");
        tempDict.Add("theEnd", "Конец");
        tempDict.Add("moreChallenge", "Впереди новые приключения!");
        tempDict.Add("wholegame", "Целая игра");
        tempDict.Add("enableCheckpoint", "Включить контрольную точку?");
        tempDict.Add("skipLevel", "Пропустить уровень?");
        tempDict.Add("adTime", "Время рекламы");
        tempDict.Add("showAdvert", "Показать объявление");
        tempDict.Add("or", "Или");
        tempDict.Add("adUnavailable", "Реклама недоступна");
        tempDict.Add("tryAgain", "Повторите попытку");
        tempDict.Add("ok", "ОК");
        tempDict.Add("gameservice", "Игровое обслуживание недоступно!");
        tempDict.Add("gamecenter", "Game Center недоступен!");
        tempDict.Add("playerNotSignedin", "Игрок не выполнил вход");
        tempDict.Add("itemAlreadyPurchased", "Элемент уже куплен!");
        tempDict.Add("restoredForFree", "Он будет восстановлен бесплатно!");
        tempDict.Add("purchaseFailed", "Не удается купить");
        tempDict.Add("success", "Успешно!");
        tempDict.Add("purchaseRestored", "Покупка восстановлена");
        tempDict.Add("oops", "Ошибка!");
        tempDict.Add("purchaseNotFound", "Покупки не найдены");
        tempDict.Add("restoreFailed", "Восстановление не удалось!");
        tempDict.Add("notification", "Получите бесплатные жизни и бегите");
        tempDict.Add("onscreencontrols", "экранные элементы управления");
        tempDict.Add("premium", "получите премиум");
        tempDict.Add("infiniteLives", "Бесконечные жизни");
        tempDict.Add("removeAds", "без рекламы");
        tempDict.Add("freeCheckpoints", "Включить контрольную точку");

        // Slot 5 is reached only through ChangeGameLanguage(5) or a serialized languageIndex of 5.
        languages[5] = tempDict;

        //spanish
        tempDict = new Dictionary<string, string>();
        // Selected by index 6; the home play button then reads "Reproducir".
        tempDict.Add("Name", "Español");
        tempDict.Add("play", "Reproducir");
        tempDict.Add("moreGames", "Más juegos");

        tempDict.Add("chapter", "Capítulo");
        tempDict.Add("speedrun", "Carrera de velocidad");
        tempDict.Add("speedruntitle", "Juega durante todo el juego");
        tempDict.Add("hard", "Permanente");
        tempDict.Add("cruel", "Cruel");
        tempDict.Add("hardTitle", "Intenta recoger las 3 estrellas");
        tempDict.Add("cruelTitle", "Corre antes de que el tiempo acabe");
        tempDict.Add("chapSpeedRunLockedTitle", "Finaliza el modo difícil para desbloquear");
        tempDict.Add("chapSpeedRunUnlockedTitle", "Juega en este capítulo");
        tempDict.Add("best", "Óptimo");
        tempDict.Add("death", "Muerte");
        tempDict.Add("stars", "Estrellas");
        tempDict.Add("time", "Hora");
        tempDict.Add("current", "Actual");
        tempDict.Add("done", "Listo");
        tempDict.Add("speedrunCompleted", "Carrera de velocidad completada");
        tempDict.Add("speedrunQuitTitle", "¿Salir de correr?");
        tempDict.Add("speedrunQuitSubTitle", "El progreso se reiniciará");
        tempDict.Add("yes", "Sí");
        tempDict.Add("no", "No");

        tempDict.Add("free", "Libre");
        tempDict.Add("freeIn", "Tiempo libre");
        tempDict.Add("watchAd", "Ver anuncio");
        tempDict.Add("level", "Nivel");

        tempDict.Add("tutorial1", "Deslizar hacia la derecha - acelerar");
        tempDict.Add("tutorial2", "Deslizar hacia la izquierda - reducir velocidad");
        tempDict.Add("tutorial3", "Tocar ^ para saltar");
        tempDict.Add("completed", "Completado");

        tempDict.Add("rateUs", "Evaluar ahora");
        tempDict.Add("theEnd", "Fin");
        tempDict.Add("moreChallenge", "Esperan otros desafíos");
        tempDict.Add("wholegame", "Juego entero");
        tempDict.Add("enableCheckpoint", "¿Habilitar punto de control?");
        tempDict.Add("skipLevel", "¿Saltar nivel?");
        tempDict.Add("adTime", "Tiempo de anuncio");
        tempDict.Add("showAdvert", "Mostrar anuncio");
        tempDict.Add("or", "O bien");
        tempDict.Add("adUnavailable", "Anuncio no disponible");
        tempDict.Add("tryAgain", "Intentar de nuevo");
        tempDict.Add("ok", "Aceptar");
        tempDict.Add("gameservice", "¡Servicio de juego no disponible!");
        tempDict.Add("gamecenter", "¡El centro de juegos no está disponible!");
        tempDict.Add("playerNotSignedin", "El jugador no ha iniciado sesión");
        tempDict.Add("itemAlreadyPurchased", "¡Artículo ya comprado!");
        tempDict.Add("restoredForFree", "Se restaurará de forma gratuita");
        tempDict.Add("purchaseFailed", "No es posible compra");
        tempDict.Add("success", "¡Éxito!");
        tempDict.Add("purchaseRestored", "Compra restaurada");
        tempDict.Add("oops", "¡Vaya!");
        tempDict.Add("purchaseNotFound", "No se encontró compra");
        tempDict.Add("restoreFailed", "Error de restauración!");
        tempDict.Add("notification", "Reclama tus vidas gratis y comienza a correr");
        tempDict.Add("onscreencontrols", "Controles en pantalla");
        tempDict.Add("premium", "Obtener funciones Premium");
        tempDict.Add("infiniteLives", "Vidas infinitas");
        tempDict.Add("removeAds", "Eliminar anuncios");
        tempDict.Add("freeCheckpoints", "Habilitar punto de control");

        // With slot 6 active, GetCompletedText returns "Completado".
        languages[6] = tempDict;

        //turkish
        tempDict = new Dictionary<string, string>();
        // Selected by index 7; the second mode button on the level-selection screen then reads
        // "Acımasız".
        tempDict.Add("Name", "Türk");
        tempDict.Add("play", "Oyna");
        tempDict.Add("moreGames", "Daha Fazla Oyun");

        tempDict.Add("chapter", "Bölüm");
        tempDict.Add("speedrun", "Hızlı Koşu");
        tempDict.Add("speedruntitle", "Tüm oyunda ilerleyin");
        tempDict.Add("hard", "Zor");
        tempDict.Add("cruel", "Acımasız");
        tempDict.Add("hardTitle", "3 yıldızı da toplamaya çalışın");
        tempDict.Add("cruelTitle", "Zaman dolmadan koşun");
        tempDict.Add("chapSpeedRunLockedTitle", "Kilidini açmak için zor modu tamamlayın");
        tempDict.Add("chapSpeedRunUnlockedTitle", "Bu bölümü oynayın");
        tempDict.Add("best", "En İyi");
        tempDict.Add("death", "Ölüm");
        tempDict.Add("stars", "Yıldız");
        tempDict.Add("time", "Süre");
        tempDict.Add("current", "Geçerli");
        tempDict.Add("done", "Bitti");
        tempDict.Add("speedrunCompleted", "Hızlı Koşu Tamamlandı");
        tempDict.Add("speedrunQuitTitle", "Koşudan Çıkılsın mı?");
        tempDict.Add("speedrunQuitSubTitle", "İlerlemeniz sıfırlanacaktır");
        tempDict.Add("yes", "Evet");
        tempDict.Add("no", "Hayır");

        tempDict.Add("free", "Ücretsiz");
        tempDict.Add("freeIn", "Sonra Ücretsiz");
        tempDict.Add("watchAd", "Reklamı İzle");
        tempDict.Add("level", "Seviye");

        tempDict.Add("tutorial1", "Sağa Kaydırma - Hızlanma");
        tempDict.Add("tutorial2", "Sola Kaydırma - Yavaşlama");
        tempDict.Add("tutorial3", "Zıplamak için ^ öğesine dokunun");
        tempDict.Add("completed", "Tamamlandı");

        tempDict.Add("rateUs", "Bizi şimdi değerlendirin");
        tempDict.Add("theEnd", "Son");
        tempDict.Add("moreChallenge", "Diğer maceralar sizi bekliyor");
        tempDict.Add("wholegame", "Tüm oyun");

        tempDict.Add("enableCheckpoint", "Kontrol Noktasını Etkinleştir?");
        tempDict.Add("skipLevel", "Seviyeyi atla?");
        tempDict.Add("adTime", "Reklam Süresi");
        tempDict.Add("showAdvert", "Reklamı göster");
        tempDict.Add("or", "Veya");
        tempDict.Add("adUnavailable", "Reklam kullanılamıyor");
        tempDict.Add("tryAgain", "Lütfen tekrar deneyin");
        tempDict.Add("ok", "Tamam");
        tempDict.Add("gameservice", "Oyun hizmeti kullanılamıyor!");
        tempDict.Add("gamecenter", "Oyun merkezi kullanılamıyor!");
        tempDict.Add("playerNotSignedin", "Oyuncu oturum açmadı");
        tempDict.Add("itemAlreadyPurchased", "Öğe zaten satın alındı!");
        tempDict.Add("restoredForFree", "Ücretsiz olarak geri yüklenecek");
        tempDict.Add("purchaseFailed", "Satın alınamıyor");
        tempDict.Add("success", "Başarılı!");
        tempDict.Add("purchaseRestored", "Satın alma işlemi geri yüklendi");
        tempDict.Add("oops", "Hay aksi!");
        tempDict.Add("purchaseNotFound", "Satın alma işlemi bulunamadı");
        tempDict.Add("restoreFailed", "Geri yüklenemedi!");
        tempDict.Add("notification", "Ücretsiz canlarını talep et ve koşmaya başla");
        tempDict.Add("onscreencontrols", "Ekran kontrolleri");
        tempDict.Add("premium", "Premium");
        tempDict.Add("infiniteLives", "Sınırsız Can");
        tempDict.Add("removeAds", "Reklamsız");
        tempDict.Add("freeCheckpoints", "Kontrol Noktasını Etkinleştir");

        // With slot 7 active, GetLevelText returns "Seviye".
        languages[7] = tempDict;

        //japanese
        tempDict = new Dictionary<string, string>();
        // Selected by index 8; analytics and the settings label then receive "日本語".
        tempDict.Add("Name", "日本語");
        tempDict.Add("play", "開始");
        tempDict.Add("moreGames", "他のゲーム");

        tempDict.Add("chapter", "チャプター");
        tempDict.Add("speedrun", "タイムアタック");
        tempDict.Add("speedruntitle", "ゲーム全体を攻略しよう");
        tempDict.Add("hard", "ハード");
        tempDict.Add("cruel", "クルール");
        tempDict.Add("hardTitle", "3つのスターをすべて集めよう");
        tempDict.Add("cruelTitle", "時間が尽きる前に走り切ろう");
        tempDict.Add("chapSpeedRunLockedTitle", "ハードモードをクリアしてアンロック");
        tempDict.Add("chapSpeedRunUnlockedTitle", "このチャプターを攻略");
        tempDict.Add("best", "ベスト");
        tempDict.Add("death", "デス");
        tempDict.Add("stars", "スター");
        tempDict.Add("time", "時間");
        tempDict.Add("current", "現在");
        tempDict.Add("done", "実行済み");
        tempDict.Add("speedrunCompleted", "タイムアタック完了");
        tempDict.Add("speedrunQuitTitle", "プレイを終了しますか？");
        tempDict.Add("speedrunQuitSubTitle", "進行状況がリセットされます");
        tempDict.Add("yes", "はい");
        tempDict.Add("no", "いいえ");

        tempDict.Add("free", "フリー");
        tempDict.Add("freeIn", "フリーイン");
        tempDict.Add("watchAd", "広告を表示");
        tempDict.Add("level", "レベル");

        tempDict.Add("tutorial1", "右にスライド - 加速");
        tempDict.Add("tutorial2", "左にスライド - 減速");
        tempDict.Add("tutorial3", "タップ ^ ジャンプ");
        tempDict.Add("completed", "完了済み");

        tempDict.Add("rateUs", "今すぐ評価");
        tempDict.Add("theEnd", "クリア");
        tempDict.Add("moreChallenge", "他にも様々な挑戦が待ち受けています");
        tempDict.Add("wholegame", "全体のゲーム");
        tempDict.Add("enableCheckpoint", "チェックポイントを有効化しますか？");
        tempDict.Add("skipLevel", "レベルをスキップしますか？");
        tempDict.Add("adTime", "アドタイム");
        tempDict.Add("showAdvert", "広告を表示");
        tempDict.Add("or", "あるいは");
        tempDict.Add("adUnavailable", "広告利用不可");
        tempDict.Add("tryAgain", "もう一度お試しください");
        tempDict.Add("ok", "Ok");
        tempDict.Add("gameservice", "ゲームサービス利用不可");
        tempDict.Add("gamecenter", "ゲームセンター利用不可");
        tempDict.Add("playerNotSignedin", "プレイヤーがサインインしていません");
        tempDict.Add("itemAlreadyPurchased", "アイテムをすでに購入しています");
        tempDict.Add("restoredForFree", "これは無料で復元されますい");
        tempDict.Add("purchaseFailed", "購入できません");
        tempDict.Add("success", "成功！");
        tempDict.Add("purchaseRestored", "購入を復元しました");
        tempDict.Add("oops", "おぉっと！");
        tempDict.Add("purchaseNotFound", "購入が見つかりません");
        tempDict.Add("restoreFailed", "復元に失敗しました！");
        tempDict.Add("notification", "自由を謳歌し、走りだそう");
        tempDict.Add("onscreencontrols", "スクリーン上操作");
        tempDict.Add("premium", "プレミアムを得る");
        tempDict.Add("infiniteLives", "ライフ無限");
        tempDict.Add("removeAds", "広告を除去");
        tempDict.Add("freeCheckpoints", "チェックポイントを有効化しますか");

        // With slot 8 active, tryAgainString becomes "もう一度お試しください".
        languages[8] = tempDict;

        //simplified chinese
        tempDict = new Dictionary<string, string>();
        // Selected by index 9; GetLevelText then returns "级别".
        tempDict.Add("Name", "简体中文");
        tempDict.Add("play", "玩游戏");
        tempDict.Add("moreGames", "更多游戏");

        tempDict.Add("chapter", "关卡");
        tempDict.Add("speedrun", "急速跑酷");
        tempDict.Add("speedruntitle", "玩完整个游戏");
        tempDict.Add("hard", "艰苦");
        tempDict.Add("cruel", "残酷");
        tempDict.Add("hardTitle", "力争收集全部 3 颗星");
        tempDict.Add("cruelTitle", "R在用完时间前跑酷");
        tempDict.Add("chapSpeedRunLockedTitle", "完成艰苦模式以解锁");
        tempDict.Add("chapSpeedRunUnlockedTitle", "玩完本关卡");
        tempDict.Add("best", "最佳");
        tempDict.Add("death", "死亡");
        tempDict.Add("stars", "星级");
        tempDict.Add("time", "时间");
        tempDict.Add("current", "当前");
        tempDict.Add("done", "完成");
        tempDict.Add("speedrunCompleted", "急速酷跑已完成");
        tempDict.Add("speedrunQuitTitle", "退出跑酷？");
        tempDict.Add("speedrunQuitSubTitle", "您的进度将重置");
        tempDict.Add("yes", "是");
        tempDict.Add("no", "否");

        tempDict.Add("free", "免费");
        tempDict.Add("freeIn", "以下时间后免费");
        tempDict.Add("watchAd", "观看广告");
        tempDict.Add("level", "级别");

        tempDict.Add("tutorial1", "向右滑动 - 加速");
        tempDict.Add("tutorial2", "向左滑动 - 减速");
        tempDict.Add("tutorial3", "按 ^ 进行跳跃");
        tempDict.Add("completed", "已完成");

        tempDict.Add("rateUs", "立即评价我们");
        tempDict.Add("theEnd", "结束");
        tempDict.Add("moreChallenge", "更多挑战在等着你");
        tempDict.Add("wholegame", "整场比赛");
        tempDict.Add("enableCheckpoint", "启用检查点？");
        tempDict.Add("skipLevel", "跳过级别？");
        tempDict.Add("adTime", "广告时间");
        tempDict.Add("showAdvert", "显示广告");
        tempDict.Add("or", "或");
        tempDict.Add("adUnavailable", "广告不可用");
        tempDict.Add("tryAgain", "请重试");
        tempDict.Add("ok", "确定");
        tempDict.Add("gameservice", "游戏服务不可用！");
        tempDict.Add("gamecenter", "游戏中心不可用！");
        tempDict.Add("playerNotSignedin", "玩家未登录");
        tempDict.Add("itemAlreadyPurchased", "物品已购买！");
        tempDict.Add("restoredForFree", "它将免费恢复");
        tempDict.Add("purchaseFailed", "无法购买");
        tempDict.Add("success", "成功！");
        tempDict.Add("purchaseRestored", "购买已恢复");
        tempDict.Add("oops", " 噢！");
        tempDict.Add("purchaseNotFound", "未找到购买");
        tempDict.Add("restoreFailed", "恢复失败！");
        tempDict.Add("notification", "追求您的自由生活并开始跑步");
        tempDict.Add("onscreencontrols", "屏幕控制");
        tempDict.Add("premium", "获取高级版");
        tempDict.Add("infiniteLives", "无限复活");
        tempDict.Add("removeAds", "移除广告");
        tempDict.Add("freeCheckpoints", "启用检查点");

        // With slot 9 active, the ad pop-up separator reads "或".
        languages[9] = tempDict;

        //traditional chinese
        tempDict = new Dictionary<string, string>();
        // Selected by index 10; the speed-run quit title then reads "結束賽跑？".
        tempDict.Add("Name", "中國傳統的");
        tempDict.Add("play", "開始遊戲");
        tempDict.Add("moreGames", "更多遊戲");

        tempDict.Add("chapter", "關卡");
        tempDict.Add("speedrun", "極速賽跑");
        tempDict.Add("speedruntitle", "通關整個遊戲");
        tempDict.Add("hard", "困難");
        tempDict.Add("cruel", "殘酷");
        tempDict.Add("hardTitle", "嘗試收集全部 3 顆星");
        tempDict.Add("cruelTitle", "努力奔跑，領先時間");
        tempDict.Add("chapSpeedRunLockedTitle", "完成困難模式以解除鎖定");
        tempDict.Add("chapSpeedRunUnlockedTitle", "通關此關卡");
        tempDict.Add("best", "最佳");
        tempDict.Add("death", "死亡");
        tempDict.Add("stars", "星級");
        tempDict.Add("time", "時間");
        tempDict.Add("current", "當前");
        tempDict.Add("done", "完成");
        tempDict.Add("speedrunCompleted", "極速賽跑已完成");
        tempDict.Add("speedrunQuitTitle", "結束賽跑？");
        tempDict.Add("speedrunQuitSubTitle", "你的進度將會重設");
        tempDict.Add("yes", "是");
        tempDict.Add("no", "否");

        tempDict.Add("free", "免費");
        tempDict.Add("freeIn", "以下時間後免費");
        tempDict.Add("watchAd", "觀看廣告");
        tempDict.Add("level", "層級");

        tempDict.Add("tutorial1", "向右滑動 - 加速");
        tempDict.Add("tutorial2", "向左滑動 - 減速");
        tempDict.Add("tutorial3", "點選 ^ 以跳躍");
        tempDict.Add("completed", "已完成");

        tempDict.Add("rateUs", "立即評價我們");
        tempDict.Add("theEnd", "結束");
        tempDict.Add("moreChallenge", "更多挑戰期待你的參與");
        tempDict.Add("wholegame", "整場比賽");
        tempDict.Add("enableCheckpoint", "啟用檢查點？");
        tempDict.Add("skipLevel", "跳過級別？");
        tempDict.Add("adTime", "廣告時間");
        tempDict.Add("showAdvert", "顯示廣告");
        tempDict.Add("or", "或");
        tempDict.Add("adUnavailable", "廣告不可用");
        tempDict.Add("tryAgain", "請重試");
        tempDict.Add("ok", "確定");
        tempDict.Add("gameservice", "遊戲服務不可用！");
        tempDict.Add("gamecenter", "遊戲中心不可用");
        tempDict.Add("playerNotSignedin", "玩家未登入");
        tempDict.Add("itemAlreadyPurchased", "物品已購買！");
        tempDict.Add("restoredForFree", "它將免費復原");
        tempDict.Add("purchaseFailed", "無法購買");
        tempDict.Add("success", "成功！");
        tempDict.Add("purchaseRestored", "已復原購買");
        tempDict.Add("oops", "糟糕！");
        tempDict.Add("purchaseNotFound", "未發現購買");
        tempDict.Add("restoreFailed", "復原失敗！");
        tempDict.Add("notification", "追求您的自由生活並開始跑步");
        tempDict.Add("onscreencontrols", "螢幕控制");
        tempDict.Add("premium", "取得加值功能");
        tempDict.Add("infiniteLives", "無限生命");
        tempDict.Add("removeAds", "移除廣告");
        tempDict.Add("freeCheckpoints", "啟用檢查點");

        // With slot 10 active, the three premium feature lines show "無限生命", "移除廣告" and "啟用檢查點".
        languages[10] = tempDict;

        //korean
        tempDict = new Dictionary<string, string>();
        // Selected by index 11, the highest valid argument to ChangeGameLanguage, since the array
        // has twelve slots; its done buttons read "완료".
        tempDict.Add("Name", "한국어");
        tempDict.Add("play", "플레이");
        tempDict.Add("moreGames", "다른 게임");

        tempDict.Add("chapter", "챕터");
        tempDict.Add("speedrun", "스피드 런");
        tempDict.Add("speedruntitle", "전체 게임을 플레이합니다");
        tempDict.Add("hard", "어려움");
        tempDict.Add("cruel", "매우 어려움");
        tempDict.Add("hardTitle", "3개의 별을 모두 모아 보세요");
        tempDict.Add("cruelTitle", "시간이 다 가기 전에 달리세요");
        tempDict.Add("chapSpeedRunLockedTitle", "어려움 모드를 마치고 잠금 해제하기");
        tempDict.Add("chapSpeedRunUnlockedTitle", "이 챕터 플레이");
        tempDict.Add("best", "최고");
        tempDict.Add("death", "사망");
        tempDict.Add("stars", "별");
        tempDict.Add("time", "시간");
        tempDict.Add("current", "현재");
        tempDict.Add("done", "완료");
        tempDict.Add("speedrunCompleted", "스피드 런 완료");
        tempDict.Add("speedrunQuitTitle", "그만 달리시겠습니까?");
        tempDict.Add("speedrunQuitSubTitle", "진도가 재설정됩니다");
        tempDict.Add("yes", "예");
        tempDict.Add("no", "아니요");

        tempDict.Add("free", "무료");
        tempDict.Add("freeIn", "남은 시간");
        tempDict.Add("watchAd", "광고 보기");
        tempDict.Add("level", "수준");

        tempDict.Add("tutorial1", "오른쪽으로 밀기 - 속도 높이기");
        tempDict.Add("tutorial2", "왼쪽으로 밀기 - 속도 낮추기");
        tempDict.Add("tutorial3", "탭하여 ^ 점프");
        tempDict.Add("completed", "완료");

        tempDict.Add("rateUs", "지금 평가해 주십시오");
        tempDict.Add("theEnd", "끝");
        tempDict.Add("moreChallenge", "다른 도전이 기다리고 있습니다");
        tempDict.Add("wholegame", "전체 게임");

        tempDict.Add("enableCheckpoint", "체크포인트를 사용하시겠습니까?");
        tempDict.Add("skipLevel", "레벨을 건너뛰시겠습니까?");
        tempDict.Add("adTime", "광고 시간");
        tempDict.Add("showAdvert", "광고 표시");
        tempDict.Add("or", "또는");
        tempDict.Add("adUnavailable", "광고를 이용할 수 없습니다");
        tempDict.Add("tryAgain", "다시 시도하십시오");
        tempDict.Add("ok", "확인");
        tempDict.Add("gameservice", "게임 서비스를 이용할 수 없습니다!");
        tempDict.Add("gamecenter", "게임 센터를 이용할 수 없습니다!");
        tempDict.Add("playerNotSignedin", "플레이어가 로그인하지 않았습니다");
        tempDict.Add("itemAlreadyPurchased", "아이템을 이미 구매했습니다!");
        tempDict.Add("restoredForFree", "무료로 복원됩니다");
        tempDict.Add("purchaseFailed", "구매할 수 없습니다");
        tempDict.Add("success", "성공!");
        tempDict.Add("purchaseRestored", "구매가 복원되었습니다");
        tempDict.Add("oops", "죄송합니다!");
        tempDict.Add("purchaseNotFound", "구매내역이 없습니다");
        tempDict.Add("restoreFailed", "복원 실패!");
        tempDict.Add("notification", "자유로운 삶을 위해 마음껏 달려보세요");
        tempDict.Add("onscreencontrols", "화면 상 컨트롤");
        tempDict.Add("premium", "프리미엄 받기");
        tempDict.Add("infiniteLives", "무한 생명");
        tempDict.Add("removeAds", "광고 제거");
        tempDict.Add("freeCheckpoints", "체크포인트를 사용하시겠습니까");

        // Fills the last slot. From this point no slot of languages is null, which the lookup in
        // Awake depends on.
        languages[11] = tempDict;
    }
}
