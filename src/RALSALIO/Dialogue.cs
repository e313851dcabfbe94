/*
 * Builds an info dialogue from a prefab and configures it through chained setters that each return
 * the same instance. PauseScene freezes the game by setting time scale to 0. Pressing either
 * button calls closeSelf first, which resets time scale to 1, hides the object and destroys it a
 * second later, and then runs the matching handler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RALSALIO {
	public class Dialogue : MonoBehaviour {
		public const string PREFAB_FULL_PATH = "InfoDialogue";
		public Text descriptionText;
		public GameObject closeButton;
		public GameObject okayButton;
		public GameObject title;

		public event OnClick onClickClose;
		public event OnClick onClickOkay;

		public void OnClickedOkay () {
			closeSelf ();
			if(onClickOkay != null)
				onClickOkay ();
		}

		public void OnClickedClose () {
			closeSelf ();
			if(onClickClose != null)
				onClickClose ();
		}

		public void closeSelf () {
			Time.timeScale = 1;
			gameObject.SetActive (false);
			Destroy (gameObject, 1f);
		}

		public Dialogue SetDescription (string description) {
			descriptionText.text = description;
			return this;
		}

		/// <summary>
		/// Assigning replaces any handler already subscribed instead of adding to it, and a null
		/// argument keeps the current one.
		/// </summary>
		public Dialogue SetOnClickOkay (OnClick _onClickOkay) {
			if (_onClickOkay != null)
				onClickOkay = _onClickOkay;
			return this;
		}

		public Dialogue SetOnClickClose (OnClick _onClickClose) {
			if (_onClickClose != null)
				onClickClose = _onClickClose;
			return this;
		}

		public Dialogue SetTitleActive (bool isActive) {
			title.SetActive (isActive);
			return this;
		}

		public Dialogue SetOkayButtonActive (bool isActive) {
			okayButton.SetActive (isActive);
			return this;
		}

		public Dialogue SetCloseButtonActive (bool isActive) {
			closeButton.SetActive (isActive);
			return this;
		}

		public Dialogue PauseScene() {
			Time.timeScale = 0;
			return this;
		}

		// Instantiate a new info dialogue
		public static Dialogue InstantiateInfoDialogue () {
			// Expects a prefab named by PREFAB_FULL_PATH under a Resources folder, with a Dialogue
			// component on its root object.
			Dialogue prefab = Resources.Load<GameObject> (PREFAB_FULL_PATH).GetComponent<Dialogue> ();
			Dialogue dialogue = Instantiate (prefab, Vector3.zero, Quaternion.identity);
			return dialogue;
		}

		/// <summary>
		/// Action
		/// </summary>
		public delegate void OnClick ();

	}
}
