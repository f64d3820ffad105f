/*
 * One chest on the ad reward track. It shows one of four states and forwards clicks on its collect
 * button through SignalButtonClick, which the popup view listens to.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Assets.Main.src.app.screens.advertisment
{
    public class AdsTruhlaScript : MonoBehaviour
    {

		/// <summary>
		/// State codes for SetState; any value outside 1–4 leaves the chest as it was.
		/// </summary>
		public const int STATE_DISABLED = 1;
		public const int STATE_COLLECT = 2;
		public const int STATE_OPENING = 3;
		public const int STATE_OPENED = 4;

		public Sprite StateDisabledSprite;
		public Sprite StateCollectSprite;
		public Sprite StateOpeningSprite;
		public Sprite StateOpenedSprite;

		public Highlight ColorOverrideTruhla;
		public Image Image;
		public GameObject Ziara;
		public Text CoinsText;
		public Button CollectButton;

		public Signal SignalButtonClick = new Signal();

		void Awake()
		{
			// Wired in Awake, so clicks are forwarded from the chest's first frame.
			CollectButton.onClick.AddListener(CollectButtonClick);
		}

		void Start()
		{
		}

		private void CollectButtonClick()
		{
			SignalButtonClick.Dispatch();
		}

		/// <summary>
		/// Each state sets the sprite and what is visible. Only COLLECT shows the button, COLLECT
		/// and OPENING show Ziara, and only OPENED hides the coin text.
		/// </summary>
		public void SetState(int state)
		{	
			switch (state) {
			case STATE_DISABLED:
				Image.sprite = StateDisabledSprite;
				CoinsText.gameObject.SetActive (true);
				Ziara.SetActive (false);
				CollectButton.gameObject.SetActive (false);
				break;
			case STATE_COLLECT:
				Image.sprite = StateCollectSprite;
				CoinsText.gameObject.SetActive (true);
				Ziara.SetActive (true);
				CollectButton.gameObject.SetActive (true);
				break;
			case STATE_OPENING:
				Image.sprite = StateOpeningSprite;
				CoinsText.gameObject.SetActive (true);
				Ziara.SetActive (true);
				CollectButton.gameObject.SetActive (false);
				break;
			case STATE_OPENED:
				Image.sprite = StateOpenedSprite;
				CoinsText.gameObject.SetActive (false);
				Ziara.SetActive (false);
				CollectButton.gameObject.SetActive (false);
				break;
			}
		}
    }
}
