/*
 * Drives the bedroom grid. Each grid button maps through a container to an item, a resource folder
 * and an index. Clicking an unlocked button shows or updates that item with a particle burst. A
 * locked button opens a rewarded-video dialogue, and a completed video stores the unlock in
 * PlayerPrefs and replays the click. Once enough distinct indices have been placed, the done
 * button appears and pulses.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

[System.Serializable]
public class BedroomItemContainer
{

    public int index;
    public BedroomItem item;
    public Transform triggerdByButton;
    public string resourceFolderName;

    /// <summary>
    /// Linear search that returns the first container whose index matches, or null when none does.
    /// </summary>
    public static BedroomItemContainer getItemBy(BedroomItemContainer[] items, int index)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].index == index)
                return items[i];
        }
        return null;
    }

    public static BedroomItemContainer getItemBy(BedroomItemContainer[] items, Transform triggerdByButton)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].triggerdByButton == triggerdByButton)
                return items[i];
        }
        return null;
    }
}

public class BedroomItemManager : MonoBehaviour
{

    [SerializeField]
    private RectTransform gridParent;

    public RectTransform tutorialDialogue4;
    public RectTransform doneButton;

    private List<int> itemsPlaced;

    private bool isTutorialAlreadyShown = false;

    private GameObject prevParticleSystem;
    private int prevItemType = 0;

    private RectTransform selectedTransform;

    public GameObject videoAdDialogue;

    void Start()
    {
        itemsPlaced = new List<int>(BedroomResourceManager.TOTAL_ITEMS);

        // At start, unlocked buttons other than index 0 have their first child hidden, the same
        // child that a successful click hides.
        foreach (Transform child in gridParent)
        {
            int index = BedroomItemContainer.getItemBy(BedroomResourceManager.SharedInstance().containers, child).index;
            if (index != 0)
            {
                if (getIsOpened(index.ToString()))
                {
                    child.GetChild(0).gameObject.SetActive(false);
                }
            }
        }

        prevParticleSystem = BedroomResourceManager.SharedInstance().getParticleSystem(prevItemType);
    }

    void OnEnable()
    {
        AdController.SharedInstance().CacheRewardedVideos();
        // The handler is subscribed only while the manager is enabled, and OnDisable removes it
        // again.
        AdController.onRewardedVideoAd += HandleonRewardedVideoAd;
    }

    void OnDisable()
    {
        AdController.onRewardedVideoAd -= HandleonRewardedVideoAd;
    }

    public void OnClickGridItem(RectTransform rt)
    {
        SoundController.SharedController().PlayButtonSound();
        int index = BedroomItemContainer.getItemBy(BedroomResourceManager.SharedInstance().containers, rt).index;

        // A locked button stops here and is remembered, so the ad handler knows what to unlock and
        // the tooltip knows where to point.
        if (index != 0 && !getIsOpened(index.ToString()))
        {
            selectedTransform = rt;
            videoAdDialogue.SetActive(true);
            return;
        }

        rt.GetChild(0).gameObject.SetActive(false);

        rt.DOKill();
        rt.localScale = Vector3.one;
        rt.DOShakeScale(1.5f, 0.1f);

        SoundController.SharedController().PlayParticleEffect();

        // The particle instance is replaced only when the item type changes. Clicking the same
        // type reuses it, and switching it off and on restarts its effect.
        if (index != prevItemType)
        {
            prevItemType = index;
            Destroy(prevParticleSystem);
            prevParticleSystem = BedroomResourceManager.SharedInstance().getParticleSystem(prevItemType);
        }

        BedroomItem item = BedroomItemContainer.getItemBy(BedroomResourceManager.SharedInstance().containers, rt).item;
        prevParticleSystem.transform.position = item.transform.position;
        prevParticleSystem.SetActive(false);
        prevParticleSystem.SetActive(true);

        // Types 0, 9, 10 and 11 only cycle their sprite, with no shake, cross button or tutorial.
        // These are the same types BedroomItem leaves at their set size.
        if (index == 0 || index == 9 || index == 10 || index == 11)
        {
            item.UpdateSprite(index);
        }
        else
        {
            item.Show(index);
            if (!isTutorialAlreadyShown)
            {
                isTutorialAlreadyShown = true;
                showTutorial(item.transform);
            }
        }


        // Each distinct index counts once, so with TOTAL_ITEMS at 8 the done button appears on the
        // eighth different type clicked.
        if (!itemsPlaced.Contains(index))
        {
            itemsPlaced.Add(index);

            if (itemsPlaced.Count >= BedroomResourceManager.TOTAL_ITEMS)
            {
                doneButton.gameObject.SetActive(true);
                doneButton.DOScale(1, 0.5f).SetEase(Ease.OutBack).SetDelay(0.75f).OnComplete(() =>
                {
                    doneButton.DOScale(1.1f, 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
                });
            }
        }
    }

    void OnDestroy()
    {
        if (prevParticleSystem)
        {
            Destroy(prevParticleSystem);
        }
    }

    void showTutorial(Transform t)
    {
        Vector3 pos = t.position;
        pos.y += 1;
        pos.x += 1;
        tutorialDialogue4.SetParent(t);
        tutorialDialogue4.position = pos;

        tutorialDialogue4.DOScale(1, 0.5f).SetDelay(2).SetEase(Ease.OutBack).OnComplete(()=> {
            // The dialogue is destroyed once it has shrunk away, and the caller's flag keeps this
            // from running a second time.
            tutorialDialogue4.DOScale(0, 0.5f).SetEase(Ease.InBack).SetDelay(5).OnComplete(()=> {
                Destroy(tutorialDialogue4.gameObject);
            });
        });
    }

    bool getIsOpened(string key)
    {
        // Keys 1 to 5 are always open, and so is everything when the game-wide flag is set. Other
        // keys need a stored 1, so item 7 is read from the key 7RoomDesigning.
        if (GameController.SharedInstance().isEverythingOpened || key == "1" || key == "2" || key == "3" || key == "4" || key == "5")
            return true;
        else
            return PlayerPrefs.GetInt(key + "RoomDesigning", 0) == 1;
    }

    void setIsOpened(string key)
    {
        PlayerPrefs.SetInt(key + "RoomDesigning", 1);
    }

    void HandleonRewardedVideoAd(AdStatus status, string message)
    {
        if (status == AdStatus.Completed)
        {
            int index = BedroomItemContainer.getItemBy(BedroomResourceManager.SharedInstance().containers, selectedTransform).index;
            setIsOpened(index.ToString());

            // Replaying the click after the unlock is saved lets it pass the lock check and place
            // the item.
            OnClickGridItem(selectedTransform);
            SoundController.SharedController().PlayApplauseEffect();
        }
    }

    public void OnClickVideoDialogueClose()
    {
        videoAdDialogue.SetActive(false);
    }

    public void OnClickVideoDialogueWatch()
    {
        // When no video can be shown, a tooltip says so at the selected button. The dialogue
        // closes either way.
        if (!AdController.SharedInstance().ShowBestRewardedVideo())
            Tooltip.getInstance(selectedTransform).Configure("No Video Ad is available.", Tooltip.Orientation.TOP_RIGHT).Show(selectedTransform.position);
        videoAdDialogue.SetActive(false);
    }
}
