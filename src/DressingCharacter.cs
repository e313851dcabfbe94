/*
 * Loads one clothing category's sprites from a resources folder, sorts them by their numeric names
 * and puts a chosen one onto that category's image. selectSprites must run before
 * ChangeCharacterSprite, because the index given to ChangeCharacterSprite points into the array
 * that selectSprites stores.
 */
using UnityEngine;
using DG.Tweening;

public class DressingCharacter : MonoBehaviour {
	private Sprite[] selectedSprites;

	public void ChangeCharacterSprite (DressUpContainer[] containers, DressType type, int index) {
		var image = DressUpContainer.getItemBy (containers, type).image;
		if (type != DressType.BACKGROUND) {
			image.transform.DOShakeScale (0.5f, 0.03f, 10, 90f);
		}
		image.gameObject.SetActive (true);
		image.sprite = selectedSprites [index];
		SoundController.SharedController ().PlayFeedBackFX (1f);
	}

	public Sprite[] selectSprites (DressUpContainer[] containers, DressType itemType) {
		var sprites = Resources.LoadAll<Sprite> (getFolderName (containers, itemType) + "/");
		System.Array.Sort (sprites, delegate(Sprite sp1, Sprite sp2) {
			// Every sprite name must parse as an integer or int.Parse throws; numeric order puts
			// "2" before "10", which plain string order would not.
			return int.Parse (sp1.name).CompareTo (int.Parse (sp2.name));
		});
		selectedSprites = sprites;
		return sprites;
	}

	private string getFolderName (DressUpContainer[] containers, DressType itemType) {
		string path = "DressingScene/";
		path += DressUpContainer.getItemBy (containers, itemType).resourceFolderName;
		return path;
	}

}
