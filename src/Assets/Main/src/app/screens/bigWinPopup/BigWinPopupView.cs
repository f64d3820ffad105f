/*
 * Shows a big-win or mega-win banner with the current level's total win, then closes itself. Init
 * picks the banner and sound from the level engine's win multiplier, and FadeIn scales the panel
 * in. When that ends, a sequence shrinks the panel and closes the topmost popup.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.bigWinPopup
{
	public class BigWinPopupView : ScreenView
	{

		public GameObject Panel;
		public Text CoinsText;
		public SpriteRenderer ImageRenderer;

		public Sprite BigwinSprite;
		public Sprite MegawinSprite;
	
		protected override void Awake()
		{
			base.Awake();
		}

		public override void FadeIn()
		{
			SoundManager.PlaySFX(SoundModel.Instance.BigWinFanfare);
			Panel.transform.localPosition = Vector3.zero;
			Panel.transform.localScale = new Vector3(0, 0, 0);
			Panel.transform.DOScale (new Vector3 (1, 1, 1), 0.4f).SetEase (Ease.OutBack)
				.OnComplete (FadeInComplete);
		}

		private void FadeInComplete()
		{
			Sequence animation = DOTween.Sequence ();
			// The shrink starts at 1.2 s and lasts 0.4 s; AppendCallback adds Exit after it, about
			// 1.6 s in.
			animation.Insert (1.2f, Panel.transform.DOScale (new Vector3 (0, 0, 0), 0.4f).SetEase (Ease.InQuad));
			animation.AppendCallback (Exit);
		}

		private void Exit()
		{
			ScreenHolder.Instance.CloseLastPopup();
		}

		public override void Init(params object[] initParams)
		{
			base.Init();
			DecideBigOrMega ();
		}

		void DecideBigOrMega()
		{
			var mult = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWinMultiplier;
			var win = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin;
			// Below BIG_WIN_MULTIPLIER_MIN neither branch runs, so the sprite stays as it was and
			// no win sound plays.
			if(mult >= ProfileScript.BIG_WIN_MULTIPLIER_MIN && mult < ProfileScript.MEGA_WIN_MULTIPLIER_MIN)
			{
				ImageRenderer.sprite = BigwinSprite;
				SoundManager.PlaySFX(SoundModel.Instance.BigWin);
			}
			else if(mult >= ProfileScript.MEGA_WIN_MULTIPLIER_MIN)
			{
				ImageRenderer.sprite = MegawinSprite;
				SoundManager.PlaySFX(SoundModel.Instance.MegaWin);
			}

			// Whole numbers with group separators: 1234567 becomes $1,234,567 where the culture
			// separates groups with commas.
			CoinsText.text = string.Format("${0:#,##0}", win);
		}
			
	}
}
