/*
 * Lets the player drag a placed room item around, cycle its sprite and remove it with a cross
 * button. Dragging moves the object by the pointer's world-space step since the last drag event.
 * The cross button pops in whenever the item is shown or dragged and shrinks again three seconds
 * later. Removing the item hides it and replays a shared smoke effect at its spot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class BedroomItem : MonoBehaviour
{
    public RectTransform crossButton;

    private int currentlySelectedSprite;
    Vector2 prevDragPos;

    public void OnBeginDrag(BaseEventData data)
    {
        showCrossButton();
        prevDragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    void hideCrossButton()
    {
        crossButton.DOScale(Vector3.zero, 1).SetEase(Ease.InBack);
    }

    void showCrossButton()
    {
        // Cancelling the pending hide first makes each new show restart the three-second timer, so
        // an earlier timer cannot shrink the button early.
        CancelInvoke("hideCrossButton");
        crossButton.DOScale(Vector3.one, 1).SetEase(Ease.OutBack);
        Invoke("hideCrossButton", 3);
    }

    public void OnDrag(BaseEventData data)
    {
        Vector3 currentDragPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        float moveDistX = currentDragPos.x - prevDragPos.x;
        float moveDistY = currentDragPos.y - prevDragPos.y;

        Vector3 movedPos = transform.position;
        movedPos.x += moveDistX;
        movedPos.y += moveDistY;

        transform.position = movedPos;

        // Storing this position makes the next event move the item by the step since this one, not
        // since the drag began.
        prevDragPos = currentDragPos;
    }

    public void OnClickCrossButton(RectTransform rt)
    {
        gameObject.SetActive(false);
        SoundController.SharedController().PlayFX(SoundController.SharedController().SmokeEffectSound);
        BedroomResourceManager.SharedInstance().SmokeParticleSystem.transform.position = transform.position;
        BedroomResourceManager.SharedInstance().SmokeParticleSystem.SetActive(false);
        BedroomResourceManager.SharedInstance().SmokeParticleSystem.SetActive(true);
    }

    public void Show(int itemType)
    {
        gameObject.SetActive(true);
        RectTransform rt = GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
        rt.DOShakeScale(1.5f, 0.1f);

        UpdateSprite(itemType);

        showCrossButton();
    }

    public void UpdateSprite(int itemType)
    {
        currentlySelectedSprite++;
        // Starting from zero, successive calls give sprite names 1, 2, 3, 4, 0, then repeat.
        currentlySelectedSprite %= BedroomResourceManager.TOTAL_SPRITES_PER_ITEM;

        gameObject.SetActive(true);
        GetComponent<Image>().sprite = BedroomResourceManager.SharedInstance().getSprite(itemType, "" + currentlySelectedSprite);
        if (itemType != 0 && itemType != 9 && itemType != 10 && itemType != 11)
            GetComponent<Image>().SetNativeSize();
    }
}
