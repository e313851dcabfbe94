/*
 * Runs the main menu. Awake records where the logo rests and hides the menu. Show brings the menu
 * to the front and plays a sequence of tweens timed by delays. Each button handler plays a sound
 * and a shake before it acts. The music and sound toggles show the opposite of SoundController's
 * saved flags, so a toggle that is on means muted. When Play is pressed, the menu hands control to
 * GameController.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainMenuScene : MonoBehaviour
{
    public Image panel;
    public RectTransform logo;
    public RectTransform[] buttons;
    public AudioClip MainMenuBgMusic;

    private Vector2[] initialAnchoredPositions = new Vector2[3];

    public Toggle musicButton;
    public Toggle soundButton;

    void Start()
    {

        musicButton.isOn = !SoundController.IsMusicOn();
        soundButton.isOn = !SoundController.IsSoundOn();
    }

    void Awake()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        // This runs before any Show call, so the position saved here is where ShowAnimations later
        // moves the logo back to.
        ResetAnimations();
     }

     void OnEnable()
     {
         AdController.SharedInstance().HideAdmobBanner();
     }

    void ShowAnimations()
    {
        float duration = GameController.StandardAnimTime;
        float totalDuration = 0.0f;

        // Every tween starts at once and is ordered only by its delay. With a duration of 0.5, the
        // panel fades from 0 to 0.5s, the logo drops in at 0.5s and button 0 appears at 1.0s.
        // Buttons 1 to 3 appear at 1.5s, buttons 4 and 5 at 2.0s, and the idle loops begin at
        // 3.0s.
        panel.DOFade(0.0f, duration).SetEase(Ease.OutQuad).SetDelay(totalDuration).OnComplete(() => Destroy(panel.gameObject));
        totalDuration += duration;

        logo.DOAnchorPos(initialAnchoredPositions[0], duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
        // The squash starts halfway through the drop, at 0.75s. Its two yoyo loops of 0.25s return
        // the logo to its start scale by 1.25s.
        logo.DOScale(new Vector3(1.25f, 0.75f, 1.0f), duration / 2).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetDelay(totalDuration + duration / 2);
        totalDuration += duration;

        // buttons must hold at least six entries, because indices 0 to 5 are used directly.
        buttons[0].DOScale(Vector3.one, duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
        totalDuration += duration;

        buttons[1].DOScale(Vector3.one, duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
        buttons[2].DOScale(Vector3.one, duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
        buttons[3].DOScale(Vector3.one, duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
        totalDuration += duration;

        buttons[4].DOScale(Vector3.one, duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
        buttons[5].DOScale(Vector3.one, duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
        totalDuration += duration;

        totalDuration += duration;

        // Button 0 pulses up to 1.1 forever. The loop below starts at index 1, so button 0 does
        // not rock.
        buttons[0].DOScale(1.1f, duration).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(totalDuration);
        for (int i = 1; i < buttons.Length; i++)
        {
            // Starting at -10 degrees and yoyoing to +10 makes each button rock evenly on both
            // sides of upright.
            buttons[i].localRotation = Quaternion.Euler(0.0f, 0.0f, -10.0f);
            buttons[i].DORotate(new Vector3(0.0f, 0.0f, 10.0f), duration).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(totalDuration);
        }

        SoundController.SharedController().PlayBackgroundMusic(MainMenuBgMusic);
    }

    void ResetAnimations()
    {
        panel.color = Color.black;
        panel.gameObject.SetActive(true);

        foreach (RectTransform button in buttons)
        {
            button.localScale = Vector3.zero;
        }

        initialAnchoredPositions[0] = logo.anchoredPosition;
        logo.anchoredPosition = new Vector2(0.0f, 300.0f);
    }

    public void OnClickPlay(RectTransform rt)
    {
        // Removing the Button stops a second tap from starting the switch twice while the shake
        // runs.
        Destroy(rt.GetComponent<Button>());
        SoundController.SharedController().PlayButtonSound();
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f).OnComplete(() => {

			// The switch waits until the 0.5s shake has finished.
			GameController.SharedInstance().DestroyMe(gameObject);
			GameController.SharedInstance().InstantiateRoomSelectionScene().Show();
        } );
    }

    public void OnClickTitle(RectTransform rect)
    {
        SoundController.SharedController().PlayButtonSound();
        // Killing the tweens by id first means repeated taps restart the pulse instead of stacking
        // tweens. The four yoyo loops end at scale 1 because the count is even.
        DOTween.Kill("logoScaling");
        rect.DOScale(1f, 0.125f).SetId("logoScaling").OnComplete(() => rect.DOScale(1.2f, 0.25f).SetId("logoScaling").SetEase(Ease.InOutSine).SetLoops(4,LoopType.Yoyo));
    }

    public void Show()
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);

        ShowAnimations();
    }

    public void OnClickMoreFun(RectTransform rt)
    {
        SoundController.SharedController().PlayButtonSound();
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f).OnComplete(() => {
            // If the more-apps call returns false, a full-screen ad is shown instead.
            if (!AdController.SharedInstance().ShowChartboostMoreApps())
            {
                AdController.SharedInstance().ShowBestFullscreenAd();
            }
        });
    }

    public void OnClickRateUs(RectTransform rt)
    {
        SoundController.SharedController().PlayButtonSound();
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f);

        // On other platforms, only the sound and the shake happen.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(GameController.RATE_APP_URL_IOS);
        }
    }

    public void OnClickQuit(RectTransform rt)
    {
        SoundController.SharedController().PlayButtonSound();
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f).OnComplete(() => {
            // Quitting in OnComplete lets the shake finish first.
            Application.Quit();
        });
    }

    public void OnClickMusic(RectTransform rt)
    {
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f);
        // The toggle's isOn means muted, so it is negated before being passed as the enabled flag.
        SoundController.SharedController().OnClickedMusicButton(!rt.GetComponent<Toggle>().isOn);
    }

    public void OnClickSound(RectTransform rt)
    {
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f);
        SoundController.SharedController().OnClickedSoundButton(!rt.GetComponent<Toggle>().isOn);
    }
}
