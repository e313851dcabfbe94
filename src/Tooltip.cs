/*
 * A pop-up hint. getInstance creates it from the Tooltip prefab, Configure sets it up and Show
 * displays it. The chosen orientation becomes a scale with flipped axes, which is applied to the
 * first child and later tweened onto the root. The hint therefore grows out sideways from zero
 * width, and Hide shrinks it back before destroying it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Tooltip : MonoBehaviour
{

	public enum Orientation
	{
		TOP_LEFT,
		TOP_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_RIGHT
	}

	public Orientation orientation = Orientation.BOTTOM_RIGHT;


	private Vector3 scale = Vector3.one;


	public void SetOrientation(Orientation orientation)
	{
		this.orientation = orientation;
		switch (orientation)
		{
			case Orientation.TOP_LEFT:
				scale = new Vector3(-1, -1, 1);
				break;
			case Orientation.TOP_RIGHT:
				scale = new Vector3(1, -1, 1);
				break;
			case Orientation.BOTTOM_LEFT:
				scale = new Vector3(-1, 1, 1);
				break;
			case Orientation.BOTTOM_RIGHT:
				scale = Vector3.one;
				break;
			default:
				break;
		}
		Transform root = transform;
		// Show tweens the root to this same scale, so the text child gets both flips multiplied
		// together. For example, TOP_LEFT gives (-1,-1) twice, for a net of (1,1).
		root.GetChild(0).localScale = scale;
	}

	public Tooltip Configure(string text, Orientation orientation = Orientation.BOTTOM_RIGHT)
	{
		SetOrientation(orientation);
		Transform root = transform;
		Vector3 s = scale;
		s.x = 0;
		root.localScale = s;
		root.GetChild(0).GetComponent<Text>().text = text;
		return this;
	}

	public Tweener Show(Vector3 pos, float wait = 0, bool isAutoHide = false)
	{
		if (isAutoHide) 
		{
			Invoke ("Hide", 3.0f);
		}
		// The position is applied when the tween starts, after wait. The auto-hide timer counts
		// from this call, not from the end of wait.
		return transform.DOScale(scale, 0.5f).SetEase(Ease.OutBack).SetDelay(wait).OnStart(() => transform.position = pos);
	}

	public Tweener Hide()
	{
		Vector3 s = scale;
		s.x = 0;
		return transform.DOScale(s, 0.375f).SetEase(Ease.InBack).OnComplete(() => Destroy(gameObject));
	}

	public static Tooltip getInstance(Transform parent)
	{
		Transform prefab = Resources.Load<Transform>("Tooltip");
		Transform instance = Instantiate(prefab);
		instance.SetParent(parent);
		instance.localScale = Vector3.zero;
		return instance.GetComponent<Tooltip>();
	}

}
