/*
 * Runs the dressing screen's presentation: the intro (fading the black panel, sliding the
 * character in, showing the main grid and home button), the switch from home to done button when
 * DressingItemManager reports completion, and the finale after Done with button animations,
 * particles, sounds and an ad. It also handles navigation to the main menu or a fresh dressing
 * scene, and screen capture. It needs a DressingItemManager on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DressingScene : MonoBehaviour {

	public Image panel;
    public GameObject buttons;
	public Transform captureButton;
	public Transform replayButton;
	public Transform homeButton;
    public Transform moreFunButton;
    public Transform doneButton;

    public RectTransform character;
    public RectTransform mainGridTransform;

    /// <summary>
    /// Only index 0 is used; it holds the character's designed position, which the intro slides
    /// back to.
    /// </summary>
    Vector2[] initialAnchoredPositions = new Vector2[2];

    private const int SHAKE_VIBRATO = 10;

    // Use this for initialization
    void Awake(){
        // Awake moves the character off screen before Show, so the intro has somewhere to slide in
        // from.
        Screen.orientation = ScreenOrientation.Portrait;
		ResetAnimations();
	}

	public void Show()
	{
		// Becomes the first sibling before it is activated, which puts it before any scene still
		// being torn down.
		this.transform.SetAsFirstSibling();
		this.gameObject.SetActive(true);
        ShowAnimations();
	}

    void ShowAnimations()
    {
        // Each step starts one animTime after the previous one: panel at 0 s, character at 0.5 s,
        // main grid at 1 s, home button at 1.5 s.
        var animTime = GameController.StandardAnimTime;
        var delay = 0f;

        panel.DOFade(0, animTime).SetEase(Ease.Linear).SetDelay(delay).OnComplete(() => { 
            // The panel is destroyed once it has faded out.
            Destroy(panel.gameObject);
        });
        delay += animTime;
        character.DOAnchorPos (this.initialAnchoredPositions [0], animTime).SetEase(Ease.OutBack).SetDelay(delay);
        delay += animTime;

        this.GetComponent<DressingItemManager>().ShowMainGrid().SetDelay(delay);
        delay += animTime;

        this.homeButton.DOScale (1, animTime).SetEase(Ease.OutBack).SetDelay(delay);
        delay += animTime;
    }

    void ResetAnimations()
    {
        panel.color = Color.black;
        this.initialAnchoredPositions[0] = this.character.anchoredPosition;
        var position = this.character.anchoredPosition;
        // Shifts the character 700 units left of where it was designed; ShowAnimations brings it
        // back.
        position.x -= 700;
        this.character.anchoredPosition = position;
    }

    public void OnClickMainMenu(RectTransform rt)
    {
        rt.DOShakeScale(0.5f, 0.1f, SHAKE_VIBRATO);
        // Removing the Button stops repeated taps from creating more scenes while this one is
        // being torn down.
        Destroy(rt.GetComponent<Button>());

        SoundController.SharedController().PlayButtonSound();

        GameController.SharedInstance().InstantiateMainMenuScene().Show();

        // DestroyMe deactivates this scene at once and destroys it a second later.
        GameController.SharedInstance().DestroyMe(this.gameObject);

        AdController.SharedInstance().ShowBestFullscreenAd();
    }

    public void OnClickReplay(RectTransform rt)
    {
        rt.DOShakeScale(0.5f, 0.1f, SHAKE_VIBRATO);
        Destroy(rt.GetComponent<Button>());
        SoundController.SharedController().PlayButtonSound();

        GameController.SharedInstance().InstantiateDressingScene().Show();

        GameController.SharedInstance().DestroyMe(this.gameObject);
    }



    public void OnClickCapture(RectTransform rt)
    {
        rt.DOShakeScale(0.5f, 0.1f, SHAKE_VIBRATO);

        SoundController.SharedController().PlayFX(SoundController.SharedController().CameraShutterSound);

        // The button group is hidden for 2 seconds around the capture, and any pending fireworks
        // are cancelled.
        this.TurnOffButtonsForAMoment();

        GameController.SharedInstance().snapShot.CaptureAndSaveToAlbum();
    }

    public void OnClickMoreFun(RectTransform rt)
    {
		SoundController.SharedController().PlayButtonSound();
		// The ad is requested only after the shake finishes; if the more-apps ad is not shown, a
		// fullscreen ad is shown instead.
		rt.DOShakeScale(0.5f, 0.1f, SHAKE_VIBRATO).OnComplete(() => {
			if (!AdController.SharedInstance().ShowChartboostMoreApps())
			{
				AdController.SharedInstance().ShowBestFullscreenAd();
			}
		});
    }

    public void OnClickDone(RectTransform rt)
    {
        rt.DOShakeScale(0.5f, 0.1f, SHAKE_VIBRATO);

        this.GetComponent<DressingItemManager>().HideMainGrid();
        this.GetComponent<DressingItemManager>().HideSubGrid();

        var animTime = GameController.StandardAnimTime;
        var delay = 0f;

        // The done button shrinks away, then home, capture, replay and more-fun pop in 0.5 s
        // apart, so delay is 2.5 s when the rocking starts.
        this.doneButton.DOScale (0, animTime).SetEase(Ease.InBack).SetDelay(delay);
        delay += animTime;

        this.homeButton.DOScale (1, animTime).SetEase(Ease.OutBack).SetDelay(delay);
        delay += animTime;

        this.captureButton.DOScale (1, animTime).SetEase(Ease.OutBack).SetDelay(delay);
        delay += animTime;

        this.replayButton.DOScale (1, animTime).SetEase(Ease.OutBack).SetDelay(delay);
        delay += animTime;

        this.moreFunButton.DOScale (1, animTime).SetEase(Ease.OutBack).SetDelay(delay);
        delay += animTime;

        // Buttons start tilted −10° and swing to +10° and back forever, with slightly different
        // periods so they stay out of step.
        this.homeButton.localRotation = Quaternion.Euler(new Vector3(0,0,-10));
        this.replayButton.localRotation = Quaternion.Euler(new Vector3(0,0,-10));
        this.captureButton.localRotation = Quaternion.Euler(new Vector3(0,0,-10));



        this.homeButton.DORotate (new Vector3 (0, 0, 10), 0.9f).SetEase(Ease.InOutSine).SetDelay(delay).SetLoops(-1, LoopType.Yoyo);
        this.replayButton.DORotate (new Vector3 (0, 0, 10), 1).SetEase(Ease.InOutSine).SetDelay(delay).SetLoops(-1, LoopType.Yoyo);
        this.captureButton.DORotate (new Vector3 (0, 0, 10), 0.8f).SetEase(Ease.InOutSine).SetDelay(delay).SetLoops(-1, LoopType.Yoyo);
        this.moreFunButton.DORotate (new Vector3 (0, 0, 10), 0.8f).SetEase(Ease.InOutSine).SetDelay(delay).SetLoops(-1, LoopType.Yoyo);




        SoundController.SharedController().PlayApplauseEffect();

        GameObject sparkles = GameController.getParticleSystem("Sparkles");
        sparkles.SetActive(true);
        Destroy(sparkles, 5);

        for (int i = 0; i < 6; i++)
        {
            // The delays add up. With every random draw equal to 0.1, fireworks fire at 2.5, 2.6,
            // 2.8, 3.1, 3.5 and 4.0 s. The fullscreen ad fires at the last delay.
            delay += i * Random.Range(0.1f, 0.25f);
            Invoke("ShowFireworks", delay);
        }

        AdController.SharedInstance().HideAdmobBanner();
        Invoke("ShowAd", delay);
    }

    void ShowAd()
    {
        AdController.SharedInstance().ShowBestFullscreenAd();
    }

    void ShowFireworks()
    {
        GameObject fireworks = GameController.getParticleSystem("Fireworks");
        fireworks.transform.position = new Vector3(Random.Range(2, -2), Random.Range(2, -2), 0);
        fireworks.SetActive(true);
        SoundController.SharedController().PlayFX(SoundController.SharedController().FireworkSound);
        Destroy(fireworks, 3);
    }

    public void OnDressingCompleted()
    {
        var animTime = GameController.StandardAnimTime;
        var delay = 0f;

        // Called by DressingItemManager when enough categories are picked; the home button gives
        // way to the done button.
        this.homeButton.DOScale (0, animTime).SetEase(Ease.InBack).SetDelay(delay);
        delay += animTime;

        this.doneButton.DOScale (1, animTime).SetEase(Ease.OutBack).SetDelay(delay);
    }

    void TurnOffButtonsForAMoment()
    {
        buttons.SetActive(false);
        CancelInvoke("ShowFireworks");
        Invoke("turnOnButtons", 2);
    }

    void turnOnButtons()
    {
        buttons.SetActive(true);
    }
}
