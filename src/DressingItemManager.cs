/*
 * Drives the dress-up UI: a main grid of category buttons picks a DressType, and a horizontally
 * scrolling sub grid is rebuilt with that category's sprites so the player can apply one to the
 * character. Each DressUpContainer links a DressType to its Image, the main-grid button that
 * selects it and a resource folder name. Items past a fixed index stay locked until a rewarded
 * video completes, and the unlock is stored in PlayerPrefs. Picked categories are tracked to
 * decide when DressingScene is told that dressing is complete and when the main grid scrolls up.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class DressUpContainer
{
    public DressType dressType;
    public Image image;
    public Transform triggerdByButton;
    public string resourceFolderName;

    /// <summary>
    /// Linear search that returns the first container whose dressType matches, so duplicates after
    /// the first are never returned; when nothing matches it logs an error and returns null.
    /// </summary>
    public static DressUpContainer getItemBy(DressUpContainer[] items, DressType type)
    {
        for (int i = 0; i < items.Length; i++)
        {
            var item = items [i];
            if (item.dressType == type) {
                return item;
            }
        }
        Debug.LogError("Could not find dress up item type: " + type);
        return null;
    }

    /// <summary>
    /// Finds the container whose main-grid button is the given Transform, comparing by reference;
    /// it logs and returns null on no match.
    /// </summary>
    public static DressUpContainer getItemBy(DressUpContainer[] items, Transform triggerdByButton)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items [i].triggerdByButton == triggerdByButton) {
                return items [i];
            }
        }
        Debug.LogError("Could not find Triddger Button: " + triggerdByButton.name);
        return null;
    }
}

public class DressingItemManager : MonoBehaviour
{
    public DressUpContainer[] containers;

    /// <summary>
    /// Taken from the same GameObject in Start, so a DressingCharacter must sit beside this
    /// component.
    /// </summary>
    private DressingCharacter character;

    public GameObject SubGridButtonPrefab;
    public Transform subGridTransform;
    public Transform mainGridTransform;

    private DressType selectedDressType;

    /// <summary>
    /// Remembers which locked sub-grid index asked for a video, so the reward handler knows which
    /// item to unlock.
    /// </summary>
    private int selectedIndexToUnlock;

    /// <summary>
    /// Distinct categories the player has applied; it drives both the completion check and the
    /// main-grid scroll.
    /// </summary>
    private List<DressType> progressTrackerList;
    private List<DressType> scrollDownTrackerList;

    private const int VIDEO_CHILD_INDEX = 0;

    /// <summary>
    /// Indexes 0 to 2 of every category except BACKGROUND are always free; index 3 and above need
    /// an unlock.
    /// </summary>
    private const int ItemsLockAt = 2;

    // Use this for initialization
    void Start(){
        // The lists are created before the default grid is built, because button clicks read them.
        this.progressTrackerList = new List<DressType>();
        this.scrollDownTrackerList = new List<DressType>();
        this.character = this.GetComponent<DressingCharacter>();
		showpopupsOfMainGrid();
        this.ShowDefaultGrid();

        if (this.containers == null)
        {
            Debug.LogError("Container is null");
        }
        // The banner is delayed 5 seconds through Invoke, so it appears after the opening
        // animations have begun.
        Invoke("ShowBannerAd", 5);
    }

    void ShowBannerAd()
    {
        AdController.SharedInstance().ShowAdmobBanner();
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so rewarded videos start caching and the handler is
        // subscribed before any sub-grid button exists.
        AdController.SharedInstance().CacheRewardedVideos();
        AdController.onRewardedVideoAd += HandleonRewardedVideoAd;
    }

    void OnDisable()
    {
        AdController.onRewardedVideoAd -= HandleonRewardedVideoAd;
        AdController.SharedInstance().HideAdmobBanner();
    }

    public void OnClickSubGridButton(int index, RectTransform rt)
    {
        // A locked item is not applied. Its index is saved and a rewarded video is requested, and
        // if no video can be shown a tooltip appears next to the button.
        if (this.selectedDressType != DressType.BACKGROUND && index > ItemsLockAt && !isItemTypeUnlocked(this.selectedDressType, index))
        {
            selectedIndexToUnlock = index;
            if (!AdController.SharedInstance().ShowBestRewardedVideo())
            {
                Tooltip.getInstance(rt).Configure("No Video Ad is available.", Tooltip.Orientation.TOP_RIGHT).Show(rt.position);
            }
        } else {
            SoundController.SharedController().PlayButtonSound();
            rt.DOShakeScale(0.5f, 0.1f, 10);

            this.character.ChangeCharacterSprite(this.containers, this.selectedDressType, index);
            if (!this.progressTrackerList.Contains(this.selectedDressType))
            {
                this.progressTrackerList.Add(this.selectedDressType);
                var dressTypesCount = this.containers.Length;
                // Completion fires once the number of distinct picked categories reaches the
                // container count minus one. With 6 containers it fires on the 5th distinct
                // category, and BACKGROUND counts as one of them.
                if (this.progressTrackerList.Count >= dressTypesCount-1)
                {
                    OnDressingCompleted();
                }
            }

            // Each category nudges the scroll at most once. After four distinct categories have
            // been picked, the main grid content is animated to y = 250 so more buttons come into
            // view.
            if (!this.scrollDownTrackerList.Contains(this.selectedDressType))
            {
                this.scrollDownTrackerList.Add(this.selectedDressType);
                if (this.progressTrackerList.Count >= 4)
                {
                    RectTransform target = this.mainGridTransform.GetComponent<ScrollRect>().content;
                    target.DOAnchorPos(Vector3.up*250, GameController.StandardAnimTime);
                }
            }
        }

    }

    void OnDressingCompleted()
    {
        this.GetComponent<DressingScene>().OnDressingCompleted();
    }

    public void OnClickMainGridButton(Transform t)
    {
        SoundController.SharedController().PlayButtonSound();

        // The pressed button's Transform is mapped back to its container, so every main-grid
        // button must be a container's triggerdByButton.
        this.selectedDressType = DressUpContainer.getItemBy(this.containers, t).dressType;
        var subGridSprites = this.character.selectSprites(this.containers, this.selectedDressType);

        // The grid is rebuilt only after it has slid out of view. The slide back starts 0.35 s
        // later (0.7 × 0.5), and after that a rightward scroll velocity is applied.
        this.HideSubGrid().OnComplete(() => {
            this.changeSubGrid(subGridSprites, this.selectedDressType);

        });
        this.ShowSubGrid().SetDelay(GameController.StandardAnimTime * 0.7f).OnComplete(() => {
            this.subGridTransform.GetComponent<ScrollRect>().velocity = Vector2.right * 2000;

        });
		// Kills this button's endless pulse from showpopupsOfMainGrid and eases it back to normal
		// scale, which marks the category as visited.
		t.DOKill();
		t.DOScale (Vector3.one, GameController.StandardAnimTime).SetEase(Ease.OutQuad);
    }

    void changeSubGrid(Sprite[] subGridSprites, DressType selectedDressType)
    {
        Transform ScrollViewContent = this.subGridTransform.GetComponent<ScrollRect>().content;
        // Destroy takes effect at the end of the frame, so old and new buttons share the content
        // for one frame.
        for (int i = 0; i < ScrollViewContent.childCount; i++)
        {
            Destroy(ScrollViewContent.GetChild(i).gameObject);
        }

        int j = 0;
        foreach (var subGridSprite in subGridSprites)
        {
            GameObject button = Instantiate (this.SubGridButtonPrefab, Vector3.zero, Quaternion.identity);
            button.transform.SetParent(ScrollViewContent);
            button.transform.localScale = Vector3.one;
            button.GetComponent<Image>().sprite = subGridSprite;
            Vector3 position = button.transform.position;
            position.z = 0;
            button.transform.position = position;
            // Child 0 of the button prefab is the video badge; it is switched on for items that
            // are locked.
            if (selectedDressType != DressType.BACKGROUND && j > ItemsLockAt && !isItemTypeUnlocked(selectedDressType, j))
            {
                button.transform.GetChild(VIDEO_CHILD_INDEX).gameObject.SetActive(true);
            }

            // The index is copied into a local so each listener captures its own value instead of
            // the shared counter.
            int index = j;
            button.GetComponent<Button>().onClick.AddListener(() => {
                this.OnClickSubGridButton(index, button.GetComponent<RectTransform>());
            });
            j++;
        }

        ScrollViewContent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

		var contentSize = ScrollViewContent.GetComponent<RectTransform>().sizeDelta;
		// Width is 120 per button, 15 per gap and 100 of padding. With 8 sprites: 960 + 105 + 100
		// = 1165.
		contentSize.x = (j*120) + ((j - 1)*15) + 100;
		ScrollViewContent.GetComponent<RectTransform>().sizeDelta = contentSize;
    }

    void ShowDefaultGrid()
    {
        // The sub grid starts on BACKGROUND, whose items are never locked. It slides in after 2.5
        // s (5 × 0.5) so the scene intro can play first.
        this.selectedDressType = DressType.BACKGROUND;
        var defaultSprites = this.character.selectSprites(this.containers, this.selectedDressType);
        this.changeSubGrid(defaultSprites, this.selectedDressType);

        this.ShowSubGrid().SetDelay(GameController.StandardAnimTime * 5).OnComplete(() => {
            this.subGridTransform.GetComponent<ScrollRect>().velocity = Vector2.right * 2000;
        });
    }

    void showpopupsOfMainGrid()
    {
        Transform ScrollViewContent = this.mainGridTransform.GetComponent<ScrollRect>().content;
        for (int i = 0; i < ScrollViewContent.childCount; i++)
        {
            var t = ScrollViewContent.GetChild(i);
            // Every main-grid button pulses between scale 1 and 1.2 without end, and the tween is
            // tagged with the button's name.
            t.DOScale (new Vector3 (1.2f, 1.2f, 1.2f), 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId(t.name);
        }
    }

    public Tweener HideMainGrid()
    {
        RectTransform rt = this.mainGridTransform.GetComponent<RectTransform>();
        // Slides the grid left by twice its own width so it ends fully off screen.
        return rt.DOAnchorPos (new Vector2 (-2*rt.sizeDelta.x, 0), GameController.StandardAnimTime).SetEase(Ease.OutQuad);
    }

    public Tweener ShowMainGrid()
    {
        RectTransform rt = this.mainGridTransform.GetComponent<RectTransform>();
        return rt.DOAnchorPos (Vector2.zero, GameController.StandardAnimTime).SetEase(Ease.OutQuad).OnComplete(() => {
			this.mainGridTransform.GetComponent<ScrollRect>().velocity = Vector2.down * 1500;
        });
    }

    public Tweener HideSubGrid()
    {
        var subGridRT = this.subGridTransform.GetComponent<RectTransform>();
        // Moves the sub grid up by its height plus 15; ShowSubGrid brings it back to the origin.
        return subGridRT.DOAnchorPos (new Vector2 (0,  subGridRT.sizeDelta.y + 15), GameController.StandardAnimTime).SetEase(Ease.OutQuad);
    }

    Tweener ShowSubGrid()
    {
        var subGridRT = this.subGridTransform.GetComponent<RectTransform>();
        return subGridRT.DOAnchorPos (new Vector2 (0,  0), GameController.StandardAnimTime).SetEase(Ease.InQuad);
    }

    private static bool isItemTypeUnlocked(DressType type, int index)
    {
        // The global everything-opened flag overrides the stored unlocks.
        if(GameController.SharedInstance().isEverythingOpened)
        {
            return true;
        }

        // The key is the enum name followed by the index, so index 4 of a type named X is stored
        // under "X4", with 1 meaning unlocked.
        var str = type.ToString() + index;
        return PlayerPrefs.GetInt(str, 0) == 1;
    }

    void HandleonRewardedVideoAd (AdStatus status, string message)
    {
        // Statuses other than Completed are ignored. On success the item is only marked unlocked
        // and the grid is rebuilt without its badge; the item is not applied.
        if (status == AdStatus.Completed)
        {
            var str = this.selectedDressType.ToString() + this.selectedIndexToUnlock;
            PlayerPrefs.SetInt(str, 1);
            var defaultSprites = this.character.selectSprites(this.containers, this.selectedDressType);
            this.changeSubGrid(defaultSprites, this.selectedDressType);
            this.ShowSubGrid().SetDelay(GameController.StandardAnimTime * 5);
            SoundController.SharedController().PlayApplauseEffect();
        }
    }
}
