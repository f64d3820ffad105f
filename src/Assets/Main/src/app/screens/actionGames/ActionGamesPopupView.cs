/*
 * Runs a twelve-segment bonus wheel popup that spends a stock of bonus spins of one tier and pays
 * out coins or six extra spins. The tier is mega, hyper, super or action, picked in that order by
 * which count is above zero. Init picks the tier, sets the limit on six-spin landings and
 * refreshes the texts, then FadeIn slides the panel in and may resume auto spin. SpinButtonClick
 * spends one spin and picks a target index, Update walks the highlight one segment per timer tick
 * until it gets there, and SpinComplete scores the segment through CountWin. 0.4 s later
 * SpinComplete2 either spins again, waits, or closes when the tier is empty, while Collect turns
 * the remaining spins into soft currency and closes through FadeOut2 and Exit.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

using Assets.Main.src.app.model;
using Assets.Main.src.app.components;
using Assets.External_Assets.Utils.time.timeoutManager;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;

namespace Assets.Main.src.app.screens.actionGames
{
    /// <summary>
    /// Expects ItemHolder to have at least twelve ActionGameItem children, since every lookup
    /// indexes ItemList with a value taken modulo 12.
    /// </summary>
    public class ActionGamesPopupView : ScreenView
    {
        /// <summary>
        /// Set in Awake so AgSpinButtonScript can reach the popup; the last instance to wake
        /// replaces any earlier one.
        /// </summary>
        public static ActionGamesPopupView Instance;

        public GameObject Panel;
        public GameObject KolesoTop;
        /// <summary>
        /// Panel and wheel-top backgrounds, one pair per tier, swapped in by DecideAGSG.
        /// </summary>
        public Sprite PanelBgAg;
        public Sprite PanelBgSg;
        public Sprite PanelBgHg;
        public Sprite PanelBgMg;
        public Sprite KolesoBgAg;
        public Sprite KolesoBgSg;
        public Sprite KolesoBgHg;
        public Sprite KolesoBgMg;
        /// <summary>
        /// Switched on only for the mega tier.
        /// </summary>
        public ParticleSystem _ParticleSystemHG;
        public Button SpinButton;
        public Button CollectButton;
        /// <summary>
        /// Filled in Awake from ItemHolder's children in hierarchy order, so that order fixes which
        /// child is segment 0, 1 and so on in CountWin.
        /// </summary>
        public List<ActionGameItem> ItemList = new List<ActionGameItem>();
        public GameObject ItemHolder;
        /// <summary>
        /// Shows the remaining spin count of the current tier, in the tier's colour.
        /// </summary>
        public Text AgText;
        public Text CreditText;
        /// <summary>
        /// Shows what Collect would pay: remaining spins times the tier's per-spin value.
        /// </summary>
        public Text TakeText;

        /// <summary>
        /// Wheel position that only grows; the highlighted segment is this value modulo 12.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Position the current spin stops at, set 24 to 29 steps ahead of _currentIndex plus any
        /// nudges.
        /// </summary>
        private int _nextIndex;
        /// <summary>
        /// How many times this session a spin's target has fallen on segment 0.
        /// </summary>
        private int _currentSix;
        /// <summary>
        /// Segment-0 landings allowed before later ones get pushed off it; see InitRandomSix and
        /// RecountNextIndex.
        /// </summary>
        private int _randomSix;
        /// <summary>
        /// True only while Update is stepping toward _nextIndex.
        /// </summary>
        private bool _isSpiningUpdate;
        /// <summary>
        /// True from the spin press until SpinComplete2, 0.4 s after the wheel stops; blocks new
        /// spins and turns Collect into stop-auto-spin.
        /// </summary>
        private bool _isSpining;
        private bool _isAutoSpin;
        /// <summary>
        /// While true Update does nothing; starts true so the wheel stays still until Init clears
        /// it, and is set again when the popup closes or no spin could be paid for.
        /// </summary>
        private bool _forceStop = true;
        /// <summary>
        /// One of ActionGameItem's GAME_TYPE constants, set by DecideAGSG and read by every payout
        /// branch.
        /// </summary>
        private int _gameType;
        /// <summary>
        /// Set when the last spin paid coins, so FadeOut2 holds the close until the coin animation
        /// has played.
        /// </summary>
        private bool _WaitForCoins;

        /// <summary>
        /// Countdown in seconds to the next highlight step.
        /// </summary>
        private float _spinTimer;
        /// <summary>
        /// Step interval of the idle drift while no spin is running.
        /// </summary>
        private float _spinTimerAddTimeDefault = 0.6f;

        protected override void Awake()
        {
            // Instance is set before base.Awake, and both buttons are wired once for the object's
            // lifetime.
            Instance = this;
            base.Awake();
            CollectButton.onClick.AddListener(CollectButtonClick);
            SpinButton.onClick.AddListener(SpinButtonClick);
            for (int i = 0; i < ItemHolder.transform.childCount; i++)
            {
                ItemList.Add(ItemHolder.transform.GetChild(i).GetComponent<ActionGameItem>());
            }
        }


        protected override void Start()
        {
            base.Start();
            // Both signals only refresh the texts, so balances changed elsewhere show up here.
            PaymentsScript.Instance.SignalOnSoomlaStoreInitialized.AddListener(HandlerSignalOnSoomlaStoreInitialized);
            PaymentsScript.Instance.SignalCurrencyBallanceChanged.AddListener(HandlerSignalCurrencyBallanceChanged);
        }

        public void StartAutoSpin()
        {
            // Does nothing while the spin button is disabled, as it is once the tier has run out
            // and the popup is closing.
            if (SpinButton.interactable)
            {
                SpinButton.gameObject.GetComponent<AgSpinButtonScript>().SetState(AgSpinButtonScript.STATE_AUTO_SPIN);
                _isAutoSpin = true;
                // Mirrors the mode to the level engine, whose _isAutoSpin flag Init reads back the
                // next time the popup opens.
                LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().StartAutoSpin();
                // Starts the first spin at once; if one is already running the guard in
                // SpinButtonClick ignores this, and SpinComplete2 keeps the chain going.
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Runs whatever the button state is; a running spin still finishes, but SpinComplete2 will
        /// not start another.
        /// </summary>
        public void StopAutoSpin()
        {
            SpinButton.gameObject.GetComponent<AgSpinButtonScript>().SetState(AgSpinButtonScript.STATE_SPIN);
            _isAutoSpin = false;
            LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().StopAutoSpin();
        }

        /// <summary>
        /// Picks the tier from the first of MegaGames, HyperGames, SuperGames and ActionGames that
        /// is above zero, and skins the panel, wheel top and every item to match. Example: 0 mega,
        /// 3 hyper and 10 action spins give the hyper tier. With all four at zero only a log line
        /// is written and _gameType keeps its previous value.
        /// </summary>
        private void DecideAGSG()
        {
            // Switched off first so that only the mega branch leaves it on.
            _ParticleSystemHG.gameObject.SetActive(false);
            if (GameModel.Instance._GameState.MegaGames > 0)
            {
                _ParticleSystemHG.gameObject.SetActive(true);
                Panel.GetComponent<Image>().sprite = PanelBgMg;
                KolesoTop.GetComponent<Image>().sprite = KolesoBgMg;
                _gameType = ActionGameItem.GAME_TYPE_MG;
                foreach (ActionGameItem item in ItemList)
                {
                    item.SetGameType(_gameType);
                }
            }
            else
            {
                if (GameModel.Instance._GameState.HyperGames > 0)
                {
                    Panel.GetComponent<Image>().sprite = PanelBgHg;
                    KolesoTop.GetComponent<Image>().sprite = KolesoBgHg;
                    _gameType = ActionGameItem.GAME_TYPE_HG;
                    foreach (ActionGameItem item in ItemList)
                    {
                        item.SetGameType(_gameType);
                    }
                }
                else
                {
                    if (GameModel.Instance._GameState.SuperGames > 0)
                    {
                        Panel.GetComponent<Image>().sprite = PanelBgSg;
                        KolesoTop.GetComponent<Image>().sprite = KolesoBgSg;
                        _gameType = ActionGameItem.GAME_TYPE_SG;
                        foreach (ActionGameItem item in ItemList)
                        {
                            item.SetGameType(_gameType);
                        }
                    }
                    else
                    {
                        if (GameModel.Instance._GameState.ActionGames > 0)
                        {
                            Panel.GetComponent<Image>().sprite = PanelBgAg;
                            KolesoTop.GetComponent<Image>().sprite = KolesoBgAg;
                            _gameType = ActionGameItem.GAME_TYPE_AG;
                            foreach (ActionGameItem item in ItemList)
                            {
                                item.SetGameType(_gameType);
                            }
                        }
                        else
                        {
                            Debug.Log("INVALID GAME TYPE");
                        }
                    }
                }
            }
        }


        private void HandlerSignalCurrencyBallanceChanged(Soomla.Store.VirtualCurrency virtualCurrency, int balance, int amountAdded, string lastDispatcher)
        {
            RefreshText();
        }

        private void HandlerSignalOnSoomlaStoreInitialized()
        {
            RefreshText();
        }

        /// <summary>
        /// The fast form, used by Init, passes 0.4 and 0 to the credit animation instead of 0.8 and
        /// 0.9. The spin count is set with zero animation time, and TakeText uses thousands
        /// separators, so 12500 shows as $12,500. Only the credit text changes when _gameType
        /// matches none of the four tiers.
        /// </summary>
        private void RefreshText(bool fast = false)
        {
            if (fast)
            {
                CreditText.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetNumberWithAnimation(GameModel.Instance._GameState.SoftCurrency, 0.4f, 0f);
            }
            else
            {
                CreditText.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetNumberWithAnimation(GameModel.Instance._GameState.SoftCurrency, 0.8f, 0.9f);
            }
            float TEXT_ANIM_TIME = 0f;
            if (_gameType == ActionGameItem.GAME_TYPE_MG)
            {
                AgText.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetNumberWithAnimation(GameModel.Instance._GameState.MegaGames, TEXT_ANIM_TIME, 0f);
                AgText.color = ColorDef.COLOR_MG;
                TakeText.text = string.Format("${0:#,##0}", GameModel.Instance._GameState.MegaGames * ProfileScript.MG_HODNOTA_V_KREDITOCH);
            }
            else
            {
                if (_gameType == ActionGameItem.GAME_TYPE_HG)
                {
                    AgText.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetNumberWithAnimation(GameModel.Instance._GameState.HyperGames, TEXT_ANIM_TIME, 0f);
                    AgText.color = ColorDef.COLOR_HG;
                    TakeText.text = string.Format("${0:#,##0}", GameModel.Instance._GameState.HyperGames * ProfileScript.HG_HODNOTA_V_KREDITOCH);
                }
                else
                {
                    if (_gameType == ActionGameItem.GAME_TYPE_SG)
                    {
                        AgText.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetNumberWithAnimation(GameModel.Instance._GameState.SuperGames, TEXT_ANIM_TIME, 0f);
                        AgText.color = ColorDef.COLOR_SG;
                        TakeText.text = string.Format("${0:#,##0}", GameModel.Instance._GameState.SuperGames * ProfileScript.SG_HODNOTA_V_KREDITOCH);
                    }
                    else
                    {
                        if (_gameType == ActionGameItem.GAME_TYPE_AG)
                        {
                            AgText.GetComponent<Assets.External_Assets.Utils.TextHelper>().SetNumberWithAnimation(GameModel.Instance._GameState.ActionGames, TEXT_ANIM_TIME, 0f);
                            AgText.color = ColorDef.COLOR_AG;
                            TakeText.text = string.Format("${0:#,##0}", GameModel.Instance._GameState.ActionGames * ProfileScript.AG_HODNOTA_V_KREDITOCH);
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Spends one spin of the current tier, subtracts its per-spin value from the
        /// ActionGamesBallanceChange stat (wins add back to it), and starts the step loop in
        /// Update.
        /// </summary>
        private void SpinButtonClick()
        {
            // Also catches the click that fires when the button is released after a long press,
            // because StartAutoSpin has already started a spin.
            if (_isSpining) { return; }

            // Works from _currentIndex as it stands, so the idle drift between spins moves where
            // the next one starts.
            RecountNextIndex();
            if (_gameType == ActionGameItem.GAME_TYPE_MG && GameModel.Instance._GameState.MegaGames > 0)
            {
                PaymentsScript.Instance.AddMegaGames(-1);
                StatsScript.Instance.ActionGamesBallanceChange -= ProfileScript.MG_HODNOTA_V_KREDITOCH;
            }
            else
            {
                if (_gameType == ActionGameItem.GAME_TYPE_HG && GameModel.Instance._GameState.HyperGames > 0)
                {
                    PaymentsScript.Instance.AddHyperGames(-1);
                    StatsScript.Instance.ActionGamesBallanceChange -= ProfileScript.HG_HODNOTA_V_KREDITOCH;
                }
                else
                {
                    if (_gameType == ActionGameItem.GAME_TYPE_SG && GameModel.Instance._GameState.SuperGames > 0)
                    {
                        PaymentsScript.Instance.AddSuperGames(-1);
                        StatsScript.Instance.ActionGamesBallanceChange -= ProfileScript.SG_HODNOTA_V_KREDITOCH;
                    }
                    else
                    {
                        if (_gameType == ActionGameItem.GAME_TYPE_AG && GameModel.Instance._GameState.ActionGames > 0)
                        {
                            PaymentsScript.Instance.AddActionGames(-1);
                            StatsScript.Instance.ActionGamesBallanceChange -= ProfileScript.AG_HODNOTA_V_KREDITOCH;
                        }
                        else
                        {
                            // No spin of the current tier is left: Update is frozen and nothing
                            // else changes.
                            _forceStop = true;
                            return;
                        }
                    }
                }
            }

            _isSpining = true;
            _isSpiningUpdate = true;
            // Zero so the first step happens on the next Update.
            _spinTimer = 0f;
            // Wheel sound tied to KolesoTop, which SpinComplete stops through StopSFXObject on
            // that same object.
            SoundManager.PlaySFX(KolesoTop, SoundModel.Instance.ActionGamesSpin, false, 0f, float.MaxValue, float.MaxValue);
        }

        /// <summary>
        /// The slide-out is inserted at 1 s, so the panel rests for a second and then moves to
        /// world Y 800 over 0.8 s before Exit runs. After a coin win the whole sequence is delayed
        /// another 1.5 s, giving the coin animation started in PridajWin time to play.
        /// </summary>
        public void FadeOut2()
        {
            Sequence seq = DOTween.Sequence();
            if (_WaitForCoins)
            {
                seq.Insert(1f, Panel.transform.DOMoveY(800f, 0.8f).SetEase(Ease.Linear)).SetDelay(1.5f);
            }
            else
            {
                seq.Insert(1f, Panel.transform.DOMoveY(800f, 0.8f).SetEase(Ease.Linear));
            }

            seq.AppendCallback(Exit);
        }

        private void Exit()
        {
            // Closes the top popup, shows an interstitial unless the rate-us controller reports
            // ready, and tells the level engine the bonus round is over.
            ScreenHolder.Instance.CloseLastPopup();
            if (!RateUsController.Instance.IsReady())
            {
                AdsHelper.Instance.ShowInterestialOnPosition("POSITION_INTERESTIAL_BASIC");
            }
            LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().ActionGamesComplete();
        }

        /// <summary>
        /// Runs in the Update tick that reaches the target: it stops the wheel sound, pays out for
        /// the segment, and puts off the follow-up by 0.4 s, during which _isSpining stays true.
        /// </summary>
        private void SpinComplete()
        {
            SoundManager.StopSFXObject(KolesoTop);
            CountWin();

            Sequence seq = DOTween.Sequence();
            seq.InsertCallback(0.4f, SpinComplete2);
        }

        /// <summary>
        /// Pays by segment, _currentIndex modulo 12: segment 0 gives six more spins, segments 2, 6
        /// and 10 pay nothing, and the eight others pay one spin's value in coins. Example:
        /// stopping at index 44 gives 44 % 12 = 8, a coin win.
        /// </summary>
        private void CountWin()
        {
            // Reset on every spin so that only a coin win delays the close in FadeOut2.
            _WaitForCoins = false;



            switch (_currentIndex % 12)
            {
                case 0:
                    PridajWinSpins(ItemList[_currentIndex % 12]);
                    SoundManager.PlaySFX(SoundModel.Instance.ActionGamesWin6);
                    break;
                case 1:
                case 3:
                case 4:
                case 5:
                case 7:
                case 8:
                case 9:
                case 11:
                    _WaitForCoins = true;
                    PridajWin(ItemList[_currentIndex % 12]);
                    SoundManager.PlaySFX(SoundModel.Instance.ActionGamesWinCoins);
                    break;
                case 2:
                case 6:
                case 10:
                    SoundManager.PlaySFX(SoundModel.Instance.ActionGamesWinPika);
                    break;

            }
        }

        

        /// <summary>
        /// Adds one spin's value of the tier to the stats balance, bursts particles in the tier
        /// colour on the segment, and 0.25 s later hands the same amount to EffectHelper to animate
        /// from the segment to a point 90 units left of the credit text. The lambda captures
        /// currency and the item, so it uses this spin's values even if state moves on. currency
        /// stays 0 when _gameType matches no tier.
        /// </summary>
        private void PridajWin(ActionGameItem actionGameItem)
        {
            int currency = 0;
            if (_gameType == ActionGameItem.GAME_TYPE_MG)
            {
                StatsScript.Instance.ActionGamesBallanceChange += ProfileScript.MG_HODNOTA_V_KREDITOCH;
                currency = ProfileScript.MG_HODNOTA_V_KREDITOCH;
                EffectHelper.Instance.ShowParticlesWinAG(actionGameItem.gameObject.transform.position, new Color(0.15f, 1f, 0.4f, 1f));
            }
            else
            {
                if (_gameType == ActionGameItem.GAME_TYPE_HG)
                {
                    StatsScript.Instance.ActionGamesBallanceChange += ProfileScript.HG_HODNOTA_V_KREDITOCH;
                    currency = ProfileScript.HG_HODNOTA_V_KREDITOCH;
                    EffectHelper.Instance.ShowParticlesWinAG(actionGameItem.gameObject.transform.position, new Color(0.4f, 1f, 0.95f, 1f));
                }
                else
                {
                    if (_gameType == ActionGameItem.GAME_TYPE_SG)
                    {
                        StatsScript.Instance.ActionGamesBallanceChange += ProfileScript.SG_HODNOTA_V_KREDITOCH;
                        currency = ProfileScript.SG_HODNOTA_V_KREDITOCH;
                        EffectHelper.Instance.ShowParticlesWinAG(actionGameItem.gameObject.transform.position, new Color(1f, 1f, 0f, 1f));
                    }
                    else
                    {
                        if (_gameType == ActionGameItem.GAME_TYPE_AG)
                        {
                            StatsScript.Instance.ActionGamesBallanceChange += ProfileScript.AG_HODNOTA_V_KREDITOCH;
                            currency = ProfileScript.AG_HODNOTA_V_KREDITOCH;
                            EffectHelper.Instance.ShowParticlesWinAG(actionGameItem.gameObject.transform.position, new Color(1f, 0f, 0f, 1f));

                        }
                    }
                }
            }


            TimeoutSingleton.Add(0.25f, () =>
            {
                Vector3 position = CreditText.transform.position;
                position.x -= 90f;
                EffectHelper.Instance.AddSoftCurrencyAnimated(currency, actionGameItem.gameObject.transform.position, position);
            });


        }

        /// <summary>
        /// Adds six spins of the current tier, adds a fixed per-tier amount to the stats balance,
        /// and plays particles on the segment and on the spin counter. The extra spins raise the
        /// count that SpinComplete2 checks, so the round goes on.
        /// </summary>
        private void PridajWinSpins(ActionGameItem actionGameItem)
        {
            if (_gameType == ActionGameItem.GAME_TYPE_MG)
            {
                PaymentsScript.Instance.AddMegaGames(6);

                StatsScript.Instance.ActionGamesBallanceChange += 1800000;

                EffectHelper.Instance.ShowParticlesWinAG(actionGameItem.gameObject.transform.position, new Color(0.15f, 1f, 0.4f, 1f));
                EffectHelper.Instance.ShowParticlesWin6AG(AgText.gameObject.transform.position, new Color(0.15f, 1f, 0.4f, 1f));
            }
            else
            {
                if (_gameType == ActionGameItem.GAME_TYPE_HG)
                {
                    PaymentsScript.Instance.AddHyperGames(6);
                    StatsScript.Instance.ActionGamesBallanceChange += 180000;
                    EffectHelper.Instance.ShowParticlesWinAG(actionGameItem.gameObject.transform.position, new Color(0.4f, 1f, 0.95f, 1f));
                    EffectHelper.Instance.ShowParticlesWin6AG(AgText.gameObject.transform.position, new Color(0.4f, 1f, 0.95f, 1f));
                }
                else
                {
                    if (_gameType == ActionGameItem.GAME_TYPE_SG)
                    {
                        PaymentsScript.Instance.AddSuperGames(6);
                        StatsScript.Instance.ActionGamesBallanceChange += 18000;
                        EffectHelper.Instance.ShowParticlesWinAG(actionGameItem.gameObject.transform.position, new Color(1f, 1f, 0f, 1f));
                        EffectHelper.Instance.ShowParticlesWin6AG(AgText.gameObject.transform.position, new Color(1f, 1f, 0f, 1f));

                    }
                    else
                    {
                        if (_gameType == ActionGameItem.GAME_TYPE_AG)
                        {
                            PaymentsScript.Instance.AddActionGames(6);
                            StatsScript.Instance.ActionGamesBallanceChange += 1800;
                            EffectHelper.Instance.ShowParticlesWinAG(actionGameItem.gameObject.transform.position, new Color(1f, 0f, 0f, 1f));
                            EffectHelper.Instance.ShowParticlesWin6AG(AgText.gameObject.transform.position, new Color(1f, 0f, 0f, 1f));

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Clears _isSpining, then closes the round if the tier has no spins left: the button
        /// sprite is reset, both buttons are disabled, Update is frozen and FadeOut2 starts.
        /// Otherwise auto mode starts the next spin at once, and manual mode falls back to the idle
        /// drift, which Update resumes 1.3 s after the stop.
        /// </summary>
        private void SpinComplete2()
        {
            _isSpining = false;
            if (_gameType == ActionGameItem.GAME_TYPE_MG && GameModel.Instance._GameState.MegaGames <= 0)
            {
                SpinButton.gameObject.GetComponent<AgSpinButtonScript>().SetState(AgSpinButtonScript.STATE_SPIN);
                SpinButton.interactable = false;
                CollectButton.interactable = false;
                _forceStop = true;
                FadeOut2();
                return;
            }
            else
            {
                if (_gameType == ActionGameItem.GAME_TYPE_HG && GameModel.Instance._GameState.HyperGames <= 0)
                {
                    SpinButton.gameObject.GetComponent<AgSpinButtonScript>().SetState(AgSpinButtonScript.STATE_SPIN);
                    SpinButton.interactable = false;
                    CollectButton.interactable = false;
                    _forceStop = true;
                    FadeOut2();
                    return;
                }
                else
                {
                    if (_gameType == ActionGameItem.GAME_TYPE_SG && GameModel.Instance._GameState.SuperGames <= 0)
                    {
                        SpinButton.gameObject.GetComponent<AgSpinButtonScript>().SetState(AgSpinButtonScript.STATE_SPIN);
                        SpinButton.interactable = false;
                        CollectButton.interactable = false;
                        _forceStop = true;
                        FadeOut2();
                        return;
                    }
                    else
                    {
                        if (_gameType == ActionGameItem.GAME_TYPE_AG && GameModel.Instance._GameState.ActionGames <= 0)
                        {
                            SpinButton.gameObject.GetComponent<AgSpinButtonScript>().SetState(AgSpinButtonScript.STATE_SPIN);
                            SpinButton.interactable = false;
                            CollectButton.interactable = false;
                            _forceStop = true;
                            FadeOut2();
                            return;
                        }
                    }
                }
            }



            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }


        /// <summary>
        /// Clears every segment's highlight and lights segment i modulo 12, so any non-negative
        /// index works.
        /// </summary>
        private void HightLightItem(int i)
        {
            ClearItems();
            ItemList[i % 12].SetHightLight(true);
        }


        private void ClearItems()
        {
            foreach (ActionGameItem item in ItemList)
            {
                item.SetHightLight(false);
            }
        }


        private void CollectButtonClick()
        {
            // During a spin this only stops auto spin, so the current spin finishes and pays out
            // before the player can collect.
            if (_isSpining)
            {
                StopAutoSpin();
                return;
            }
            // Freezes the wheel and disables both buttons while the panel slides out.
            _forceStop = true;
            CollectButton.interactable = false;
            SpinButton.interactable = false;
            MainContext.Instance.LogEvent("Button - Click", "ActionGames - Collect", "collect");
            // Pays the remaining spins times the tier's per-spin value as soft currency and sets
            // that tier to zero; only the branch that matches _gameType runs. Example: 4 remaining
            // spins pay four times the tier value.
            if (_gameType == ActionGameItem.GAME_TYPE_MG)
            {
                PaymentsScript.Instance.AddSoftCurrency(GameModel.Instance._GameState.MegaGames * ProfileScript.MG_HODNOTA_V_KREDITOCH);
                PaymentsScript.Instance.SetMegaGames(0);

            }

            if (_gameType == ActionGameItem.GAME_TYPE_HG)
            {
                PaymentsScript.Instance.AddSoftCurrency(GameModel.Instance._GameState.HyperGames * ProfileScript.HG_HODNOTA_V_KREDITOCH);
                PaymentsScript.Instance.SetHyperGames(0);
            }
            else
            {
                if (_gameType == ActionGameItem.GAME_TYPE_SG)
                {
                    PaymentsScript.Instance.AddSoftCurrency(GameModel.Instance._GameState.SuperGames * ProfileScript.SG_HODNOTA_V_KREDITOCH);
                    PaymentsScript.Instance.SetSuperGames(0);
                }
                else
                {
                    if (_gameType == ActionGameItem.GAME_TYPE_AG)
                    {
                        PaymentsScript.Instance.AddSoftCurrency(GameModel.Instance._GameState.ActionGames * ProfileScript.AG_HODNOTA_V_KREDITOCH);
                        PaymentsScript.Instance.SetActionGames(0);

                    }
                }
            }
            // FadeOut2 still reads _WaitForCoins from the last spin, so collecting right after a
            // coin win waits for its animation.
            FadeOut2();
        }

        /// <summary>
        /// Back navigation collects: mid-spin it only stops auto spin, otherwise it pays out and
        /// closes.
        /// </summary>
        public void NavigationBackClicked()
        {
            CollectButtonClick();
        }

        public override void Init(params object[] initParams)
        {
            // Order matters: DecideAGSG must run before InitRandomSix and RefreshText, which both
            // branch on _gameType, and _forceStop is cleared last so Update only starts once the
            // wheel is set up.
            base.Init();

            // The first idle step comes 0.6 s after opening.
            _spinTimer = _spinTimerAddTimeDefault;
            // Auto mode carries over from the level engine; FadeInComplete restarts it once the
            // panel is in place.
            _isAutoSpin = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._isAutoSpin;
            DecideAGSG();
            InitRandomSix();
            RefreshText(true);
            SpinButton.interactable = true;
            CollectButton.interactable = true;
            _forceStop = false;
        }

        /// <summary>
        /// Sets how many segment-0 landings (six extra spins) the session allows, from the current
        /// tier's spin count: 10 or more allows 2, 2 to 9 allows 1 or 2 at random, and 0 or 1
        /// allows 0 or 1. UnityEngine.Random.Range with int arguments excludes the upper bound,
        /// hence (1, 3) and (0, 2). When IsLooseBrainActive is set the limit is 0, so every
        /// segment-0 target is pushed away.
        /// </summary>
        private void InitRandomSix()
        {
            _currentSix = 0;

            int pocetGier = 0;
            if (_gameType == ActionGameItem.GAME_TYPE_MG && GameModel.Instance._GameState.MegaGames > 0)
            {
                pocetGier = GameModel.Instance._GameState.MegaGames;
            }
            else
            {
                if (_gameType == ActionGameItem.GAME_TYPE_HG && GameModel.Instance._GameState.HyperGames > 0)
                {
                    pocetGier = GameModel.Instance._GameState.HyperGames;
                }
                else
                {
                    if (_gameType == ActionGameItem.GAME_TYPE_SG && GameModel.Instance._GameState.SuperGames > 0)
                    {
                        pocetGier = GameModel.Instance._GameState.SuperGames;
                    }
                    else
                    {
                        if (_gameType == ActionGameItem.GAME_TYPE_AG && GameModel.Instance._GameState.ActionGames > 0)
                        {
                            pocetGier = GameModel.Instance._GameState.ActionGames;
                        }
                    }
                }
            }

            int diceThrow = 2;
            if (pocetGier >= 10)
            {
                diceThrow = 2;
            }
            else
            {
                if (pocetGier >= 2)
                {
                    diceThrow = UnityEngine.Random.Range(1, 3);
                }
                else
                {
                    diceThrow = UnityEngine.Random.Range(0, 2);
                }
            }
            _randomSix = diceThrow;

            if (BrainScript.Instance.IsLooseBrainActive)
            {
                _randomSix = 0;
            }
        }

        /// <summary>
        /// Moves the target 24 to 29 steps ahead, two full turns plus up to five segments. If that
        /// lands on segment 0, the landing is counted in _currentSix, and once the count exceeds
        /// _randomSix the target is pushed 1 to 11 further so it stops elsewhere. Example: from 9 a
        /// jump of 27 gives 36, segment 0; with _randomSix 0 and a push of 4 the spin stops at 40,
        /// segment 4.
        /// </summary>
        private void RecountNextIndex()
        {

            _nextIndex = _currentIndex;
            int skoky = UnityEngine.Random.Range(24, 30);
            _nextIndex += skoky;
            if (_nextIndex % 12 == 0)
            {
                _currentSix++;
                if (_currentSix > _randomSix)
                {
                    _nextIndex += UnityEngine.Random.Range(1, 12);
                }
            }

            // When IsBrainActive is set and no tier has more than 5 spins, an empty segment (2, 6
            // or 10) is moved one step on to a coin segment (3, 7 or 11). This runs after the
            // segment-0 push, so a pushed target is adjusted too.
            if (BrainScript.Instance.IsBrainActive && (GameModel.Instance._GameState.ActionGames <= 5) && (GameModel.Instance._GameState.SuperGames <= 5) && (GameModel.Instance._GameState.HyperGames <= 5) && (GameModel.Instance._GameState.MegaGames <= 5))
            {
                if (_nextIndex % 12 == 2 || _nextIndex % 12 == 6 || _nextIndex % 12 == 10)
                {
                    _nextIndex += 1;
                }
            }

        }

        public override void FadeIn()
        {
            // Places the panel at local Y 800 and tweens its world Y to 0 over 0.4 s; auto spin
            // resumes only when the tween completes.
            Panel.transform.localPosition = new Vector3(0f, 800f, 0f);
            Panel.transform.DOMoveY(0f, 0.4f).SetEase(Ease.Linear).OnComplete(FadeInComplete);

        }

        private void FadeInComplete()
        {
            if (_isAutoSpin)
            {
                StartAutoSpin();
            }
        }


        /// <summary>
        /// Drives the wheel from _spinTimer using smoothDeltaTime. While spinning, each expiry
        /// moves the highlight one segment and plays its animation, and the next delay grows as the
        /// target nears: 0.04 s while more than 8 steps remain, 0.06 s for 5 to 8, 0.10 s for 4 or
        /// fewer. Example: a 27-step spin takes 19 fast steps, 4 medium and 4 slow.
        /// </summary>
        protected override void Update()
        {
            if (_forceStop)
            {
                return;
            }

            _spinTimer -= Time.smoothDeltaTime;

            if (_isSpiningUpdate)
            {
                if (_spinTimer <= 0f)
                {
                    // Steps left before this one; it stays 0 on the tick that detects arrival.
                    int count = 0;
                    if (_currentIndex < _nextIndex)
                    {
                        count = _nextIndex - _currentIndex;
                        _currentIndex++;
                    }
                    else
                    {
                        // On arrival _currentIndex is not advanced, so the lines below light the
                        // landed segment again and animate it once more, and the idle drift waits
                        // 1.3 s.
                        _isSpiningUpdate = false;
                        SpinComplete();
                        _spinTimer = _spinTimerAddTimeDefault + 0.7f;
                    }

                    ItemList[(_currentIndex - 1) % 12].SetHightLight(false);
                    ItemList[_currentIndex % 12].SetHightLight(true);
                    ItemList[_currentIndex % 12].Animationa();

                    if (_isSpiningUpdate)
                    {

                        float navysAdd = 0f;
                        if (count > 8)
                        {
                            navysAdd = 0f;
                        }
                        else
                        {
                            if (count > 4)
                            {
                                navysAdd = 0.02f;
                            }
                            else
                            {
                                navysAdd = 0.06f;
                            }
                        }

                        _spinTimer = 0.04f + navysAdd;
                    }
                }

            }
            else
            {
                // Idle drift: while no spin runs, the highlight creeps one segment every 0.6 s and
                // moves the starting point of the next spin.
                if (_spinTimer <= 0f)
                {
                    _spinTimer = _spinTimerAddTimeDefault;
                    _currentIndex++;
                    ItemList[(_currentIndex - 1) % 12].SetHightLight(false);
                    ItemList[_currentIndex % 12].SetHightLight(true);
                }


            }
        }

    }
}
