/*
 * Runs the bedroom scene's screen flow. The intro fades a black panel and slides the grid up,
 * undoing the offset that ResetAnimations applies in Awake. It then reveals the room-selection
 * button and, on the first visit only, two tutorial dialogues before the grid buttons start
 * pulsing. The done button hides the grid, launches fireworks and then reveals the menu buttons
 * for capturing, replaying or returning.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using CaptureAndSaveLib;

public class BedroomScene : MonoBehaviour
{

    public RectTransform grid;
    public RectTransform gridContent;
    public Image panel;

    public RectTransform tutorialDialogue1;
    public RectTransform tutorialDialogue2;

    private const string PREFS_TUTORIAL = "Bedroom_Show_Tutorial_PREFS2";

    public RectTransform[] menuButtons;
    public RectTransform roomSelectionButton;

    void Awake()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        ResetAnimations();
    }

    public void Show()
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        ShowAnimations();
    }

    void OnDisable()
    {
        AdController.SharedInstance().HideAdmobBanner();
    }

    void ShowAnimations()
    {
        float animTime = 0.375f;
        // totalTime is a running schedule: the fade starts at 0.1 s, the grid slide at 0.475 s,
        // the room-selection button at 2.85 s and the first tutorial at 3.225 s.
        float totalTime = 0f + 0.1f;

        panel.DOFade(0, animTime).SetDelay(totalTime)
            .SetEase(Ease.Linear).OnComplete(() =>
            {
                panel.gameObject.SetActive(false);
            });

        totalTime += animTime;
        ShowGrid().SetDelay(totalTime);

        totalTime += 2 + animTime;

        roomSelectionButton.DOScale(1, animTime).SetDelay(totalTime)
            .SetEase(Ease.OutBack);

        totalTime += animTime;

        // The prefs flag defaults to 1 and is cleared at once, so the tutorials play only on the
        // first visit. On later visits both dialogues are destroyed unused.
        int showTutorial = PlayerPrefs.GetInt(PREFS_TUTORIAL, 1);

        if (showTutorial == 1)
        {
            PlayerPrefs.SetInt(PREFS_TUTORIAL, 0);

            float waitForTutorialDialogueToDisappear = 3;
            // Positioning happens in OnStart, after the grid slide has finished, so the dialogue
            // lands beside the first grid button's final position.
            tutorialDialogue1.DOScale(1, animTime).SetDelay(totalTime)
                .SetEase(Ease.OutBack)
                .OnStart(() =>
                {
                    // place tutorial dialogue 1 down
                    Vector3 pos = gridContent.GetChild(0).position;
                    pos.x += 1;
                    pos.y += 0.5f;
                    tutorialDialogue1.transform.position = pos;
                })
                .OnComplete(() => {
                    tutorialDialogue1.DOScale(0, animTime).SetDelay(waitForTutorialDialogueToDisappear)
                        .SetEase(Ease.InBack)
                        .OnComplete(() =>
                        {
                            Destroy(tutorialDialogue1.gameObject);
                        });
                });

            // Each tutorial adds 4.5 s, so the second starts at 7.725 s and the grid pulse at
            // 13.225 s. With no tutorial the pulse starts at 4.225 s.
            totalTime += waitForTutorialDialogueToDisappear + 1.5f;

            tutorialDialogue2.DOScale(1, animTime).SetDelay(totalTime)
                .SetEase(Ease.OutBack)
                .OnStart(() =>
                {
                    // place tutorial dialogue 2 down
                    Vector3 pos = gridContent.GetChild(1).position;
                    pos.x += 1;
                    pos.y += 0.5f;
                    tutorialDialogue2.transform.position = pos;
                })
                .OnComplete(() => {
                    tutorialDialogue2.DOScale(0, animTime).SetDelay(waitForTutorialDialogueToDisappear)
                        .SetEase(Ease.InBack)
                        .OnComplete(() =>
                        {
                            Destroy(tutorialDialogue2.gameObject);
                        });
                });

            totalTime += waitForTutorialDialogueToDisappear + 1.5f;
        }
        else
        {
            Destroy(tutorialDialogue1.gameObject);
            Destroy(tutorialDialogue2.gameObject);
        }

        for (int i = 0; i < gridContent.childCount; i++)
            gridContent.GetChild(i).GetComponent<RectTransform>().DOScale(1.06f, 1.5f).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo).SetDelay(totalTime + 1);

        totalTime += 1.5f;

        SoundController.SharedController().PlayBackgroundMusic(SoundController.SharedController().GameBGSound);
    }

    void ResetAnimations()
    {
        panel.color = Color.black;
        panel.gameObject.SetActive(true);

        Vector2 pos = grid.anchoredPosition;
        // Pushing the grid down by its own height hides it below its resting place, and ShowGrid
        // adds the same height back.
        pos.y -= grid.sizeDelta.y;
        grid.anchoredPosition = pos;
    }

    public void OnClickDone(RectTransform rt)
    {
        SoundController.SharedController().PlayFX(SoundController.SharedController().ButtonSound);
        SoundController.SharedController().PlayApplauseEffect();

        float animTime = GameController.StandardAnimTime;
        float delay = 0.1f;

        rt.DOKill();
        rt.DOScale(0, animTime).SetEase(Ease.InBack).SetDelay(delay);
        delay += animTime;

        HideGrid(delay);
        delay += animTime;

        int totalFireWorks = 10;
        for (int i = 0; i < totalFireWorks; i++)
        {
            float duration = UnityEngine.Random.Range(0.2f, 0.75f);
            // Each firework is scheduled at the running delay, then a random gap of 0.2 to 0.75 s
            // is added. The ten bursts are therefore unevenly spaced, and the menu buttons wait
            // for the last one.
            Invoke("showFireWorks", delay);
            delay += duration;
        }

        for (int i = 0; i < menuButtons.Length; i++)
        {
            menuButtons[i].gameObject.SetActive(true);
            // Menu buttons appear one after another, each animTime after the previous one.
            menuButtons[i].DOScale(1, animTime).SetEase(Ease.OutBack).SetDelay(delay);
            delay += animTime;
        }
    }

    void showFireWorks()
    {
        Transform t = GameController.getParticleSystem("Fireworks").transform;
        // Each burst lands at a random point between -6 and 6 on x and between -1 and 5 on y, and
        // is destroyed after three seconds.
        t.position = new Vector3(UnityEngine.Random.Range(-6f, 6f), UnityEngine.Random.Range(-1f, 5f), 0);

        Destroy(t.gameObject, 3);

        SoundController.SharedController().PlayFX(SoundController.SharedController().FireworkSound);

    }

    public void OnClickCapture(RectTransform rt)
    {
        AdController.SharedInstance().HideAdmobBanner();
        SoundController.SharedController().PlayFX(SoundController.SharedController().CameraShutterSound);
        CaptureAndSave ss = GameController.SharedInstance().snapShot;
        ss.FILENAME_PREFIX = "bedroom";
        ss.CaptureAndSaveToAlbum();
    }

    public void OnClickMainMenu(RectTransform rt)
    {
        SoundController.SharedController().PlayButtonSound();

        // The next scene is created and shown before this one is destroyed, then a fullscreen ad
        // is requested. Replay follows the same order with a fresh bedroom scene.
        GameController.SharedInstance().InstantiateRoomSelectionScene().Show();
        GameController.SharedInstance().DestroyMe(gameObject);
        AdController.SharedInstance().ShowBestFullscreenAd();
    }

    public void OnClickReplay(RectTransform rt)
    {
        SoundController.SharedController().PlayButtonSound();
        GameController.SharedInstance().InstantiateBedroomScene().Show();
        GameController.SharedInstance().DestroyMe(gameObject);
        AdController.SharedInstance().ShowBestFullscreenAd();
    }

    public Tweener HideGrid(float delay)
    {
        // The target is worked out from the grid's position at call time, so this assumes the grid
        // is resting where ShowGrid left it.
        Vector2 pos = grid.anchoredPosition;
        pos.y -= grid.sizeDelta.y;
        return grid.DOAnchorPos(pos, 0.5f).OnPlay(() => {
            SoundController.SharedController().PlayFX(SoundController.SharedController().WhooshSound);
        })
            .SetEase(Ease.InQuad)
            .SetDelay(delay).OnComplete(() =>
            {
                // The banner returns once the grid has gone and is hidden again when the scene is
                // disabled.
                AdController.SharedInstance().ShowAdmobBanner();
            });
    }

    public Tweener ShowGrid()
    {
        Vector2 pos = grid.anchoredPosition;
        pos.y += grid.sizeDelta.y;
        return grid.DOAnchorPos(pos, 0.5f).OnPlay(() => {
            SoundController.SharedController().PlayFX(SoundController.SharedController().WhooshSound);
        })
            .OnComplete(() => {
                // After sliding in, the scroll view is given a rightward velocity of 2000, so the
                // content scrolls on its own.
                grid.GetComponent<ScrollRect>().velocity = Vector2.right * 2000;
            });
    }

    public void OnClickHint()
    {
        SoundController.SharedController().PlayButtonSound();
    }
}
