/*
 * Runs a popup with two prize wheels, a lucky wheel and a hot wheel. Only one wheel is shown and
 * spinnable at a time. Init resets the popup to the lucky wheel, and FadeIn slides the panel into
 * view. The switch handlers animate one wheel out and the other in, and m_ClickLocked blocks input
 * while they run. A spin click checks the spin balance against the selected wheel, disables every
 * button and starts that wheel's engine; the engine's completion signal turns the buttons back on.
 * Balance changes from the payments script refresh the spin counter.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;
using Assets.Main.src.game.components;
using Assets.Main.src.game.engines.lucky;
using Soomla.Store;

namespace Assets.Main.src.app.screens.kolesoStastia
{
    public class KolesoStastiaPopupView : ScreenView
    {
        /// <summary>
        /// Balance needed to use the hot wheel. It is also the threshold for showing the fire
        /// effect on the hot-wheel buttons, and the divisor for the value logged with each spin.
        /// </summary>
        public const int HOT_WHEEL_COST = 10;
        public GameObject Panel;
        public Button CloseButton;
        public Button BuySpinsButton;
        public Button SwitchToLuckyWheelButton;
        public Button SwitchToHotWheelButton;
        public Button SpinLuckyButton;
        public Button SpinHotButton;
        public GameObject BuySpinsButtonOpenPosition;
        public Text SpinsText;
        public Text MultiplierText;

        /// <summary>
        /// True from Init until the slide-in tween finishes. While it is set, balance changes still
        /// update the counter but skip the buy-button refresh.
        /// </summary>
        private bool _isFadingIn;
        /// <summary>
        /// Set for the length of a wheel switch animation. Spins, closing and further switches are
        /// ignored until the incoming wheel has finished scaling in.
        /// </summary>
        private bool m_ClickLocked; 
        public LuckyWheelEngine _LuckyWheelEngine;
        public HotWheelEngine _HotWheelEngine;

        enum WHEEL_TYPE
        {
            HOT_WHEEL,
            LUCKY_WHEEL
        }

        /// <summary>
        /// Decides which wheel a spin click acts on. It changes as soon as a switch starts, not
        /// when the switch animation ends.
        /// </summary>
        WHEEL_TYPE m_SelectedWheel;

        public SwitchToHowHotButton _HotSwitchButton;
        public SpinHotButton _HotSpinButton;

        /// <summary>
        /// Both spin buttons share one handler, which picks the wheel from m_SelectedWheel. Both
        /// engines report completion to the same WinAnimationComplete.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            CloseButton.onClick.AddListener(CloseButtonClick);
            SpinLuckyButton.onClick.AddListener(SpinButtonClick);
            SpinHotButton.onClick.AddListener(SpinButtonClick);
            BuySpinsButton.onClick.AddListener(BuySpinsButtonClick);
            _LuckyWheelEngine._SIGNAL_COMPLETED.AddListener(WinAnimationComplete);
            _HotWheelEngine._SIGNAL_COMPLETED.AddListener(WinAnimationComplete);
            SwitchToLuckyWheelButton.onClick.AddListener(SwithToLucky);
            SwitchToHotWheelButton.onClick.AddListener(SwithToHot);
        }

        private void BuySpinsButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.ShowScreen("ShopLuckySpinsPopup");    
        }

        protected override void Start()
        {
            base.Start();
            PaymentsScript.Instance.SignalCurrencyBallanceChanged.AddListener(HandlerSignalCurrencyBallanceChanged);
        }

        /// <summary>
        /// The arguments are ignored and the count is read from the game state. This lets
        /// FadeInComplete call the handler with nulls and zeros to force a refresh.
        /// </summary>
        private void HandlerSignalCurrencyBallanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded, string lastDispatcher)
        {
            SpinsText.text = GameModel.Instance._GameState.LuckySpins.ToString();
            if (_isFadingIn)
                return;
            ShowBuyButon(GameModel.Instance._GameState.LuckySpins <= 0);
        }

        void ShowBuyButon(bool show)
        {
        }

        private void SpinButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // The click sound plays even when the click is rejected. A spin is refused while
            // either wheel is turning or a switch animation is running.
            if (_LuckyWheelEngine._isSpining || _HotWheelEngine._isSpining || m_ClickLocked) return;
            if (m_SelectedWheel == WHEEL_TYPE.LUCKY_WHEEL)
            {
                // The lucky wheel only needs a positive balance. With a balance of zero or less,
                // the spin shop opens instead.
                if(GameModel.Instance._GameState.LuckySpins > 0)
                {
                    // Every control stays locked through the spin and its result animation.
                    // WinAnimationComplete unlocks them when the engine signals.
                    SpinHotButton.interactable = false;
                    SpinLuckyButton.interactable = false;
                    SwitchToHotWheelButton.interactable = false;
                    SwitchToLuckyWheelButton.interactable = false;
                    CloseButton.interactable = false;
                    FireEffectOnButton(false);
                    // This is integer division, so the logged value is how many hot-wheel costs
                    // the balance covers: 25 spins logs "2" and 9 spins logs "0". It is read
                    // before Spin deducts the spin cost.
                    string m_Value = (GameModel.Instance._GameState.LuckySpins / HOT_WHEEL_COST).ToString();
                    MainContext.Instance.LogEvent("Wheel", "Lucky-" + GameModel.Instance._GameState.LuckyWheelMultiplier, m_Value, 0);
                    _LuckyWheelEngine.Spin();
                }
                else
                {
                    ScreenHolder.Instance.ShowScreen("ShopLuckySpinsPopup");                
                }  
            }
            // This is a plain if rather than else-if. The lucky branch never changes
            // m_SelectedWheel, so at most one branch runs per click.
            if(m_SelectedWheel == WHEEL_TYPE.HOT_WHEEL)
            {
                // The hot wheel needs at least HOT_WHEEL_COST spins in the balance. Below that,
                // the spin shop opens.
                if (GameModel.Instance._GameState.LuckySpins >= HOT_WHEEL_COST)
                {
                    SpinHotButton.interactable = false;
                    SpinLuckyButton.interactable = false;
                    SwitchToHotWheelButton.interactable = false;
                    SwitchToLuckyWheelButton.interactable = false;
                    CloseButton.interactable = false;
                    FireEffectOnButton(false);
                    string m_Value = (GameModel.Instance._GameState.LuckySpins / HOT_WHEEL_COST).ToString();
                    MainContext.Instance.LogEvent("Wheel", "Hot-" + GameModel.Instance._GameState.LuckyWheelMultiplier, m_Value, 0);
                    _HotWheelEngine.Spin();
                }
                else
                {
                    ScreenHolder.Instance.ShowScreen("ShopLuckySpinsPopup");
                }
            }
        }

        /// <summary>
        /// Runs through either engine's completion signal. The fire effect was switched off when
        /// the spin started, and it comes back on only if the balance left after the spin still
        /// covers the hot wheel.
        /// </summary>
        private void WinAnimationComplete()
        {
            SpinLuckyButton.interactable = true;
            SpinHotButton.interactable = true;
            SwitchToHotWheelButton.interactable = true;
            SwitchToLuckyWheelButton.interactable = true;
            CloseButton.interactable = true;
            if (GameModel.Instance._GameState.LuckySpins >= HOT_WHEEL_COST)
                FireEffectOnButton(true);
        }

        public void CloseButtonClick()
        {
            // Ignored during a spin or a switch. Unlike a spin click, the sound only plays once
            // the close goes through.
            if (_LuckyWheelEngine._isSpining || _HotWheelEngine._isSpining || m_ClickLocked) return;
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.CloseLastPopup();
            CrossPromo.Instance.Refresh();
        }

        public override void FadeIn()
        {
            _isFadingIn = true;
            // The panel is reset to its local origin first, so the From tween below always ends at
            // the same place.
            Panel.transform.localPosition = Vector3.zero;            
            // From() makes the panel start at world Y -800 and move to its current position after
            // a 0.2 s delay, overshooting slightly with OutBack. FadeInComplete runs at about 0.6
            // s.
            Panel.transform.DOMoveY(-800, .4f).From().SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(FadeInComplete);
        }

        void FadeInComplete()
        {
            _isFadingIn = false;
            HandlerSignalCurrencyBallanceChanged(null, 0, 0, null);
        }

        /// <summary>
        /// Resets the popup to a fixed starting state each time it is initialised. The lucky wheel
        /// is active at full scale and the hot wheel is hidden. The lucky spin and switch-to-hot
        /// buttons are shown at scale 1, and the other two are hidden at scale 0. The switch
        /// animations tween between exactly these scales.
        /// </summary>
        public override void Init(params object[] initParams)
        {
            base.Init();            
            // Clears any leftover switch lock, so input starts enabled.
            m_ClickLocked = false;
            SpinsText.text = GameModel.Instance._GameState.LuckySpins.ToString();
            MultiplierText.text = "x" + GameModel.Instance._GameState.LuckyWheelMultiplier;
            if (GameModel.Instance._GameState.LuckySpins >= HOT_WHEEL_COST)
                FireEffectOnButton(true);
            else
                FireEffectOnButton(false);
            // Marked as fading in here as well as in FadeIn. Balance signals that arrive before
            // the slide-in finishes therefore do not touch the buy button.
            _isFadingIn = true;
            _LuckyWheelEngine.SetParticles(false);
            m_SelectedWheel = WHEEL_TYPE.LUCKY_WHEEL;
            _HotWheelEngine.gameObject.SetActive(false);
            _LuckyWheelEngine.gameObject.SetActive(true);
            _LuckyWheelEngine.gameObject.transform.localScale = Vector3.one;
            _LuckyWheelEngine.gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            SwitchToLuckyWheelButton.gameObject.SetActive(false);
            SwitchToLuckyWheelButton.gameObject.transform.localScale = Vector3.zero;
            SpinLuckyButton.gameObject.SetActive(true);
            SpinLuckyButton.gameObject.transform.localScale = Vector3.one;
            SwitchToHotWheelButton.gameObject.SetActive(true);
            SwitchToHotWheelButton.gameObject.transform.localScale = Vector3.one;
            SpinHotButton.gameObject.SetActive(false);
            SpinHotButton.gameObject.transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// Swaps the lucky wheel out for the hot wheel. The lucky spin and switch-to-hot buttons
        /// shrink over 0.5 s and are then deactivated. The hot spin and switch-to-lucky buttons are
        /// activated at 0.8 s and reach full size at 1.3 s.
        /// </summary>
        private void SwithToHot()
        {
            if (m_ClickLocked) return;
            SoundManager.PlaySFX(this.gameObject, SoundModel.Instance.WheelSwitch);
            m_SelectedWheel = WHEEL_TYPE.HOT_WHEEL;
            _LuckyWheelEngine.SetParticles(false);
            SpinHotButton.gameObject.transform.DOScale(1, .5f).SetDelay(0.8f).OnStart(() => { SpinHotButton.gameObject.SetActive(true); });
            SpinLuckyButton.gameObject.transform.DOScale(0, .5f).OnComplete(() => { SpinLuckyButton.gameObject.SetActive(false); });
            SwitchToHotWheelButton.gameObject.transform.DOScale(0, .5f).OnComplete(() => { SwitchToHotWheelButton.gameObject.SetActive(false); });
            SwitchToLuckyWheelButton.gameObject.transform.DOScale(1, .5f).SetDelay(0.8f).OnStart(() => { SwitchToLuckyWheelButton.gameObject.SetActive(true); });
            if (GameModel.Instance._GameState.LuckySpins >= HOT_WHEEL_COST)
                FireEffectOnButton(true);
            else
                FireEffectOnButton(false);
            EffectHelper.Instance.ShowParticlesSwitchToHotWheele(Vector3.zero);
            // The lock stays on until FadeInCompletedWheelHot runs, about 1.1 s after the switch
            // starts.
            m_ClickLocked = true;

            // The outgoing wheel is forced active, reset to scale 1 with no rotation, then shrinks
            // between 0.1 s and 0.5 s while spinning to 1000 degrees over 0.6 s.
            _LuckyWheelEngine.gameObject.SetActive(true);
            _LuckyWheelEngine.gameObject.transform.localScale = Vector3.one;
            _LuckyWheelEngine.gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _LuckyWheelEngine.gameObject.transform.DOScale(0, .4f).SetEase(Ease.OutCirc).SetDelay(0.1f);
            _LuckyWheelEngine.gameObject.transform.DORotate(new Vector3(0, 0, 1000), 0.6f, RotateMode.FastBeyond360).SetEase(Ease.InSine);

            // The incoming wheel starts at scale 0. From() makes it rotate from -1000 degrees back
            // to 0 between 0.6 s and 1.2 s. It grows between 0.7 s and 1.1 s, when the completion
            // callback fires and releases the lock.
            _HotWheelEngine.gameObject.SetActive(true);
            _HotWheelEngine.gameObject.transform.localScale = Vector3.zero;
            _HotWheelEngine.gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _HotWheelEngine.gameObject.transform.DORotate(new Vector3(0, 0, -1000), 0.6f, RotateMode.FastBeyond360).From().SetEase(Ease.OutSine).SetDelay(0.6f);
            _HotWheelEngine.gameObject.transform.DOScale(1, .4f).SetEase(Ease.OutSine).SetDelay(0.7f).OnComplete(FadeInCompletedWheelHot);                
        }

        /// <summary>
        /// DOKill removes any tweens still attached to the outgoing lucky wheel. The wheel is reset
        /// upright and hidden, so it reappears in a clean state next time.
        /// </summary>
        void FadeInCompletedWheelHot()
        {
            m_ClickLocked = false;
            _LuckyWheelEngine.gameObject.transform.DOKill();
            _LuckyWheelEngine.gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _LuckyWheelEngine.gameObject.SetActive(false);
        }

        /// <summary>
        /// Mirrors SwithToHot with the two wheels and button pairs exchanged. The lock is released
        /// by FadeInCompletedWheelLucky at about 1.1 s.
        /// </summary>
        void SwithToLucky()
        {
            if (m_ClickLocked) return;
            SoundManager.PlaySFX(this.gameObject, SoundModel.Instance.WheelSwitch);
            m_SelectedWheel = WHEEL_TYPE.LUCKY_WHEEL;
            _LuckyWheelEngine.SetParticles(false);
            SpinLuckyButton.gameObject.transform.DOScale(1, .5f).SetDelay(0.8f).OnStart(() => { SpinLuckyButton.gameObject.SetActive(true); });
            SwitchToLuckyWheelButton.gameObject.transform.DOScale(0, .5f).OnComplete(() => { SwitchToLuckyWheelButton.gameObject.SetActive(false); });
            SpinHotButton.gameObject.transform.DOScale(0, .5f).OnComplete(() => { SpinHotButton.gameObject.SetActive(false); });
            SwitchToHotWheelButton.gameObject.transform.DOScale(1, .5f).SetDelay(0.8f).OnStart(() => { SwitchToHotWheelButton.gameObject.SetActive(true); });
            if (GameModel.Instance._GameState.LuckySpins >= HOT_WHEEL_COST)
                FireEffectOnButton(true);
            else
                FireEffectOnButton(false);
            EffectHelper.Instance.ShowParticlesSwitchToLuckyWheele(Vector3.zero);
            m_ClickLocked = true;

            _HotWheelEngine.gameObject.SetActive(true);
            _HotWheelEngine.gameObject.transform.localScale = Vector3.one;
            _HotWheelEngine.gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _HotWheelEngine.gameObject.transform.DOScale(0, .4f).SetEase(Ease.OutCirc).SetDelay(0.1f);
            _HotWheelEngine.gameObject.transform.DORotate(new Vector3(0, 0, 1000), 0.6f, RotateMode.FastBeyond360).SetEase(Ease.InSine);

            _LuckyWheelEngine.gameObject.SetActive(true);
            _LuckyWheelEngine.gameObject.transform.localScale = Vector3.zero;
            _LuckyWheelEngine.gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _LuckyWheelEngine.gameObject.transform.DORotate(new Vector3(0, 0, -1000), 0.6f, RotateMode.FastBeyond360).From().SetEase(Ease.OutSine).SetDelay(0.6f);
            _LuckyWheelEngine.gameObject.transform.DOScale(1, .4f).SetEase(Ease.OutSine).SetDelay(0.7f).OnComplete(FadeInCompletedWheelLucky);     
        }

        /// <summary>
        /// The same cleanup as FadeInCompletedWheelHot, applied to the outgoing hot wheel.
        /// </summary>
        void FadeInCompletedWheelLucky()
        {
            m_ClickLocked = false;
            _HotWheelEngine.gameObject.transform.DOKill();
            _HotWheelEngine.gameObject.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _HotWheelEngine.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets the fire effect on the switch-to-hot button and the hot spin button together, so
        /// both always show the same state.
        /// </summary>
        void FireEffectOnButton(bool active)
        {
            if (active)
            {
                _HotSwitchButton.FireEnabled(true);
                _HotSpinButton.FireEnabled(true);
            }
            else
            {
                _HotSwitchButton.FireEnabled(false);
                _HotSpinButton.FireEnabled(false);
            }
        }
    }
}
