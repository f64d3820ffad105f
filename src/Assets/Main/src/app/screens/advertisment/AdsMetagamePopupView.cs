/*
 * Runs a five-chest reward track where each chest is opened by watching a rewarded ad, with a
 * random bonus after the fifth. Init subscribes to the ad-finished signal, restarts a finished
 * track at chest 0 and draws the chests. FadeIn then tries to show an ad straight away, and every
 * chest's collect button takes the same path. When the ad finishes, the chest at the saved index
 * opens and pays its coins; three seconds later the index advances, is saved, and the chests and
 * progress bar are redrawn. The saved AdsMetagameIndex is the state that ties these steps
 * together.
 */
using System;
using System.Collections.Generic;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.External_Assets.Utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.advertisment
{
    public class AdsMetagamePopupView : ScreenView
    {

		public GameObject Panel;
		public Button CloseButton;
		public GameObject CoinsAnimationEndPosition;

		public Image ProgressBarLine;
		public Highlight ProgressBarLineColorOverride;
		public Highlight MysterBigRewardOpened;

		public Text ProgressBarText;
		public Highlight PokladOverride;
		public Transform PokladTransforme;

		public GameObject MysteryReward;
		public GameObject MysteryTruhla;
		public GameObject MysteryTruhlaOpened;
		public GameObject MysteryZiara;
		public Text MysteryTruhlaText;

		public List<AdsTruhlaScript> TruhliceList = new List<AdsTruhlaScript> ();

		/// <summary>
		/// Coins per chest by position: chest 0 pays 200 and chest 4 pays 400. RedrawTruhlice reads
		/// this list for every chest in TruhliceList.
		/// </summary>
		private List<int> rewardList = new List<int> { 200 , 250, 300, 350, 400 };
		private const int mysteryRewardMin = 500;
		private const int mysteryRewardMax = 800;

		private int _mysteryReward;

		protected override void Awake()
		{
			base.Awake();
			CloseButton.onClick.AddListener(CloseButtonClick);
		}

		protected override void Start()
		{
			base.Start();
			// Every chest reports to the same handler, which acts on the chest at the saved index,
			// not on the one clicked.
			foreach(var truhlica in TruhliceList)
			{
				truhlica.SignalButtonClick.AddListener (HandlerTruhlaOpenClick);
			}
		}

		private void HandlerTruhlaOpenClick()
		{
			// With no connection it shows NoInternetPopup and checks again. With no ad helper or
			// no ready ad it shows NoAdsPopup. Otherwise the ad plays, and the reward waits for
			// the ad-finished signal.
			if(InternetChecker.Instance.IsInternetAvailable)
			{
				if(AdsHelper.Instance == null)
				{
					ScreenHolder.Instance.ShowScreen("NoAdsPopup");
					return;
				}
				if(IsAdReady())
				{
					ShowAd();

					// Hides the current chest's button while the ad plays; SetState or
					// RedrawTruhlice sets its look again later.
					TruhliceList[GameModel.Instance._GameState.AdsMetagameIndex].CollectButton.gameObject.SetActive(false);
					MainContext.Instance.LogEvent("Button - Click", "AdsMetagamePopupView - OpenTreasure showAd " + GameModel.Instance._GameState.AdsMetagameIndex, string.Empty, 0);
				}
				else
				{
					MainContext.Instance.LogEvent("Button - Click", "AdsMetagamePopupView - OpenTreasure noAds " + GameModel.Instance._GameState.AdsMetagameIndex, string.Empty, 0);
					ScreenHolder.Instance.ShowScreen("NoAdsPopup");
				}
			}
			else
			{
				ScreenHolder.Instance.ShowScreen("NoInternetPopup");
				InternetChecker.Instance.CheckConnection();
			}
		}

		private void HandlerSignalRewardedAdFinished()
		{
			// Read once, so the coin amount and the bonus check use the index from before
			// AdvertismentComplete raises it at 3 s.
			var truhlaIndex = GameModel.Instance._GameState.AdsMetagameIndex;	

			Sequence animation = DOTween.Sequence ();
			// Timeline: the chest shakes from 0 to 1.5 s; at 1 s its highlight resets, it shows
			// the opening sprite and its coins fly; at 3 s the index advances. Only chest index 4
			// also starts the bonus at 3 s.
			animation.Insert (0, TruhliceList [truhlaIndex].Image.transform.DOShakeRotation (1.5f, new Vector3 (5, 5, 5), 10, 100));
			animation.InsertCallback (1, () => {
				TruhliceList[truhlaIndex].ColorOverrideTruhla.SetLight(false, true);
				TruhliceList[truhlaIndex].ColorOverrideTruhla.ResetHighlight();
			});
			animation.InsertCallback(1, ()=> 
				{
					TruhliceList[GameModel.Instance._GameState.AdsMetagameIndex].SetState(AdsTruhlaScript.STATE_OPENING);
				});
			animation.InsertCallback(1, ()=>
				{
					EffectHelper.Instance.ObsoloteAddSoftCurrencyAnimated(rewardList[truhlaIndex], TruhliceList[truhlaIndex].Image.transform.position, CoinsAnimationEndPosition.transform.position);
				});
			animation.InsertCallback(3, AdvertismentComplete);
			if (truhlaIndex == 4)
			{
				animation.InsertCallback(3, ShowMysteryReward);
			}

			// The chest's coins go into the stats balance only in play mode; the coin animation
			// runs in any mode.
			if (StatsScript.Instance.IsPlayMode)
			{
				StatsScript.Instance.AdsBallanceChange += rewardList[truhlaIndex];
			}
		}

		private void AdvertismentComplete()
		{	
			// After the fifth chest the index reaches 5 here, and Init sets it back to 0 the next
			// time the popup opens.
			GameModel.Instance._GameState.AdsMetagameIndex++;
			GameModel.Instance.Save();
			RedrawTruhlice();
			RefreshProgresBar();
						
		}

		private void ShowAd()
		{
			AdsHelper.Instance.ShowRewardedVideoWithShare();
		}

		private bool IsAdReady()
		{
			return AdsHelper.Instance.IsUnityVideoReady();
		}

		public void CloseButtonClick()
		{
			// Close does nothing while the bonus is showing, because the bonus sequence closes the
			// popup itself.
			if (MysteryReward.activeSelf)
			{
				return;
			}
			AdsHelper.Instance.SignalRewardedAdFinished.RemoveListener(HandlerSignalRewardedAdFinished);
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
			CrossPromo.Instance.Refresh ();
		}

		private void RefreshProgresBar()
		{
			// Fill is the index over five, clamped to 0–1: index 3 gives 0.6 and the text 3/5.
			var progress = GameModel.Instance._GameState.AdsMetagameIndex / 5f;
			if (progress > 1) progress = 1;
			if (progress < 0) progress = 0;
			ProgressBarLine.DOFillAmount(progress, 0.5f);
			ProgressBarLineColorOverride.ResetHighlight ();
			PokladOverride.ResetHighlight ();
			PokladTransforme.DOShakeRotation (1.5f, new Vector3 (5, 5, 5), 20, 100);
			PokladTransforme.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			PokladTransforme.DOScale (Vector3.one, 1f);
			ProgressBarText.text = GameModel.Instance._GameState.AdsMetagameIndex + "/" + 5;
		}

		private void RedrawTruhlice()
		{
			var truhlaIndex = GameModel.Instance._GameState.AdsMetagameIndex;

			for (var i=0 ; i < TruhliceList.Count ; i++)
			{
				TruhliceList[i].CoinsText.text = rewardList[i].ToString();

				// Chests before the index show as opened, the chest at the index can be collected,
				// and later chests are disabled. With index 0, only chest 0 can be collected.
				if (i == truhlaIndex) {
					TruhliceList[i].SetState (AdsTruhlaScript.STATE_COLLECT);
				}

				if (i < truhlaIndex) {
					TruhliceList[i].SetState (AdsTruhlaScript.STATE_OPENED);
                }

				if (i > truhlaIndex)
				{
					TruhliceList[i].SetState (AdsTruhlaScript.STATE_DISABLED);
				}
			}
		}

		private void ShowMysteryReward()
		{
			_mysteryReward =  0;

			MysteryZiara.transform.DOScale (Vector3.one, 3).SetEase (Ease.OutQuad);
			// Unity's integer Range leaves out its maximum, so this gives 50–79 and a bonus of
			// 500–790 in steps of ten; 63 gives 630.
			int mysteryRewardRandom = UnityEngine.Random.Range (mysteryRewardMin/10, mysteryRewardMax/10);
			int reward = mysteryRewardRandom * 10;

			MysteryTruhla.transform.localScale = Vector3.zero;
			float sequenceTime = 0f;
			Sequence animation = DOTween.Sequence ();

			animation.InsertCallback (sequenceTime, ()=>
				{
					MysteryReward.SetActive(true);
				});
			animation.InsertCallback (sequenceTime, ()=>
				{
					MysteryTruhla.SetActive(true);
				});

			animation.InsertCallback (sequenceTime, ()=>
				{
					MysteryTruhla.transform.DOScale (new Vector3 (0.8f, 0.8f, 0.8f), 0.6f);
				});

			// Offsets count from the start of this sequence, which itself begins 3 s after the ad
			// ends. The chest grows to 0.8 by 0.6 s, then toward 1 over 5 s.
			sequenceTime += 0.6f;
			animation.InsertCallback (sequenceTime, ()=>
				{
					MysteryTruhla.transform.DOScale (Vector3.one, 5);
				});

			// At 2.6 s the opened chest replaces the closed one. At 3.6 s the number counts up for
			// 3 s, at 6.6 s the coins fly, and at 11.6 s the bonus is reported and the popup
			// closes.
			sequenceTime += 2;
			animation.InsertCallback (sequenceTime, () => {
				MysteryTruhla.SetActive (false);
				MysteryTruhlaOpened.SetActive (true);
				MysterBigRewardOpened.ResetHighlight();
			});

			sequenceTime++;
			animation.InsertCallback(sequenceTime, () => {
				DOTween.To(()=> _mysteryReward, x=> _mysteryReward = x, reward, 3).SetEase(Ease.Linear)
					.OnUpdate(UpdateMysetryRewardText);
			});

			sequenceTime += 3f;
			animation.InsertCallback(sequenceTime, () => {
				EffectHelper.Instance.AddSoftCurrencyAnimated(reward, MysteryTruhlaOpened.transform.position, CoinsAnimationEndPosition.transform.position);
			});
			sequenceTime += 5f;
			animation.InsertCallback(sequenceTime, () => {
				BrainScript.Instance.ReportMysteryBonus(reward);
			});
			animation.InsertCallback(sequenceTime, () => {
				AdsHelper.Instance.SignalRewardedAdFinished.RemoveListener(HandlerSignalRewardedAdFinished);
				// Closed during the last chest's opening, the popup is gone and another may be on top.
				if (gameObject.activeSelf) ScreenHolder.Instance.CloseLastPopup();
			});
		}

		private void UpdateMysetryRewardText()
		{
			MysteryTruhlaText.text = _mysteryReward.ToString();
		}

		public override void Init(params object[] initParams)
		{
			AdsHelper.Instance.SignalRewardedAdFinished.AddListener(HandlerSignalRewardedAdFinished);
			MysteryReward.SetActive(false);
			MysteryTruhla.SetActive(false);
			MysteryTruhlaOpened.SetActive(false);
			MysteryZiara.transform.localScale = new Vector3(0.1f, 0.1f);
			_mysteryReward = 0;
			UpdateMysetryRewardText();

			// A finished track, index 5, restarts at chest 0 and is saved before the chests are
			// drawn.
			if (GameModel.Instance._GameState.AdsMetagameIndex >= 5) {
				GameModel.Instance._GameState.AdsMetagameIndex = 0;
				GameModel.Instance.Save();
			}

			// The bar starts empty; FadeInComplete fills it to the current progress once the panel
			// has slid in.
			ProgressBarLine.fillAmount = 0;
			InternetChecker.Instance.CheckConnection();
			RedrawTruhlice();
		}

		public override void FadeIn()
		{
			Panel.transform.DOMoveY(-800, 0.5f).From().SetEase(Ease.OutBack).OnComplete(FadeInComplete);
			// Opening the popup tries to show an ad at once, just as clicking the current chest
			// does.
			HandlerTruhlaOpenClick ();
		}

		private void FadeInComplete()
		{
			RefreshProgresBar ();
		}
    }
}
