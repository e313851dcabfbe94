/*
 * Plays the room chooser's entry animation and sends each room button to its activity. Awake hides
 * the title and rooms behind a black panel. Show brings the chooser to the front and runs the
 * timed tweens. Each click removes its Button, plays the button sound and a shake, and then
 * switches. Painting loads a scene by build index. Room design, dressing and back go through
 * GameController instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class RoomSelectionScene : MonoBehaviour
{
    public Image panel;
    public RectTransform title;
    public RectTransform[] rooms;

    private Vector2 titlePosToMove;

    void Awake()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        ResetAnimations();
    }

    public void Show()
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);

        ShowAnimations();
    }

    void OnEnable()
    {
        AdController.SharedInstance().HideAdmobBanner();
    }

    void ShowAnimations()
    {
        // Worked example with three rooms and a duration of 0.375: the fade runs from 0 to 0.375s
        // and the title drops at 0.375s. The rooms pop in at 0.75, 0.9375 and 1.125s. After a
        // 0.75s gap, their 1.5s pulses start 0.75s apart, beginning at 2.0625s.
        float duration = GameController.StandardAnimTime * 0.75f;
        float totalDuration = 0.0f;

        panel.DOFade(0.0f, duration).SetEase(Ease.OutQuad).SetDelay(totalDuration).OnComplete(() => Destroy(panel.gameObject));
        totalDuration += duration;

        title.DOAnchorPos(titlePosToMove, duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
        totalDuration += duration;

        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].DOScale(1.0f, duration).SetEase(Ease.OutBack).SetDelay(totalDuration);
            totalDuration += duration / 2;
        }
        totalDuration += duration * 2;

        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].DOScale(1.05f, duration * 4f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(totalDuration);
            totalDuration += duration * 2;
        }

    }

    void ResetAnimations()
    {
        panel.color = Color.black;
        panel.gameObject.SetActive(true);

        // Saves the title's layout position before moving it off the top, so ShowAnimations can
        // drop it back into place.
        titlePosToMove = title.anchoredPosition;
        title.anchoredPosition = new Vector2(0.0f, 1000.0f);

        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].localScale = Vector3.zero;
        }
    }

    public void OnClickPaintingScene(RectTransform rt)
    {
        Destroy(rt.GetComponent<Button>());
        SoundController.SharedController().PlayButtonSound();
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f);
        // The scene is loaded by build index, so this depends on the scene order in the build
        // settings.
        SceneManager.LoadSceneAsync(2);
    }

    public void OnClickRoomDesignScene(RectTransform rt)
    {
        Destroy(rt.GetComponent<Button>());
        SoundController.SharedController().PlayButtonSound();
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f);
		// Unlike the main menu's play button, the switch here does not wait for the shake to end.
		GameController.SharedInstance().DestroyMe(gameObject);
		GameController.SharedInstance().InstantiateBedroomScene().Show();
    }


    public void OnClickDressingScene(RectTransform rt)
    {
        Destroy(rt.GetComponent<Button>());
        SoundController.SharedController().PlayButtonSound();
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f);
        GameController.SharedInstance().DestroyMe(gameObject);
		GameController.SharedInstance().InstantiateDressingScene().Show();
    }

    public void OnClickBack(RectTransform rt)
    {
        Destroy(rt.GetComponent<Button>());
        SoundController.SharedController().PlayButtonSound();
        rt.DOShakeScale(0.5f, 0.1f, 10, 90.0f);
        GameController.SharedInstance().DestroyMe(gameObject);
        GameController.SharedInstance().InstantiateMainMenuScene().Show();
    }

    
}
