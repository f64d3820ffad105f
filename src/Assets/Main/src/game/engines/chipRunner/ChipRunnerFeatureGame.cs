/*
 * Runs a bonus round over a screenshot of the level. StartFeatureGame captures the background,
 * reads the bet and labels the twelve slots with bet times multiplier, then slides Koleso in and
 * enables the spin button. A click rotates KolesoBot to a random slot, and SpinComplete plays the
 * win count-up and slides Koleso out. WinAnimationComplete then adds the win to LevelEngine._vyhra
 * and restores the hidden level objects before LevelEngine.FeatureGameComplete is called. The slot
 * index picked in Spin is kept in a field so that every later step reads the same multiplier.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.screenshot;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.chipRunner
{
    public class ChipRunnerFeatureGame : MonoBehaviour
    {
        public Image Background;
        private Material m_ShaderedMaterial;

        public GameObject Koleso;
        public GameObject KolesoBot;
        public Button SpinButton;
        public Text WinText;
        public GameObject WinZiara;
        public ChipRunnerEngine LevelEngine;


        private int _vylosovanePolicko;
        private int _bet;

        public List<Text> ItemList = new List<Text>();
        
        public GameObject Mat;

        /// <summary>
        /// Twelve payouts, one per 30-degree step of KolesoBot; index i is both the slot a spin
        /// lands on (modulo 12) and the label ItemList[i] shows, e.g. a bet of 100 labels slot 0
        /// with 40 × 100 = 4000.
        /// </summary>
        private List<int> _multipliers = new List<int>()
        {
            40,
            10,
            20,
            30,
            5,
            15,
            30,
            15,
            5,
            30,
            20,
            10,
        };


        // Use this for initialization
        void Start()
        {
            SpinButton.onClick.AddListener(SpinButtonClick);
        }

        void SpinButtonClick()
        {
            // Guards against repeated clicks: only FadeInComplete sets the button interactable
            // again, after the next StartFeatureGame, so a round spins once.
            if (!SpinButton.interactable) return;
            SpinButton.interactable = false;
            Spin();
        }

        public void StartFeatureGame()
        {
            // Runs before SetActive, so the capture is taken while this object is still inactive.
            RenderBackground();
            this.gameObject.SetActive(true);
            // Init reads _bet, which the payout in SpinComplete and WinAnimationComplete relies
            // on, so it must run before any spin.
            Init();

            Koleso.transform.localPosition = new Vector3(130,0,0);
            // From() makes Koleso travel from world Y -880 to the local position just set, over
            // 0.4 s, and the button is enabled only when it arrives.
            Koleso.transform.DOMoveY(-880, 0.4f).From().SetEase(Ease.Linear).OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
            SpinButton.interactable = true;
        }

        public virtual void RenderBackground()
        {
            if (Background != null)
            {
                Background.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);

                // The tint material is fetched from SharedMST once and reused on later rounds.
                if( m_ShaderedMaterial == null ) {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }
                Background.material = m_ShaderedMaterial;

                // Dividing by the first scroll item's scale and negating its position counteracts
                // that item's zoom and offset, e.g. a scale of 2 gives the background a scale of
                // 0.5.
                if (MainContext.Instance.CanvasScalerAdvanced._ScrollItems.Any())
                {
                    Background.transform.localScale = Vector3.one/MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localScale.x;
                    Background.transform.localPosition = MainContext.Instance.CanvasScalerAdvanced._ScrollItems[0].transform.localPosition * -1;
                }

                // These level objects are hidden only when Background is set; WinAnimationComplete
                // shows them again.
                LevelEngine.ListaBot.gameObject.SetActive(false);
                Mat.SetActive(false);
            }
        }

        void Spin()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ChipChanceFeatureGame);
            // The integer Random.Range excludes 12, so the index is 48..59: four whole turns of
            // twelve 30-degree slots plus a final slot 0..11.
            _vylosovanePolicko = 48 + Random.Range(0, 12);
            // Example: a roll of 5 gives index 53, rotation 1590 degrees (4 × 360 + 150), a
            // duration of 5.3 s and slot 53 % 12 = 5, multiplier 15.
            int rotation = 30 * _vylosovanePolicko;

            Sequence _tweenSequence = DOTween.Sequence();
            // Spin and SpinComplete tag their sequences with the same id, so a kill or pause by
            // that id covers both.
            _tweenSequence.SetId("ChipRunnerTweensId");

            _tweenSequence.SetDelay(0.5f);

            _tweenSequence.AppendCallback(() =>
            {
                SoundManager.PlaySFX(Koleso, SoundModel.Instance.LuckyWheelSpin);
            });

            // FastBeyond360 lets the negative z target exceed a full turn, so the extra turns are
            // really played; OutCubic slows it into the slot and SpinComplete runs when it stops.
            _tweenSequence.Append(KolesoBot.transform.DORotate(new Vector3(0, 0, -rotation), _vylosovanePolicko*0.1f, RotateMode.FastBeyond360).SetEase(Ease.OutCubic).OnComplete(SpinComplete));
        }

        void SpinComplete()
        {
            SoundManager.StopSFXObject(Koleso);
            SoundManager.PlaySFX(Koleso, SoundModel.Instance.LuckyWheelSpinStop);
            // Same modulo as WinAnimationComplete, so the amount shown matches the amount
            // credited.
            int vylosovanyMultiplier = _multipliers[_vylosovanePolicko%_multipliers.Count];

            WinText.gameObject.transform.localScale = Vector3.zero;
            WinText.gameObject.SetActive(true);
            WinZiara.gameObject.transform.localScale = Vector3.zero;
            WinZiara.gameObject.SetActive(true);

            Sequence _tweenSequence = DOTween.Sequence();
            _tweenSequence.SetId("ChipRunnerTweensId");
            // Timeline: 0–0.3 s the button shrinks, 0.3–0.7 s the win text and WinZiara grow, 0.7
            // s the count-up starts, 2.7 s they shrink and the button regrows, 3.3 s Koleso moves
            // to world Y -800, 3.9 s credit and cleanup, 4.0 s LevelEngine is told the round
            // ended.
            float TimeInSequence = 0f;

            _tweenSequence.Insert(TimeInSequence, SpinButton.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.3f));
            TimeInSequence += 0.3f;

            _tweenSequence.Insert(TimeInSequence, WinText.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.4f));
            _tweenSequence.Insert(TimeInSequence, WinZiara.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.4f));
            TimeInSequence += 0.4f;


            _tweenSequence.InsertCallback(TimeInSequence, () =>
            {
                // Counts up to bet × multiplier, e.g. 100 × 15 = 1500; the value is only displayed
                // here.
                WinText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(_bet*vylosovanyMultiplier, 1, 0);
            });

            // Two seconds are left for the count-up before the win display shrinks.
            TimeInSequence += 2;

            _tweenSequence.Insert(TimeInSequence, WinZiara.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.3f));
            _tweenSequence.Insert(TimeInSequence, WinText.transform.DOScale(new Vector3(0, 0, 0), 0.3f));
            _tweenSequence.Insert(TimeInSequence, SpinButton.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.6f));
            TimeInSequence += 0.6f;
            _tweenSequence.Insert(TimeInSequence, Koleso.transform.DOMoveY(-800, 0.4f).SetEase(Ease.Linear));
            TimeInSequence += 0.6f;

            _tweenSequence.InsertCallback(TimeInSequence, WinAnimationComplete);
            TimeInSequence += .1f;

            // Runs 0.1 s after WinAnimationComplete has credited the win and deactivated this
            // object.
            _tweenSequence.InsertCallback(TimeInSequence, () => { LevelEngine.FeatureGameComplete();});
        }

        /// <summary>
        /// The credit is added here rather than in SpinComplete, so it lands after the display
        /// animation and once per round.
        /// </summary>
        void WinAnimationComplete()
        {
            int vylosovanyMultiplier = _multipliers[_vylosovanePolicko%_multipliers.Count];
            LevelEngine._vyhra += _bet*vylosovanyMultiplier;

            WinText.gameObject.SetActive(false);
            WinZiara.gameObject.SetActive(false);

            this.gameObject.SetActive(false);
            LevelEngine.ListaBot.gameObject.SetActive(true);
            Mat.SetActive(true);

            // Destroys the texture and sprite of the screenshot that RenderBackground set for this
            // round.
            if (Background != null && Background.sprite != null)
            {
                Destroy(Background.sprite.texture);
                Destroy(Background.sprite);
            }
        }

        public void Init()
        {
            SpinButton.interactable = false;
            KolesoBot.transform.localRotation = Quaternion.identity;
            // _bet comes from the ILevelEngine on the current level, not from LevelEngine.
            _bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka;

            WinText.GetComponent<TextHelper>().SetPrefix("$");
            WinText.GetComponent<TextHelper>()._clearZero = true;
            WinText.GetComponent<TextHelper>().SetNumber(0);

            InitTexts();
        }

        private void InitTexts()
        {
            // ItemList needs at least as many entries as _multipliers (twelve), or the indexing
            // throws.
            for (int i = 0; i < _multipliers.Count; i++)
            {
                int vylosovanyMultiplier = _bet*_multipliers[i];

                ItemList[i].text = string.Format("{0}",
                    vylosovanyMultiplier.FormatNumberToShortString());
            }
        }
    }
}
