/*
 * Runs the LuckyLuck slot level. For each spin it takes a stored win prototype for the bet and
 * lands the five reels on it, respinning the reels the prototype names. It then counts line and
 * scatter wins and plays them one entry at a time while the bar's win grows. Control moves through
 * tweened callbacks: Spin, Dotoc when reels respin, OnSpinComplete, SpocitajVyhru,
 * ZobrazVyherneKombinacie and ZobrazVyherneKombinacieComplete, which leads to the feature windows,
 * the collect or the next autospin. The flags for spinning, counting, a waiting win and the
 * feature are shared by the button handlers and RefreshButtons, which lock bets and navigation
 * while any is set. In generator mode the same counting code labels random boards and stores them
 * as prototypes.
 */
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.lucky
{
    /// <summary>
    /// LuckyLuck: five ValecScript reels of three rows, 20 lines paid from reel 1, the wild (9)
    /// standing in for symbols 1 to 8 and the scatter (10). Two scatters hold their reels while
    /// the others respin; three or more start free spins, whose wins add up to the final win
    /// window.
    /// </summary>
    public class LuckyEngine : MonoBehaviour, ILevelEngine
    {
        /// <summary>
        /// When true, Init ends with Generuj, which counts 100000 boards, overwrites the reels'
        /// visible symbols and writes this level's prototype files.
        /// </summary>
        public const bool IS_GENERATOR_MODE = false;

        public LuckyFeautureGamesWindowsScript LuckyFeautureGamesWindowsScript;
        public LuckyFreeSpinScript LuckyFreeSpinScript;

        /// <summary>
        /// Reels from left to right. Init puts them in _valce in this order, so reel index i is
        /// Valec(i+1) both in line paths and in a prototype's SymbolTypes.
        /// </summary>
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        public ValecScript Valec5;

        /// <summary>
        /// Draws the coloured path of the entry being shown; AnimateWinLine sets its points and
        /// ClearWinlines hides it.
        /// </summary>
        public HighlightLine HighlightLine;

        /// <summary>
        /// Init reads ListaBot, MenuButton and BackButton to wire the buttons, so they must be set
        /// before Init runs.
        /// </summary>
        public ListaBotScript ListaBot { get; set; }
        public Button MenuButton { get; set; }
        public Button BackButton { get; set; }
        /// <summary>
        /// The current bet, always taken from _sazkyList by Init, the bet buttons or SetMaxBet, and
        /// saved as GameState.CurrentSelectedBet when the player changes it.
        /// </summary>
        public int _sazka { get; set; }
        /// <summary>
        /// The win shown on the bar. AnimateWinLine adds each entry's pay to it, and during a
        /// feature it keeps adding across all free spins; ListaBotScript.RecountActionGames sets it
        /// back to 0 on collect.
        /// </summary>
        public int _vyhra { get; set; }
        /// <summary>
        /// _totalWin and _totalWinMultiplier hold only the last counted spin; SpocitajVyhru resets
        /// both before summing.
        /// </summary>
        public int _totalWin { get; set; }
        public float _totalWinMultiplier { get; set; }
        /// <summary>
        /// While set, every step that ends play (end of count, collect, closing a feature window)
        /// calls SpinButtonClick again.
        /// </summary>
        public bool _isAutoSpin { get; set; }

        /// <summary>
        /// Free spins left; the feature window shows the count after a trigger adds to it.
        /// </summary>
        public int _featureSpins = 0;

        /// <summary>
        /// Winning entries of the last counted spin: lines in line-number order, then the scatter
        /// entry when there is one.
        /// </summary>
        public List<LuckyWinLineVo> _vyherneKombinacie = new List<LuckyWinLineVo>();
        /// <summary>
        /// Index is the line number; each Path gives the row (0 bottom, 2 top) on reels 1 to 5.
        /// </summary>
        private List<LineDefinitionVo> linesList = new List<LineDefinitionVo>();
        /// <summary>
        /// Ordered bets from ProfileScript. The bet buttons look up both the current bet and the
        /// level's MaxBet in it by position.
        /// </summary>
        private List<int> _sazkyList;
        private List<ValecScript> _valce;

        /// <summary>
        /// Cell size in the units of the line drawing; _itemHeight is also the item height each
        /// reel gets in InitValce.
        /// </summary>
        private const int _itemWidth = 130;
        private const int _itemHeight = 110;

        /// <summary>
        /// _isSpinning covers Spin and any respin up to OnSpinComplete. _isCountingWin covers
        /// SpocitajVyhru up to the end of the entry show.
        /// </summary>
        private bool _isSpinning;
        private bool _isCountingWin;
        /// <summary>
        /// A win waits to be collected or gambled, so the spin button's next tap collects.
        /// </summary>
        private bool _isWin;
        private bool _isLevelUp;
        /// <summary>
        /// _isFeatureSpin is set for each free spin and cleared only after the final win window.
        /// _padliScattre marks a trigger that PadliScattre has not yet turned into spins, and
        /// _pocetScattre is that trigger's scatter count.
        /// </summary>
        private bool _isFeatureSpin;
        private bool _padliScattre;
        private int _pocetScattre;

        /// <summary>
        /// Prototype of the current spin; a fresh empty one means no reel respins.
        /// </summary>
        private LuckyWinPrototypeVo LastPrototype = new LuckyWinPrototypeVo();
        /// <summary>
        /// The running spin or respin, read by SpinButtonClick to decide whether a tap may still
        /// speed it up.
        /// </summary>
        private Sequence SpinSequence;
        /// <summary>
        /// The running entry show, read by SpinButtonClick for its speed-up.
        /// </summary>
        private Sequence _winAnimationSequence;
        /// <summary>
        /// Last type GetRandomSelectedType gave. It carries over between calls and reels, so a
        /// strip's first pick can repeat the previous strip's last one.
        /// </summary>
        private int _prewRandomType = 1;

        /// <summary>
        /// Set on the engine's sequences so that OnDisable, OnEnable and OnDestroy reach them all
        /// at once.
        /// </summary>
        public const string TweensId = "LuckyTweensId";

        /// <summary>
        /// Order matters: the bet is picked and the lines defined before the buttons are wired, the
        /// reels are filled before they are built, and the bar is refreshed last from the chosen
        /// bet and win.
        /// </summary>
        public void Init()
        {
            // The free-spin panel and the feature windows are drawn over the bottom bar, which the
            // level screen has just added as the last child.
            LuckyFreeSpinScript.gameObject.transform.SetAsLastSibling();
            LuckyFeautureGamesWindowsScript.gameObject.transform.SetAsLastSibling();
            LuckyFeautureGamesWindowsScript.HideAll();
            LuckyFreeSpinScript.Hide();

            _sazkyList = ProfileScript.Instance.BetList;
            // Bet choice: the saved bet if the list has it, otherwise the level's max bet,
            // otherwise the first bet in the list.
            if (_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentSelectedBet) != -1)
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentSelectedBet)];
            }
            else if (_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet) != -1)
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)];
            }
            else
            {
                _sazka = _sazkyList[0];
            }

            _valce = new List<ValecScript> { Valec1, Valec2, Valec3, Valec4, Valec5 };
            DefineLines();

            ListaBot.SpinButton.onClick.AddListener(SpinButtonClick);
            ListaBot.SazkaPlusButton.onClick.AddListener(SazkaPlusButtonClick);
            ListaBot.SazkaMinusButton.onClick.AddListener(SazkaMinusButtonClick);
            ListaBot.RiskButton.onClick.AddListener(RiskButtonClick);
            MenuButton.onClick.AddListener(MenuButtonClick);
            BackButton.onClick.AddListener(BackButtonClick);

            StatsScript.Instance.SlotPlayStart();

            // Strips and last items must be set before InitValce builds the reel items.
            NaplnValce();
            InitValce();

            // Bonus games left from an earlier session put the bar in collect state. The first tap
            // then runs the collect with no win, and the collect ends in CollectWin, which opens
            // the bonus games popup while any are left.
            if (GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 ||
                GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
            {
                _isWin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
            }

            ListaBot.RefreshWin(false, 0.4f);
            ListaBot.RefreshBet();
            RefreshButtons();
            // The win data generator runs when the level starts in generator mode.
            if (IS_GENERATOR_MODE) Generuj();
        }

        public void BackButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            StopAutoSpin();
            // StopAutoSpin has already refreshed the buttons, so this check sees the lock without
            // autospin: back is refused while spinning, while a win waits, during a feature, or
            // while the win is being counted.
            if (!BackButton.interactable) return;
            if (_isCountingWin) return;
            ScreenHolder.Instance.ShowScreen("StartScreen");
            MainContext.Instance.LogEvent("Button - Click", "Ingame - Back");
        }

        public void StartAutoSpin()
        {
            _isAutoSpin = true;
            ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN);
            // A locked button (a popup or a feature window is up) only keeps the state; the spin
            // follows when play goes on.
            if (ListaBot.SpinButton.interactable)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Also called by the bet, back and gamble handlers. The button goes back to collect while
        /// a win waits, and RefreshButtons re-enables the bet buttons if nothing else holds them.
        /// </summary>
        public void StopAutoSpin()
        {
            _isAutoSpin = false;
            if (_isWin)
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
            }
            else
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_SPIN);
            }
            RefreshButtons();
        }

        private void RiskButtonClick()
        {
            StopAutoSpin();
            // The gamble opens only for a collectable win and never during the count. The gamble
            // and spin buttons stay locked until DoubleUpComplete and the collect's
            // RestoreBetLayout give them back.
            if (_isCountingWin) return;
            if (_isWin)
            {
                SoundManager.StopSFXObject(ListaBot.RiskButton.gameObject);
                ListaBot.RiskButton.interactable = false;
                ListaBot.SpinButton.interactable = false;
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;
                ScreenHolder.Instance.ShowScreen("DoubleWinCardsPopup");
            }
        }

        public void MenuButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.ShowScreen("OptionsPopup");
        }

        private void SazkaMinusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            StopAutoSpin();
            // Bet changes are refused during a count, a spin or a feature; StopAutoSpin has run
            // first either way.
            if (_isCountingWin || _isSpinning || IsFeatureRunning()) return;
            // At the lowest bet, minus wraps to the level's max bet; otherwise it steps one down.
            // With bets 1, 2, 5, 10 and max 5, bet 1 goes to 5 and bet 5 goes to 2.
            if (_sazkyList.IndexOf(_sazka) == 0)
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)];
            }
            else
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(_sazka) - 1];
            }
            GameModel.Instance._GameState.CurrentSelectedBet = _sazka;
            GameModel.Instance.Save();
            ListaBot.RefreshBet();
            RefreshButtons();
        }

        private void SazkaPlusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // Clears the new-bet mark that ListaBotScript.SetMaxBet may have shown.
            ListaBot.SazkaPlusButton.GetComponent<BetPlusButtonScript>().HideNewBetUnlocked();
            StopAutoSpin();
            if (_isCountingWin || _isSpinning || IsFeatureRunning()) return;
            // Bets are compared by list position. At the max bet's position, plus wraps to the
            // lowest bet, so with bets 1, 2, 5, 10 and max 5 the steps are 1, 2, 5, 1.
            if (_sazkyList.IndexOf(_sazka) == _sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet))
            {
                _sazka = _sazkyList[0];
            }
            else
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(_sazka) + 1];
            }
            GameModel.Instance._GameState.CurrentSelectedBet = _sazka;
            GameModel.Instance.Save();
            ListaBot.RefreshBet();
            RefreshButtons();
        }

        /// <summary>
        /// From the trigger spin to the final win window the bet stays as it was and the level
        /// cannot be left.
        /// </summary>
        private bool IsFeatureRunning()
        {
            // _padliScattre covers the gap between the trigger's count and PadliScattre,
            // _featureSpins the spins left, and _isFeatureSpin the last free spin up to the final
            // window.
            return _featureSpins > 0 || _isFeatureSpin || _padliScattre;
        }

        private void RefreshButtons()
        {
            if (_isSpinning || _isAutoSpin || _isWin || IsFeatureRunning())
            {
                ListaBot.SazkaPlusButton.interactable = false;
                ListaBot.SazkaMinusButton.interactable = false;
                BackButton.interactable = false;
                MenuButton.interactable = false;
            }
            else
            {
                // Plus is enabled below the max bet's position and minus above the first. With
                // bets 1, 2, 5, 10 and max 5, bet 5 gives plus off and minus on.
                ListaBot.SazkaPlusButton.interactable = _sazkyList.IndexOf(_sazka) < _sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet);
                ListaBot.SazkaMinusButton.interactable = _sazkyList.IndexOf(_sazka) > 0;
                BackButton.interactable = true;
                MenuButton.interactable = true;
            }
        }

        private void DefineLines()
        {
            // Row 0 is the bottom row. Line numbers 0 to 19 also pick the win chime of the line.
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("00aeef"), new List<int>() { 1, 1, 1, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ed1c24"), new List<int>() { 2, 2, 2, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("69f04c"), new List<int>() { 0, 0, 0, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ffdf00"), new List<int>() { 2, 1, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("a186be"), new List<int>() { 0, 1, 2, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("f4780b"), new List<int>() { 1, 0, 0, 0, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("5fa9fd"), new List<int>() { 1, 2, 2, 2, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("f54889"), new List<int>() { 0, 0, 1, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("60f2ff"), new List<int>() { 2, 2, 1, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ecb1ff"), new List<int>() { 0, 1, 1, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("79f361"), new List<int>() { 2, 1, 1, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ec9581"), new List<int>() { 1, 0, 1, 2, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("3fa337"), new List<int>() { 1, 2, 1, 0, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("e8eb00"), new List<int>() { 0, 1, 0, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("d61725"), new List<int>() { 2, 1, 2, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ff9c00"), new List<int>() { 1, 1, 0, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("8dc63f"), new List<int>() { 1, 1, 2, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("c69c6d"), new List<int>() { 0, 0, 2, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("0072bc"), new List<int>() { 2, 2, 0, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("f06eaa"), new List<int>() { 0, 2, 0, 2, 0 }));
        }

        /// <summary>
        /// One button with three roles chosen by state: speed up a running count or spin, collect a
        /// waiting win, or start a new spin. A locked button ignores every tap.
        /// </summary>
        private void SpinButtonClick()
        {
            if (!ListaBot.SpinButton.interactable) return;
            if (_isCountingWin)
            {
                // The first line starts at 0.2 s; a tap from 0.21 s on plays the count three times
                // faster until it ends.
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
                {
                    Time.timeScale = 3f;
                }
                return;
            }
            if (_isSpinning)
            {
                // The last 0.5 s of the spin are not sped up; OnSpinComplete sets the scale back.
                if (SpinSequence.Elapsed(true) < SpinSequence.Duration(true) - 0.5f)
                {
                    Time.timeScale = 3f;
                }
                return;
            }
            // Only a collectable win is kept in _isWin; free spins go on through Spin.
            if (_isWin)
            {
                // The bar credits the win, clears _vyhra and calls RecountActionGamesComplete once
                // it is done.
                ListaBot.RecountActionGames();
            }
            else
            {
                Spin();
            }
        }

        /// <summary>
        /// Callback from ListaBotScript once the collect and its animation are over.
        /// </summary>
        public void RecountActionGamesComplete()
        {
            CollectWin();
        }

        public void CollectWin()
        {
            _isWin = false;
            // The bet buttons are enabled first; RefreshButtons then locks them again while
            // autospin runs.
            ListaBot.SazkaPlusButton.interactable = true;
            ListaBot.SazkaMinusButton.interactable = true;
            ListaBot.SpinButton.interactable = true;
            RefreshButtons();
            if (_isAutoSpin)
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN);
            }
            else
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_SPIN);
            }
            // Bonus games in the game state, whether won now or left from before, lock the spin
            // button and open their popup. Autospin only goes on when there are none.
            if (GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 ||
                GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
            {
                ListaBot.SpinButton.interactable = false;
                ScreenHolder.Instance.ShowScreen("ActionGamesPopup");
            }
            else if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        public void DoubleUpComplete()
        {
            ListaBot.RefreshWin(false, 0.4f);
            ListaBot.SpinButton.interactable = true;
            // After the gamble popup the win is redrawn and the spin button unlocked. _isWin is
            // still set, so SpinButtonClick goes straight to collecting whatever win is now shown.
            SpinButtonClick();
        }

        public void ActionGamesComplete()
        {
            ListaBot.RefreshWin(false, 0.4f);
            ListaBot.SpinButton.interactable = true;
            // A shown rate dialog ends autospin. Otherwise autospin goes on through StartAutoSpin,
            // which spins at once if the button is free.
            if (RateUsController.Instance.TryShowRateDialog())
            {
                StopAutoSpin();
            }
            if (_isAutoSpin)
            {
                StartAutoSpin();
            }
        }

        private void Spin()
        {
            if (_featureSpins > 0)
            {
                // Free spins are not charged and give no experience.
                _isFeatureSpin = true;
                _featureSpins--;
                LuckyFreeSpinScript.SetSpins(_featureSpins);
                OsefujVyhry();
            }
            else
            {
                // A paid spin needs the whole bet in soft currency. Otherwise autospin stops and
                // the no-cash offer opens, with nothing charged.
                if (GameModel.Instance._GameState.SoftCurrency < _sazka)
                {
                    StopAutoSpin();
                    BonusControllerScript.Instance.NoCash();
                    return;
                }
                _isFeatureSpin = false;
                // The outcome is chosen before the bet is taken, so it is drawn for the bet that
                // is charged.
                OsefujVyhry();
                StatsScript.Instance.SpinClicked();
                PaymentsScript.Instance.AddSoftCurrency(-_sazka);
                ProfileScript.Instance.AddExperience(ProfileScript.Instance.GetRewardExperienceByBet(_sazka), "Levels/Lucky");
            }

            // From here both kinds of spin run the same way; whether a respin or the count follows
            // depends on LastPrototype.
            _isSpinning = true;
            RefreshButtons();
            SoundManager.PlaySFX(Valec3.gameObject, SoundModel.Instance.ValecSpining);

            // Reels start 0.02 s apart and stop from 0.9 s on, 0.3 s apart; each stop sounds
            // 0.2 s later, once the reel has eased onto its symbols.
            float timeSum = 0f;
            // Timing for five reels: starts at 0, 0.02 … 0.08 s, stops at 0.9, 1.2, 1.5, 1.8 and
            // 2.1 s, stop sounds at 1.1 … 2.3 s, and the end callback at 2.9 s. A speed-up tap
            // therefore counts until 2.4 s.
            SpinSequence = DOTween.Sequence();
            SpinSequence.SetId(TweensId);
            foreach (var valec in _valce)
            {
                var rotujuci = valec;
                SpinSequence.InsertCallback(timeSum, () => { rotujuci.Rotate(15); });
                timeSum += 0.02f;
            }
            timeSum += 0.8f;
            foreach (var valec in _valce)
            {
                var zastaveny = valec;
                SpinSequence.InsertCallback(timeSum, () => { zastaveny.Stop(); });
                timeSum += 0.2f;
                SpinSequence.InsertCallback(timeSum, () => { SpinValecSequenceComplete(zastaveny); });
                timeSum += 0.1f;
            }
            timeSum += 0.5f;
            // A prototype with reels to respin goes on to Dotoc instead of counting;
            // OnSpinComplete then runs at the end of the respin.
            if (LastPrototype.ReelsToRespin.Count > 0)
            {
                SpinSequence.InsertCallback(timeSum, Dotoc);
            }
            else
            {
                SpinSequence.InsertCallback(timeSum, OnSpinComplete);
            }
        }

        /// <summary>
        /// The respin: the scatters of the held reels are pinned to their static items (the
        /// feature scatter), and the other reels spin again onto their part of the prototype.
        /// </summary>
        private void Dotoc()
        {
            for (int i = 0; i < _valce.Count; i++)
            {
                if (LastPrototype.ReelsToRespin.Contains(i)) continue;
                for (int j = 1; j <= 3; j++)
                {
                    if (_valce[i]._valecItems[j]._type == LuckySymbols.Scatter)
                    {
                        _valce[i].PinItemToStatic(_valce[i]._valecItems[j]);
                    }
                }
            }
            SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckValecDotacanie);

            float timeSum = 0f;
            SpinSequence = DOTween.Sequence();
            SpinSequence.SetId(TweensId);
            foreach (var reelIndex in LastPrototype.ReelsToRespin)
            {
                var valec = _valce[reelIndex];
                // Reel i's part of the prototype is entries i*3 to i*3+2, so reel index 2 takes
                // entries 6, 7 and 8. They are set inside the callback, just before that reel
                // rotates.
                var lastItems = LastPrototype.SymbolTypes.GetRange(reelIndex * 3, 3);
                SpinSequence.InsertCallback(timeSum, () =>
                {
                    valec.SetLastItems(lastItems);
                    valec.Rotate(15);
                });
                timeSum += 0.02f;
            }
            // Example with three reels respinning: starts at 0, 0.02 and 0.04 s, stops at 1.26,
            // 1.76 and 2.26 s, each stop sound 0.2 s later, and OnSpinComplete at 3.26 s.
            timeSum += 1.2f;
            foreach (var reelIndex in LastPrototype.ReelsToRespin)
            {
                var valec = _valce[reelIndex];
                SpinSequence.InsertCallback(timeSum, () => { valec.Stop(); });
                timeSum += 0.2f;
                SpinSequence.InsertCallback(timeSum, () => { SpinValecSequenceComplete(valec); });
                timeSum += 0.3f;
            }
            timeSum += 0.5f;
            SpinSequence.InsertCallback(timeSum, OnSpinComplete);
        }

        /// <summary>
        /// Stops the spinning sound on that reel's object and plays the stop sound there.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec)
        {
            SoundManager.StopSFXObject(valec.gameObject);
            SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.ValecStop);
        }

        private void OnSpinComplete()
        {
            // Ends any speed-up started by a tap; the count below starts at normal speed until
            // another tap speeds it up.
            Time.timeScale = 1f;
            foreach (var valec in _valce)
            {
                // Clears the static items Dotoc pinned before the board is read.
                valec.ClearStaticItems();
            }
            SpocitajVyhru();
            // _isSpinning is cleared only after SpocitajVyhru has set _isCountingWin, so the bet
            // handlers refuse changes without a gap.
            _isSpinning = false;
            RefreshButtons();
        }

        private void InitValce()
        {
            foreach (var valec in _valce)
            {
                // Each reel is built from the LuckyValecItem prefab with three visible rows, after
                // NaplnValce has set its strip and last items.
                valec.Init("ValecItems/LuckyValecItem", _itemHeight, 3, true);
            }
        }

        private void NaplnValce()
        {
            // Each spinning strip has 40 symbols; about 90 % of picks are fresh, the rest repeat
            // the previous pick.
            foreach (var valec in _valce)
            {
                List<int> tempList = new List<int>();
                for (int j = 0; j < 40; j++)
                {
                    tempList.Add(GetRandomSelectedType(tempList));
                }
                // The strip the reel shows while it rotates.
                valec._rotateItemsTypes = tempList;
            }
            foreach (var valec in _valce)
            {
                List<int> lastSymbols = new List<int>();
                for (int j = 0; j < 3; j++)
                {
                    lastSymbols.Add(GetRandomSelectedType(lastSymbols));
                }
                // The three symbols the reel lands on; OsefujVyhry replaces them when a prototype
                // comes.
                valec.SetLastItems(lastSymbols);
            }
        }

        private void OsefujVyhry()
        {
            // Fresh strips and random landings come first, so a missing prototype still leaves a
            // board to land on.
            NaplnValce();

            // BrainScript draws the prototype for this bet and level; a result of any other type
            // casts to null.
            var prot = BrainScript.Instance.GetWinPrototypeVoByBet(_sazka, "Levels/Lucky") as LuckyWinPrototypeVo;
            if (prot == null)
            {
                Debug.LogError(" OsefujVyhry() prot == null ");
            }
            // The stats receive the prototype even when it is null.
            StatsScript.Instance.AddBetWinStatVO(_sazka, prot);

            // A usable prototype has at least 15 symbols, three for each reel.
            if (prot != null && prot.SymbolTypes.Count >= 15)
            {
                for (int i = 0; i < _valce.Count; i++)
                {
                    // A reel that respins lands first on symbols without a scatter and gets its
                    // part of the prototype in Dotoc.
                    if (prot.ReelsToRespin.Contains(i))
                    {
                        _valce[i].SetLastItems(new List<int> { GetRandomType(), GetRandomType(), GetRandomType() });
                    }
                    else
                    {
                        _valce[i].SetLastItems(prot.SymbolTypes.GetRange(i * 3, 3));
                    }
                }
                LastPrototype = prot;
            }
            else
            {
                // Without a prototype the reels land on NaplnValce's random symbols, with no
                // respin.
                LastPrototype = new LuckyWinPrototypeVo();
            }
        }

        /// <summary>
        /// The previous type is repeated with probability 100 minus pravdepodobnostZmeny percent.
        /// The scatter comes in 5 % of the picks and at most once per list (one reel).
        /// </summary>
        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90)
        {
            // With pravdepodobnostZmeny 90, Random.Range(0, 100) gives 0 to 99, so 90 of 100 draws
            // take a new type (which can still equal the old one) and 10 keep the previous type.
            // Then 5 of 100 draws become the scatter, whatever came before.
            int newRandomType = _prewRandomType;
            if (Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                newRandomType = GetRandomType();
            }
            if (Random.Range(0, 100) < 5)
            {
                newRandomType = LuckySymbols.Scatter;
            }
            // A second scatter in the same list becomes a low symbol 1 to 3; this keeps each
            // reel's list to one scatter.
            if (newRandomType == LuckySymbols.Scatter && valecSymbols.Contains(LuckySymbols.Scatter))
            {
                newRandomType = GetRandomLowType();
            }
            _prewRandomType = newRandomType;
            return newRandomType;
        }

        private int GetRandomType()
        {
            // The int Range excludes its maximum, so this never gives the scatter 10.
            return Random.Range(1, 10); //1-9, the symbols and the wild
        }

        private int GetRandomLowType()
        {
            return Random.Range(1, 4); //1-3
        }

        private void SpocitajVyhru()
        {
            // Set first, so taps during the count speed it up instead of spinning, and the bet
            // handlers refuse changes.
            _isCountingWin = true;
            _vyherneKombinacie = new List<LuckyWinLineVo>();
            SpocitajLines();
            SpocitajScattre();

            _totalWin = 0;
            _totalWinMultiplier = 0f;
            foreach (var winLine in _vyherneKombinacie)
            {
                // Each entry is cut to whole credits before summing: at bet 15, two lines of 0.1
                // give 1 + 1 = 2, while _totalWinMultiplier is 0.2.
                _totalWin += (int)(_sazka * winLine._betWinMultiplier);
                _totalWinMultiplier += winLine._betWinMultiplier;
            }

            // Any win or trigger swaps the bet panel out. A collect, or ShowFinalWinWindowComplete
            // with no win, brings it back.
            if (_totalWin > 0 || _padliScattre)
            {
                ListaBot.BetPanel.SetActive(false);
                ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                ListaBot.SazkaMinusButton.gameObject.SetActive(false);
            }
            // A paid spin's win waits to be collected or gambled. The wins of a feature, its
            // trigger spin's included, add up in _vyhra until the final win window.
            if (_totalWin > 0 && !_isFeatureSpin && !_padliScattre)
            {
                _isWin = true;
                if (!_isAutoSpin)
                {
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
                }
                ListaBot.RiskButton.gameObject.SetActive(true);
            }

            // The big-win show is skipped on free spins, and the entry show starts 2.6 s in, after
            // the shake and the popup.
            if (_totalWinMultiplier >= ProfileScript.BIG_WIN_MULTIPLIER_MIN && !_isFeatureSpin)
            {
                Sequence bigWinSequence = DOTween.Sequence();
                bigWinSequence.SetId(TweensId);
                bigWinSequence.Insert(0f, gameObject.transform.DOShakePosition(1.5f, new Vector3(3f, 3f, 0f)));
                bigWinSequence.InsertCallback(0.15f, () => { EffectHelper.Instance.ShowParticlesCoinsFall(); });
                bigWinSequence.InsertCallback(0.3f, () => { ScreenHolder.Instance.ShowScreen("BigWinPopup"); });
                bigWinSequence.InsertCallback(2.6f, ZobrazVyherneKombinacie);
            }
            else
            {
                ZobrazVyherneKombinacie();
            }
        }

        private void SpocitajLines()
        {
            // Each of the 20 lines is read on the visible rows along its path.
            for (int i = 0; i < linesList.Count; i++)
            {
                // The visible rows are _valecItems 1 to 3; 0 and 4 are the reel's hidden buffer.
                List<LuckyValecItemScript> items = new List<LuckyValecItemScript>();
                for (int j = 0; j < _valce.Count; j++)
                {
                    items.Add(_valce[j]._valecItems[linesList[i].Path[j] + 1].Item.GetComponent<LuckyValecItemScript>());
                }

                // The line pays for its first symbol that is not a wild; a line of wilds up to a
                // scatter, or of wilds only, is a line of wilds.
                int wildCountFromStart = 0;
                // Example W W W 1 2, with W the wild: three leading wilds, paying symbol 1, and a
                // run of four cells that are symbol 1 or wild.
                while (wildCountFromStart < items.Count && items[wildCountFromStart]._type == LuckySymbols.Wild)
                {
                    wildCountFromStart++;
                }
                int symbol = LuckySymbols.Wild;
                // A scatter right after the leading wilds, or on reel 1, leaves the symbol as
                // wild. On reel 1 the run is then empty and pays nothing.
                if (wildCountFromStart < items.Count && items[wildCountFromStart]._type != LuckySymbols.Scatter)
                {
                    symbol = items[wildCountFromStart]._type;
                }

                int runCount = 0;
                // The run stops at the first cell that is neither the symbol nor a wild, so a
                // scatter always stops it.
                while (runCount < items.Count && (items[runCount]._type == symbol || items[runCount]._type == LuckySymbols.Wild))
                {
                    runCount++;
                }

                LuckyWinLineVo winLine = new LuckyWinLineVo();
                winLine._lineNumber = i;
                winLine._symbolType = symbol;
                winLine._wildCountFromStart = wildCountFromStart;
                winLine._items.AddRange(items.GetRange(0, runCount));

                // Fixing comes before the multiplier, so a line can be paid as symbol 8 and cut to
                // its leading wilds.
                FixWildsFromStart(winLine);
                CountBetMultiplierInWinline(winLine);
                if (winLine._betWinMultiplier > 0)
                {
                    _vyherneKombinacie.Add(winLine);
                }
            }
        }

        /// <summary>
        /// Wilds pay as symbol 8, the highest symbol: a line of wilds, or a line whose leading
        /// wilds pay more as symbols 8 than the whole run pays as its own symbol, is paid as that
        /// many symbols 8.
        /// </summary>
        private void FixWildsFromStart(LuckyWinLineVo winLine)
        {
            // W W S … arrives here as a wild line of two items and pays 0.2 as two symbols 8.
            if (winLine._symbolType == LuckySymbols.Wild)
            {
                winLine._symbolType = LuckySymbols.Symbol8;
                return;
            }
            if (winLine._wildCountFromStart < 2)
            {
                return;
            }
            // Compared strictly. W W W 1 2 pays 1 x4 = 0.2 or 8 x3 = 0.5, so it is cut to the
            // three wilds as symbol 8. W W W 7 2 keeps 7 x4 = 0.6 over 0.5. A tie keeps the
            // symbol.
            if (GetBetMultiplier(LuckySymbols.Symbol8, winLine._wildCountFromStart) > GetBetMultiplier(winLine._symbolType, winLine._items.Count))
            {
                winLine._symbolType = LuckySymbols.Symbol8;
                winLine._items.RemoveRange(winLine._wildCountFromStart, winLine._items.Count - winLine._wildCountFromStart);
            }
        }

        private void CountBetMultiplierInWinline(LuckyWinLineVo winLine)
        {
            winLine._betWinMultiplier = GetBetMultiplier(winLine._symbolType, winLine._items.Count);
        }

        /// <summary>
        /// The pay table (PayTableLuckyLuck) in bet multipliers for a run of count symbols from
        /// reel 1: symbols 1 to 3 and 4 to 6 pay from three, 7 and 8 from two.
        /// </summary>
        private float GetBetMultiplier(int symbol, int count)
        {
            // Any other symbol or count, including the scatter and runs of 0 or 1, pays 0, and
            // SpocitajLines then leaves the entry out.
            float bet = 0f;
            switch (symbol)
            {
                case LuckySymbols.Symbol1:
                case LuckySymbols.Symbol2:
                case LuckySymbols.Symbol3:
                    if (count == 3) { bet = 0.1f; }
                    else if (count == 4) { bet = 0.2f; }
                    else if (count == 5) { bet = 0.4f; }
                    break;
                case LuckySymbols.Symbol4:
                case LuckySymbols.Symbol5:
                case LuckySymbols.Symbol6:
                    if (count == 3) { bet = 0.2f; }
                    else if (count == 4) { bet = 0.4f; }
                    else if (count == 5) { bet = 0.8f; }
                    break;
                case LuckySymbols.Symbol7:
                    if (count == 2) { bet = 0.1f; }
                    else if (count == 3) { bet = 0.3f; }
                    else if (count == 4) { bet = 0.6f; }
                    else if (count == 5) { bet = 1.5f; }
                    break;
                case LuckySymbols.Symbol8:
                    if (count == 2) { bet = 0.2f; }
                    else if (count == 3) { bet = 0.5f; }
                    else if (count == 4) { bet = 1f; }
                    else if (count == 5) { bet = 2f; }
                    break;
            }
            return bet;
        }

        /// <summary>
        /// Three or more scatters anywhere in the rows pay nothing themselves and start the free
        /// spins.
        /// </summary>
        private void SpocitajScattre()
        {
            // Reset on every count; each visible scatter is added reel by reel, bottom row first.
            _padliScattre = false;
            _pocetScattre = 0;
            LuckyWinLineVo winLine = new LuckyWinLineVo();
            winLine._lineNumber = -1;
            winLine._symbolType = LuckySymbols.Scatter;
            foreach (var valec in _valce)
            {
                for (int j = 1; j <= 3; j++)
                {
                    if (valec._valecItems[j]._type == LuckySymbols.Scatter)
                    {
                        winLine._items.Add(valec._valecItems[j].Item.GetComponent<LuckyValecItemScript>());
                    }
                }
            }
            // Fewer than three scatters add no entry and no trigger.
            if (winLine._items.Count >= 3)
            {
                _vyherneKombinacie.Add(winLine);
                _padliScattre = true;
                _pocetScattre = winLine._items.Count;
            }
        }

        private void ZobrazVyherneKombinacie()
        {
            HighlightWinItems();
            // Example: a symbol 3 line and then a symbol 8 line show at 0.2 and 1.2 s, and the end
            // comes at 2.7 s. With no entries the end comes at 0.2 s.
            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);
            float timeSum = 0.2f;
            for (int i = 0; i < _vyherneKombinacie.Count; i++)
            {
                int lineOrder = i;
                _winAnimationSequence.InsertCallback(timeSum, () => { AnimateWinLine(lineOrder); });
                timeSum += 1f;
                // Scatter and symbol 8 lines (wilds pay as symbol 8) shine a little longer.
                if (_vyherneKombinacie[i]._symbolType == LuckySymbols.Scatter || _vyherneKombinacie[i]._symbolType == LuckySymbols.Symbol8)
                {
                    timeSum += 0.5f;
                }
            }
            _winAnimationSequence.InsertCallback(timeSum, ZobrazVyherneKombinacieComplete);
        }

        private void HighlightWinItems()
        {
            // With no entries nothing is dimmed.
            if (_vyherneKombinacie.Count <= 0) return;
            foreach (var valec in _valce)
            {
                for (int j = 1; j <= 3; j++)
                {
                    valec._valecItems[j].Item.GetComponent<LuckyValecItemScript>().SetIsDisabled(true);
                }
            }
            // All fifteen visible cells are dimmed first and the entries' cells then undimmed, so
            // only winning cells stay bright.
            foreach (var winLine in _vyherneKombinacie)
            {
                foreach (var item in winLine._items)
                {
                    item.SetIsDisabled(false);
                }
            }
        }

        private void AnimateWinLine(int lineOrder)
        {
            // The previous entry's animations and line go first, so one entry plays at a time.
            ClearWinlines();
            var winLine = _vyherneKombinacie[lineOrder];
            // The scatter entry (line -1) has no line colour and is framed in yellow.
            Color lineColor = Color.yellow;
            if (winLine._lineNumber >= 0)
            {
                lineColor = linesList[winLine._lineNumber].Color;
            }
            for (int j = 0; j < winLine._items.Count; j++)
            {
                winLine._items[j].Animate(winLine._symbolType, j, winLine._items.Count, lineColor, winLine._lineNumber);
            }

            // Scatters have no line to draw.
            if (winLine._lineNumber >= 0)
            {
                // Points run from the centre of the bottom-left cell, in steps of a cell, with half
                // a cell more at each end.
                Vector3 lineStartPos = new Vector3(-260f, -110f, 0f);
                List<int> path = linesList[winLine._lineNumber].Path;
                List<Vector3> pathPositions = new List<Vector3>();
                pathPositions.Add(lineStartPos + new Vector3(-_itemWidth / 2f, path[0] * _itemHeight, 0));
                for (int j = 0; j < path.Count; j++)
                {
                    pathPositions.Add(lineStartPos + new Vector3(j * _itemWidth, path[j] * _itemHeight, 0));
                }
                pathPositions.Add(lineStartPos + new Vector3((path.Count - 1) * _itemWidth + _itemWidth / 2f, path[path.Count - 1] * _itemHeight, 0));
                HighlightLine._path = pathPositions;
                HighlightLine.DrawLines(lineColor, 6);
            }

            // The shown win grows line by line with the same truncation as _totalWin.
            if (_isCountingWin)
            {
                // Only during the count. The same cast as in SpocitajVyhru makes the steps of one
                // spin add up to its _totalWin.
                _vyhra += (int)(_sazka * winLine._betWinMultiplier);
                ListaBot.RefreshWin(true, 0.4f);
            }
        }

        private void ZobrazVyherneKombinacieComplete()
        {
            // End of the count: level-up popup, end sound, gamble prompt, and the ads button for
            // low balances.
            if (_isCountingWin)
            {
                // A level-up flagged during the spin ends autospin and opens its popup only once
                // the count is over.
                if (_isLevelUp)
                {
                    StopAutoSpin();
                    ScreenHolder.Instance.ShowScreen("LevelUpPopup");
                    _isLevelUp = false;
                }
                if (_totalWin > 0)
                {
                    PlayWinEndSound();
                }
                if (_isWin)
                {
                    ListaBot.RiskButton.gameObject.SetActive(true);
                    SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                    ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
                }
                // At 100 soft currency or below, AdsButtonScript is asked to show its button.
                if (GameModel.Instance._GameState.SoftCurrency <= 100)
                {
                    AdsButtonScript.Instance.DecideShowButton(true);
                }
            }
            // SetIsDisabled in the final clear reads _isCountingWin, so it is cleared first.
            _isCountingWin = false;
            Time.timeScale = 1f;
            ZobrazVyherneKombinacieFinalClear();

            // A trigger is handled before the feature's end, so scatters on the last free spin add
            // spins and the feature goes on. The final window only comes on a free spin that
            // triggers nothing and leaves none.
            if (_padliScattre)
            {
                PadliScattre();
            }
            else if (_isFeatureSpin && _featureSpins <= 0)
            {
                UkonciFeature();
            }
            else if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        private void PlayWinEndSound()
        {
            // Example: a total multiplier of 0.6 plays the first end sound, 2.5 the second, and 4
            // or more the third.
            if (_totalWinMultiplier < 1f)
            {
                SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd1);
            }
            else if (_totalWinMultiplier < 4f)
            {
                SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd2);
            }
            else
            {
                SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinEnd3);
            }
        }

        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();
            foreach (var valec in _valce)
            {
                for (int j = 1; j <= 3; j++)
                {
                    // _isCountingWin is false by now, so every visible cell is shown undimmed.
                    valec._valecItems[j].Item.GetComponent<LuckyValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
        }

        private void ClearWinlines()
        {
            // Stops the animations of every entry's cells, not only the entry shown.
            foreach (var winLine in _vyherneKombinacie)
            {
                foreach (var item in winLine._items)
                {
                    item.StopAnimation();
                }
            }
            HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// 3, 4 or 5 scatters give 10, 15 or 20 free spins; in the free spins they add to the
        /// spins left. The feature window shows the new count and calls
        /// ShowFeatureSpinsWindowComplete.
        /// </summary>
        private void PadliScattre()
        {
            // Cleared here, so from now on IsFeatureRunning rests on the spins added. Example: 4
            // scatters give 5 * 4 - 5 = 15 spins, added to any still left.
            _padliScattre = false;
            _featureSpins += 5 * _pocetScattre - 5;
            // Stays locked until the feature window's callback re-enables it.
            ListaBot.SpinButton.interactable = false;
            LuckyFreeSpinScript.SetSpins(_featureSpins);
            LuckyFeautureGamesWindowsScript.ShowFeatureSpinsWindow();
        }

        public void ShowFeatureSpinsWindowComplete()
        {
            // On a retrigger during free spins the panel and music are already running; only the
            // count changed.
            LuckyFeautureGamesWindowsScript.HideAll();
            // On the trigger of a paid spin the free-spin panel and the feature music start.
            if (!_isFeatureSpin)
            {
                LuckyFreeSpinScript.Show();
                PlayFeatureSoundtrack(true);
            }
            ListaBot.SpinButton.interactable = true;
            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// The last free spin is counted: the final win window shows the feature's total, and
        /// its Continue button calls ShowFinalWinWindowComplete.
        /// </summary>
        private void UkonciFeature()
        {
            // The final window gets _vyhra: the trigger spin's line pays plus those of every free
            // spin.
            LuckyFreeSpinScript.Hide();
            LuckyFeautureGamesWindowsScript.SetFinalWinCredit(_vyhra);
            LuckyFeautureGamesWindowsScript.ShowFinalWinWindow();
            ListaBot.SpinButton.interactable = false;
        }

        public void ShowFinalWinWindowComplete()
        {
            LuckyFeautureGamesWindowsScript.HideAll();
            // _isFeatureSpin clears only here, so the bet stays locked through the final window.
            _isFeatureSpin = false;
            PlayFeatureSoundtrack(false);
            ListaBot.SpinButton.interactable = true;
            // A feature that paid nothing goes straight back to betting; one that paid waits for
            // collect or gamble.
            if (_vyhra > 0)
            {
                // The feature's total is collected or gambled as a paid spin's win is.
                _isWin = true;
                if (!_isAutoSpin)
                {
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
                }
                ListaBot.RiskButton.gameObject.SetActive(true);
                SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
            }
            else
            {
                ListaBot.BetPanel.SetActive(true);
                ListaBot.SazkaPlusButton.gameObject.SetActive(true);
                ListaBot.SazkaMinusButton.gameObject.SetActive(true);
            }
            RefreshButtons();
            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Feature music loops at music volume 0.2; ending it hands the music back to the level
        /// screen's soundtrack.
        /// </summary>
        private void PlayFeatureSoundtrack(bool canPlay)
        {
            if (canPlay)
            {
                SoundManager.Play(SoundModel.Instance.FeatureGameSoundtrack, true);
                SoundManager.SetVolumeMusic(0.2f);
            }
            else
            {
                LevelScreenView.Instance.PlaySoundTrack();
            }
        }

        /// <summary>
        /// ListaBotScript raises the bet to the level's max bet when the list has it; the bet
        /// buttons are then recomputed for the new bet.
        /// </summary>
        public void SetMaxBet()
        {
            ListaBot.SetMaxBet(_sazkyList);
            RefreshButtons();
        }

        /// <summary>
        /// Only sets the flag; the popup opens at the end of the count, in
        /// ZobrazVyherneKombinacieComplete.
        /// </summary>
        public void SetLevelUp()
        {
            _isLevelUp = true;
        }

        #region Generator of prototypes

        /// <summary>
        /// Every board goes through the play's own counting, so the prototypes carry exactly the
        /// multipliers the level pays.
        /// </summary>
        private void Generuj()
        {
            // Most boards are random; every fifth has its first reels full of one symbol, for the
            // high multipliers of many paying lines.
            for (int i = 0; i < 100000; i++)
            {
                // Random.Range(0, 5) gives 0 to 4, so one board in five is a full board.
                if (Random.Range(0, 5) == 0)
                {
                    NaplnValcePlnky();
                }
                else
                {
                    NaplnValceDebug();
                }
                _vyherneKombinacie = new List<LuckyWinLineVo>();
                SpocitajLines();
                SpocitajScattre();
                VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId("Levels/Lucky");
            WinPrototypes.Instance.Logguj("Levels/Lucky");
        }

        private void NaplnValceDebug()
        {
            // A fresh start type and a change chance from 40 to 89 percent give boards from
            // repetitive to varied.
            _prewRandomType = GetRandomType();
            int pravdepodobnostZmeny = Random.Range(40, 90);
            foreach (var valec in _valce)
            {
                List<int> symbols = new List<int>();
                for (int j = 0; j < 3; j++)
                {
                    symbols.Add(GetRandomSelectedType(symbols, pravdepodobnostZmeny));
                }
                NastavViditelneSymboly(valec, symbols);
            }
        }

        private void NaplnValcePlnky()
        {
            // Two to five reels from reel 1 hold one symbol (or a wild); the rest hold neither.
            int symbol = Random.Range(1, 9);
            // Random.Range(2, 6) gives 2 to 5 full reels; the full symbol drawn above is one of 1
            // to 8.
            int pocetPlnych = Random.Range(2, 6);
            for (int i = 0; i < _valce.Count; i++)
            {
                List<int> symbols = new List<int>();
                for (int j = 0; j < 3; j++)
                {
                    if (i < pocetPlnych)
                    {
                        // About one cell in ten on a full reel is a wild.
                        symbols.Add(Random.Range(0, 10) == 0 ? LuckySymbols.Wild : symbol);
                    }
                    else
                    {
                        // The other reels never hold the full symbol, a wild or a scatter, so a
                        // run of the symbol ends at the last full reel.
                        int inySymbol = Random.Range(1, 9);
                        while (inySymbol == symbol)
                        {
                            inySymbol = Random.Range(1, 9);
                        }
                        symbols.Add(inySymbol);
                    }
                }
                NastavViditelneSymboly(_valce[i], symbols);
            }
        }

        private void NastavViditelneSymboly(ValecScript valec, List<int> symbols)
        {
            for (int j = 0; j < 3; j++)
            {
                // Writes the visible rows 1 to 3 directly, with no spin; SpocitajLines and
                // SpocitajScattre read these.
                valec._valecItems[j + 1].SetType(symbols[j]);
            }
        }

        private void VygenerujPrototype()
        {
            LuckyWinPrototypeVo prototype = new LuckyWinPrototypeVo();
            prototype.BetWinMultiplier = 0;
            // IsWin counts any entry, the scatter entry included; IsFeature marks three or more
            // scatters.
            prototype.IsWin = _vyherneKombinacie.Count >= 1;
            prototype.IsFeature = _padliScattre;
            foreach (var winLine in _vyherneKombinacie)
            {
                // Rounding example: 0.1f + 0.2f comes close to, but not exactly, 0.3; times 10 it
                // rounds to 3, which gives 0.3.
                prototype.BetWinMultiplier += winLine._betWinMultiplier;
            }
            // Line pays are tenths of the bet; the float sum is rounded back to tenths so that it
            // equals the wanted multipliers exactly.
            prototype.BetWinMultiplier = Mathf.RoundToInt(prototype.BetWinMultiplier * 10f) / 10f;

            // Reel by reel, bottom row first: the order OsefujVyhry gives to SetLastItems.
            List<int> scattreValce = new List<int>();
            // Reel 0's rows 1, 2, 3 fill entries 0 to 2, reel 1's fill entries 3 to 5, and so on
            // up to 15 entries.
            for (int i = 0; i < _valce.Count; i++)
            {
                for (int j = 1; j <= 3; j++)
                {
                    prototype.SymbolTypes.Add(_valce[i]._valecItems[j]._type);
                    if (_valce[i]._valecItems[j]._type == LuckySymbols.Scatter)
                    {
                        scattreValce.Add(i);
                    }
                }
            }
            // With two scatters or more the reels of the first two are held and the others
            // respin.
            if (scattreValce.Count >= 2)
            {
                // Example: scatters on reel indices 1 and 3 make reels 0, 2 and 4 respin. With one
                // scatter nothing respins.
                for (int i = 0; i < _valce.Count; i++)
                {
                    if (i != scattreValce[0] && i != scattreValce[1])
                    {
                        prototype.ReelsToRespin.Add(i);
                    }
                }
            }

            // Stored under the level id; Generuj writes the files after all the boards.
            WinPrototypes.Instance.AddPrototype(prototype, "Levels/Lucky");
        }

        #endregion

        #region TweenRegion

        /// <summary>
        /// Tweens with this id are stopped without completing; SlotPlayEnd pairs with the
        /// SlotPlayStart call in Init.
        /// </summary>
        private void OnDestroy()
        {
            // The feature windows use the same id, so their tweens end with the level too.
            DOTween.Kill(TweensId);
            StatsScript.Instance.SlotPlayEnd();
        }

        private void OnDisable()
        {
            // TogglePause flips the paused state of each tween with the id, so a disable followed
            // by an enable leaves them as they were.
            DOTween.TogglePause(TweensId);
        }

        private void OnEnable()
        {
            DOTween.TogglePause(TweensId);
        }

        #endregion
    }
}
