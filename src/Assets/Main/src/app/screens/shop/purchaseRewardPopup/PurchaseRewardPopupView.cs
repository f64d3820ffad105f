/*
 * Shows a reward popup after a purchase, counting credits or lucky spins up from zero with
 * particles, and keeps the claim button disabled until the 2 s count ends. Init takes credits and
 * spins from its first two parameters and an optional title from the third. When both amounts are
 * positive, the credits are shown first, and claiming reopens the same popup with zero credits so
 * the spins appear next. Otherwise, claiming closes every popup.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.shop.purchaseRewardPopup
{
    public class PurchaseRewardPopupView : ScreenView
    {
        public Text Tittle;
        public GameObject Panel;
        public GameObject CreditsPanel;
        public GameObject LuckySpinsPanel;
        public GameObject KolesoBot;
        public Text RewardCreditsText;
        public Text RewardSpinsText;
        public Button ClaimButton;

        /// <summary>
        /// Kept between Init calls; Init overwrites it only when at least two parameters are given.
        /// </summary>
        private int _creditsPurchased;
        private int _spinsPurchased;

        protected override void Awake()
        {
            base.Awake();
            ClaimButton.onClick.AddListener(ClaimButtonClick);
        }

        protected override void Start()
        {
            base.Start();
            // Credits display with a "$" prefix through the TextHelper on the same object.
            RewardCreditsText.gameObject.GetComponent<TextHelper>().SetPrefix("$");
        }

        private void ClaimButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            // For example, after Init(500, 3) the credits show first; this claim reopens the popup
            // with (0, 3), which hides the title and shows the spins, and the next claim closes
            // all popups.
            if (_creditsPurchased > 0 && _spinsPurchased > 0)
            {
                ScreenHolder.Instance.CloseLastPopup();
                ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", (0), _spinsPurchased);
            }
            else
            {
                ScreenHolder.Instance.CloseAllPopups();
            }
        }

        public override void Init(params object[] initParams)
        {
            base.Init(initParams);
            // Both counters start at zero, so the animation in FadeInComplete counts up from
            // there.
            RewardCreditsText.gameObject.GetComponent<TextHelper>().SetNumber(0);
            RewardSpinsText.gameObject.GetComponent<TextHelper>().SetNumber(0);

            if (initParams.Length > 2)
            {
                Tittle.gameObject.SetActive(true);
                Tittle.text = initParams[2].ToString();
            }
            else
            {
                Tittle.gameObject.SetActive(false);
            }

            // Both parameters must be boxed ints, because the casts throw on any other type.
            if (initParams != null && initParams.Length > 1)
            {
                _creditsPurchased = (int)initParams[0];
                _spinsPurchased = (int)initParams[1];
            }

            // Credits take priority when both are positive; the claim button is disabled only when
            // a panel is shown here, and AnimationComplete enables it again.
            if (_creditsPurchased > 0)
            {
                LuckySpinsPanel.SetActive(false);
                CreditsPanel.SetActive(true);
                ClaimButton.interactable = false;
            }
            else if (_spinsPurchased > 0)
            {
                LuckySpinsPanel.SetActive(true);
                CreditsPanel.SetActive(false);
                ClaimButton.interactable = false;
            }
        }

        public override void FadeIn()
        {
            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);
            // The position is reset and the panel collapsed to zero scale, then it grows to full
            // size over 0.5 s with an OutBack overshoot.
            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack)
                .OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
            Sequence s = DOTween.Sequence();

            // Both callbacks sit at time 0, so the count-up and the coin particles start together.
            if (_creditsPurchased > 0)
            {
                s.InsertCallback(0, () =>
                {
                    RewardCreditsText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(_creditsPurchased, 2.0f);
                });

                s.InsertCallback(0, () =>
                {
                    EffectHelper.Instance.ShowParticlesCoinsFall2();
                });
            }
            else if (_spinsPurchased > 0)
            {
                s.InsertCallback(0, () =>
                {
                    RewardSpinsText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(_spinsPurchased, 2.0f);
                });

                s.InsertCallback(0, () =>
                {
                    EffectHelper.Instance.ShowParticlesCoinsFall2();
                });
            }

            // The 2 s mark matches the 2.0 s count-up, so the claim button unlocks as the number
            // finishes; with neither amount positive, only this callback runs.
            s.InsertCallback(2, AnimationComplete);
        }

        private void AnimationComplete()
        {
            ClaimButton.interactable = true;
        }
    }
}
