/*
 * Drives the looping animation of the home canvas. Awake gathers, by reflection, every public
 * Image and Text field, plus parts of the language and credits children, into three lists that the
 * colour methods walk. HomeTitleAnimation plays a one-time title intro and, when it ends, hands
 * off to HomeScreenAnimation. HomeScreenAnimation loops forever: each pass pulses a fixed set of
 * twelve buttons and steps through four colour changes. tempChap and isPlaying are shared by these
 * methods, and StopHomeScreenAnimation runs first in each restart so that loops never stack.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Linq;
using UnityEngine.UI;
using System.Reflection;
using System.Collections.Generic;

public class HomeCanvasAnimations : MonoBehaviour
{
    /// <summary>
    /// Local positions of the title's parent. The intro starts the group at y 50 and slides it to y
    /// 238 in 0.15 s.
    /// </summary>
    private Vector2 titleFinalPos = new Vector2(0, 238), titleStartPos = new Vector2(0, 50);
    /// <summary>
    /// homeSeq is the endless loop. bumpSeq is rebuilt at the start of each loop pass, so the field
    /// holds only the latest pulse, which is the one StopHomeScreenAnimation kills.
    /// </summary>
    private Sequence homeSeq, bumpSeq;
    /// <summary>
    /// Image fields whose names contain "Avoid" go to avoidBack and take the back colour. All other
    /// images take the main colour.
    /// </summary>
    private List<Image> images, avoidBack;
    private List<Text> texts;
    /// <summary>
    /// Chapter counter advanced by GetChapNum. After the first call it stays in 1..3, and each
    /// reset to 0 makes the next colour chapter 1.
    /// </summary>
    private int tempChap = 0;

    [Header("Home Screen")]
    public Text homeTitle;
    public Text homeSububTitle1, homeSubTitle2, homeSubTitle3;
    public Image homePlay, homeSettings;

    [Header("Settings Screen")]
    public Image settingsBack;
    public Image settingsCredit, settingsSFX, settingsAudio, settingsHaptic, settingsCreditsAndroid, settingsRestore, settingsLanguage, settingsMoreGames, TwitterIcon;
    public Text settingsTalmeraGames;
    public Image settingsControlBorder, settingsControlEnable;
    public Text settingsControlDisableText;

    [Header("ChapterSelection Screen")]
    public Image chapterBack;
    public Image chapterNoAds, chapter1, chapter2, chapter3, chapterSpeed;

    [Header("SpeedRunStart Screen")]
    public Image speedStartBack;
    public Text speedStartTitle, speedStartSubTitle;
    public Image speedStartBestBackAvoid; public Text speedStartBestText, speedStartBestValue;
    public Image speedStartDeathBackAvoid; public Text speedStartDeathText, speedStartDeathValue;
    public Image speedStartStarsBackAvoid; public Text speedStartStarsText, speedStartStarsValue;
    public Image speedStartPlay;

    [Header("SpeedRunEnd Screen")]
    public Text speedEndTitle, speedEndChapter, speedEndBest, speedEndCurrent;
    public Image speedEndTimeBackAvoid; public Text speedEndBestTime, speedEndTimeText, speedEndCurrentTime;
    public Image speedEndDeathBackAvoid; public Text speedEndBestDeath, speedEndDeathText, speedEndCurrentDeath;
    public Image speedEndStarsBackAvoid; public Text speedEndBestStars, speedEndStarsText, speedEndCurrentStars;
    public Image speedEndDone;

    [Header("BottomOverlay Panel")]
    public Image bottomOverlayLeaderboardiOS;
    public Image bottomOverlayLeaderboardAndroid;
    public Image bottomOverlayAchievementAndroid;
    public Image bottomOverlayRateUs;

    [Header("LivesManagerScreen")]
    public Image livesTitleHeart; public Text livesTitleText;
    public Image livesFree, livesAd, livesBuy;
    public Image livesBack;

    [Header("LanguageScreen")]
    public Image languageHome;
    public Transform languageParent;

    [Header("ChapterCompletionScreen")]
    public Text chapCompTitle; public Text chapCompSubTitle;
    public Image chapCompRate, chapCompNext;
    public Image chapCompTwitterIcon; public Text chapCompTalmeraGames;

    [Header("GameCompletionScreen")]
    public Text gameCompTitle;
    public Image gameCompNext;
    public Image gameCompTwitterIcon; public Text gameCompTalmeraGames;

    [Header("Others")]
    public Transform chapterSpeedRunPlayBumpOnly;

    [Header("CreditsScreen")]
    public Image creditsBack;
    public Text creditsTitle;
    public Image creditsBGAvoid;
    public Transform creditsGroupParent;

    [Header("PremiumScreen")]
    public Image premiumHome;
    public Image premiumSkull1; public Text premiumInfinite;
    public Image premiumSkull2; public Text premiumRemoveAds;
    public Image premiumSkull3; public Text premiumFreeCheckpoint;
    public Image premiumBuy;

    [Header("Animation")]
    public float homeAnimDelay;

    void Awake()
    {
        // The lists must exist before any animation runs, because InitColor and SetColor walk them
        // without null checks.
        Init();
    }

    void Init()
    {
        images = new List<Image>();
        texts = new List<Text>();
        avoidBack = new List<Image>();

        // GetFields() with no binding flags returns only public fields. Private members such as
        // titleParent are never collected, and Transform fields match neither test below, so they
        // are never recoloured.
        FieldInfo[] fields = this.GetType().GetFields();

        foreach (FieldInfo field in fields)
        {
            if (field.GetValue(this) is Image)
            {
                // Matches "Avoid" anywhere in the field name, for example speedStartBestBackAvoid
                // or creditsBGAvoid.
                if (!field.Name.Contains("Avoid"))
                {
                    images.Add((Image)field.GetValue(this));
                }
                else
                {
                    avoidBack.Add((Image)field.GetValue(this));
                }
            }
            if (field.GetValue(this) is Text)
            {
                texts.Add((Text)field.GetValue(this));
            }
        }

        // Each language entry adds its own Image, the Image at child path 1/0, and the Text at
        // child path 0/1. An entry without those children makes GetChild throw, and a missing
        // component adds null to the list.
        for (int i = 0; i < languageParent.childCount; i++)
        {
            images.Add(languageParent.GetChild(i).GetComponent<Image>());
            images.Add(languageParent.GetChild(i).GetChild(1).GetChild(0).GetComponent<Image>());
            texts.Add(languageParent.GetChild(i).GetChild(0).GetChild(1).GetComponent<Text>());
        }

        // Each direct child of the credits group adds the Text on that child.
        for (int i = 0; i < creditsGroupParent.childCount; i++)
        {
            texts.Add(creditsGroupParent.GetChild(i).GetComponent<Text>());
        }
    }

    /// <summary>
    /// The wait of 3.691 s equals the intro's full length:
    /// 0.9+0.4+0.5+0.2+0.2+0.2+0.15+0.3+0.3+0.541 = 3.691.
    /// </summary>
    IEnumerator HomeAnimations()
    {
        HomeTitleAnimation();
        yield return new WaitForSeconds(3.691f);
    }

    /// <summary>
    /// HomeScreenAnimation sets this to true and StopHomeScreenAnimation sets it to false. Each
    /// colour callback checks it before recolouring.
    /// </summary>
    public bool isPlaying = false;

    /// <summary>
    /// The parent is moved as a whole, so the title and the subtitles slide together.
    /// </summary>
    Transform titleParent;

    public void HomeTitleAnimation()
    {
        AudioManager.Instance.HomeBGM.Play();
        titleParent = homeTitle.transform.parent;
        // Resets the group to its start position so that a replay begins from the same place and
        // not from titleFinalPos.
        titleParent.transform.localPosition = titleStartPos;
        // Everything starts hidden, and the sequence callbacks below reveal each element in turn.
        homeTitle.gameObject.SetActive(false);
        homeSettings.gameObject.SetActive(false);
        homePlay.gameObject.SetActive(false);
        homeSububTitle1.gameObject.SetActive(false);
        homeSubTitle2.gameObject.SetActive(false);
        homeSubTitle3.gameObject.SetActive(false);
        homeTitle.color = ColorsScript.Instance.redMajor;
        homeSububTitle1.color = ColorsScript.Instance.redMajor;
        homeSubTitle2.color = ColorsScript.Instance.redMajor;
        homeSubTitle3.color = ColorsScript.Instance.redMajor;
        homePlay.color = ColorsScript.Instance.redMajor;
        homeSettings.color = ColorsScript.Instance.redMajor;
        // Both clones are copied from the hidden title, so they start inactive. SetAsFirstSibling
        // draws them behind the real title.
        Text dummyTitle1 = Instantiate(homeTitle, titleParent);
        dummyTitle1.transform.SetAsFirstSibling();
        Text dummyTitle2 = Instantiate(homeTitle, titleParent);
        dummyTitle2.transform.SetAsFirstSibling();
        dummyTitle1.gameObject.SetActive(false);
        dummyTitle2.gameObject.SetActive(false);
        dummyTitle1.color = ColorsScript.Instance.blueMajor;
        dummyTitle2.color = ColorsScript.Instance.purpleMajor;
        homeTitle.color = ColorsScript.Instance.redMajor;
        // The clones sit 50 units to the left and right of the title. They slide onto it while
        // fading from blue and purple to red, which reads as one title merging.
        dummyTitle1.transform.localPosition = new Vector2(dummyTitle1.transform.localPosition.x - 50, dummyTitle1.transform.localPosition.y);
        dummyTitle2.transform.localPosition = new Vector2(dummyTitle2.transform.localPosition.x + 50, dummyTitle2.transform.localPosition.y);

        // Intro timeline. Each AppendInterval delays the next step, and each Join runs alongside
        // the step appended just before it.
        Sequence t = DOTween.Sequence();
        t.AppendInterval(0.9f);
        t.AppendCallback(() =>
        {
            homeTitle.gameObject.SetActive(true);
            dummyTitle1.gameObject.SetActive(true);
            dummyTitle2.gameObject.SetActive(true);
        });
        // The target is the title's position at the moment the tween is built. The clones share
        // its parent, so they land exactly on it.
        t.Append(dummyTitle1.transform.DOLocalMove(homeTitle.transform.localPosition, 0.4f).SetEase(Ease.InQuad));
        t.Join(dummyTitle2.transform.DOLocalMove(homeTitle.transform.localPosition, 0.4f).SetEase(Ease.InQuad));
        t.Join(dummyTitle1.DOColor(ColorsScript.Instance.redMajor, 0.4f).SetEase(Ease.InQuad));
        t.Join(dummyTitle2.DOColor(ColorsScript.Instance.redMajor, 0.4f).SetEase(Ease.InQuad));
        t.AppendInterval(0.5f);
        t.AppendCallback(() =>
        {
            // The clones are destroyed once merged. Only the real title, already red, stays
            // behind.
            Destroy(dummyTitle1.gameObject);
            Destroy(dummyTitle2.gameObject);
            homeSububTitle1.gameObject.SetActive(true);
        });
        t.AppendInterval(0.2f);
        t.AppendCallback(() =>
        {
            homeSubTitle2.gameObject.SetActive(true);
        });
        t.AppendInterval(0.2f);
        t.AppendCallback(() =>
        {
            homeSubTitle3.gameObject.SetActive(true);
        });
        t.AppendInterval(0.2f);
        // Runs only after all three subtitles have appeared, 0.2 s apart.
        t.Append(titleParent.DOLocalMove(titleFinalPos, 0.15f).SetEase(Ease.Linear));
        t.AppendInterval(0.3f);
        t.AppendCallback(() =>
        {
            homeSettings.gameObject.SetActive(true);
            homePlay.gameObject.SetActive(true);
        });
        t.AppendInterval(0.3f);
        t.AppendCallback(() =>
        {
            // With tempChap set to 2, GetChapNum returns 3. Arguments are evaluated left to right,
            // so the top-bar lookup also sees 3.
            tempChap = 2;
            InitColor(ColorsScript.Instance.GetLevelScreenColorForChapter(GetChapNum()), ColorsScript.Instance.GetTopBarColorForChapter(tempChap));
        });

        t.AppendInterval(0.541f);
        // The music is stopped here because HomeScreenAnimation starts it again after its own stop
        // call.
        t.OnComplete(() =>
        {
            AudioManager.Instance.HomeBGM.Stop();
            HomeScreenAnimation();
        });
    }

    public void HomeScreenAnimation()
    {
        // Kills any earlier loops and resets the button scales. This call also sets isPlaying to
        // false, so the line below must follow it.
        StopHomeScreenAnimation();
        isPlaying = true;
        AudioManager.Instance.HomeBGM.Play();
        // Starting from 0 makes InitColor apply chapter 1 at once, with no fade.
        tempChap = 0;
        InitColor(ColorsScript.Instance.GetLevelScreenColorForChapter(GetChapNum()), ColorsScript.Instance.GetTopBarColorForChapter(tempChap));
        homeSeq = DOTween.Sequence();

        // Runs at the start of every pass. Twelve targets scale to 1.1 and back twice, at 0.15 s
        // per step with a 0.1 s pause, for 0.7 s in all. bumpSeq plays apart from homeSeq and does
        // not delay the colour steps.
        homeSeq.AppendCallback(() =>
       {
           bumpSeq = DOTween.Sequence();

           bumpSeq.Append(homePlay.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapterNoAds.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(speedStartPlay.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(speedEndDone.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapterSpeedRunPlayBumpOnly.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(livesBuy.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapCompRate.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(gameCompNext.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(languageHome.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(creditsTitle.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(settingsCredit.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(premiumBuy.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));

           // This Append starts only after all the joined scale-ups above have finished, so all
           // twelve targets shrink together.
           bumpSeq.Append(homePlay.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapterNoAds.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(speedStartPlay.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(speedEndDone.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapterSpeedRunPlayBumpOnly.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(livesBuy.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapCompRate.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(gameCompNext.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(languageHome.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(creditsTitle.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(settingsCredit.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(premiumBuy.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));

           // Pause between the two pulses of one bump.
           bumpSeq.AppendInterval(0.1f);

           bumpSeq.Append(homePlay.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapterNoAds.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(speedStartPlay.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(speedEndDone.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapterSpeedRunPlayBumpOnly.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(livesBuy.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapCompRate.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(gameCompNext.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(languageHome.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(creditsTitle.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(settingsCredit.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(premiumBuy.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.15f).SetEase(Ease.Linear));

           bumpSeq.Append(homePlay.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapterNoAds.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(speedStartPlay.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(speedEndDone.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapterSpeedRunPlayBumpOnly.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(livesBuy.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(chapCompRate.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(gameCompNext.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(languageHome.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(creditsTitle.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(settingsCredit.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
           bumpSeq.Join(premiumBuy.transform.DOScale(new Vector3(1f, 1f, 1), 0.15f).SetEase(Ease.Linear));
       });

        // First of four colour steps. Starting from chapter 1, the first pass shows 2, 3, 1, 2 and
        // the next shows 3, 1, 2, 3. Because the count is four and the cycle is three, each pass
        // starts on a different chapter.
        homeSeq.AppendInterval(homeAnimDelay).AppendCallback(() =>
        {
            if (isPlaying)
            {
                SetColor(ColorsScript.Instance.GetLevelScreenColorForChapter(GetChapNum()), ColorsScript.Instance.GetTopBarColorForChapter(tempChap));
            }
        });

        homeSeq.AppendInterval(homeAnimDelay).AppendCallback(() =>
        {
            if (isPlaying)
            {
                SetColor(ColorsScript.Instance.GetLevelScreenColorForChapter(GetChapNum()), ColorsScript.Instance.GetTopBarColorForChapter(tempChap));
            }
        });

        homeSeq.AppendInterval(homeAnimDelay).AppendCallback(() =>
        {
            if (isPlaying)
            {
                SetColor(ColorsScript.Instance.GetLevelScreenColorForChapter(GetChapNum()), ColorsScript.Instance.GetTopBarColorForChapter(tempChap));
            }
        });

        homeSeq.AppendInterval(homeAnimDelay).AppendCallback(() =>
        {
            if (isPlaying)
            {
                SetColor(ColorsScript.Instance.GetLevelScreenColorForChapter(GetChapNum()), ColorsScript.Instance.GetTopBarColorForChapter(tempChap));
            }
        });

        // -1 makes the loop endless, so only Kill in StopHomeScreenAnimation ends it.
        homeSeq.SetLoops(-1);
    }

    public void StopHomeScreenAnimation()
    {
        // Both sequences are null before the first HomeScreenAnimation call.
        if (bumpSeq != null)
            bumpSeq.Kill();
        if (homeSeq != null)
            homeSeq.Kill();
        // A kill can stop a pulse mid-scale, for example at 1.05, so every bumped target is set
        // back to 1 explicitly.
        homePlay.transform.localScale = Vector2.one;
        chapterNoAds.transform.localScale = Vector2.one;
        speedStartPlay.transform.localScale = Vector2.one;
        speedEndDone.transform.localScale = Vector2.one;
        livesBuy.transform.localScale = Vector2.one;
        chapterSpeedRunPlayBumpOnly.localScale = Vector2.one;
        chapCompRate.transform.localScale = Vector2.one;
        gameCompNext.transform.localScale = Vector2.one;
        languageHome.transform.localScale = Vector2.one;
        creditsTitle.transform.localScale = Vector2.one;
        settingsCredit.transform.localScale = Vector2.one;
        premiumBuy.transform.localScale = Vector2.one;
        AudioManager.Instance.HomeBGM.Stop();
        isPlaying = false;
    }

    /// <summary>
    /// Advances tempChap before returning it and wraps past 3 back to 1. For example, 0 returns 1
    /// and 3 returns 1. Callers rely on this side effect, because they read tempChap again right
    /// after the call.
    /// </summary>
    private int GetChapNum()
    {
        tempChap += 1;
        if (tempChap > 3)
        {
            tempChap = 1;
        }
        return tempChap;
    }

    /// <summary>
    /// Fades every collected image and text to the chapter colour, and every "Avoid" image to the
    /// back colour, over 0.1 s. It runs from homeSeq's own callbacks, when homeSeq is already
    /// playing and takes no more tweens, so each fade plays on its own.
    /// </summary>
    private void SetColor(Color color, Color backColor)
    {
        for (int i = 0; i < images.Count; i++)
        {
            images[i].DOColor(color, 0.1f).SetEase(Ease.Linear);
        }
        for (int i = 0; i < texts.Count; i++)
        {
            texts[i].DOColor(color, 0.1f).SetEase(Ease.Linear);
        }
        for (int i = 0; i < avoidBack.Count; i++)
        {
            avoidBack[i].DOColor(backColor, 0.1f).SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// Sets the colours directly, with no tween, so they apply at once. The two animation starts
    /// use it, while each loop step fades with SetColor.
    /// </summary>
    private void InitColor(Color color, Color backColor)
    {
        for (int i = 0; i < images.Count; i++)
        {
            images[i].color = color;
        }
        for (int i = 0; i < texts.Count; i++)
        {
            texts[i].color = color;
        }
        for (int i = 0; i < avoidBack.Count; i++)
        {
            avoidBack[i].color = backColor;
        }
    }
}
