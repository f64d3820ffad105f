/*
 * Runs a five-reel, three-row slot level in which symbol type 10 acts as a wild on paylines and as
 * a scatter that adds free spins tied to _featureSymbol. A spin first takes a prebuilt result (a
 * win prototype of 15 symbol types, reel by reel) and writes it into the items that the reel
 * tweens will bring to rest, and only then animates the reels. OnSpinComplete trims and refills
 * the reels, and SpocitajVyhru scores the visible grid through Spocitaj5Lines, SpocitajKnihy and
 * FixAndRecountMultipliers. A timed sequence then shows each line and adds its pay to _vyhra; in
 * free spins it first passes through DoplnFeatureVyhry and SpocitajFeatureVyhru. Shared flags
 * (_isSpinning, _isCountingWin, _isWin, _isFeautureSpin, _padliKnihy, _isAutoSpin) decide what a
 * spin click does and which buttons RefreshButtons unlocks, and the public methods ending in
 * Complete resume the flow, spinning again under autospin. In generator mode the same scoring runs
 * over random grids to build prototype data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils.pool.gameObject;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.app.components;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.screen.levelScreen;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.screens.startScreen;

namespace Assets.Main.src.game.engines.books
{
    public class BooksEngine : MonoBehaviour, ILevelEngine
    {
        
        /// <summary>
        /// When true, Init ends by running Generuj, which scores 100000 random grids instead of
        /// starting normal play.
        /// </summary>
        public const bool IS_GENERATOR_MODE = false;
        
		public BooksFeautureGamesWindowsScript BooksFeautureGamesWindowsScript;
		public BooksFreeSpinScript BooksFreeSpinScript;

        /// <summary>
        /// Reel containers; each spin tweens their local Y downward while new items are appended at
        /// rising Y, and they also key m_ValesToValecItems and serve as sound sources.
        /// </summary>
        public GameObject Valec1;
        public GameObject Valec2;
        public GameObject Valec3;
        public GameObject Valec4;
        public GameObject Valec5;

        public HighlightLine HighlightLine;

        /// <summary>
        /// Bottom bar holding the spin, bet and gamble buttons plus the bet and win displays; Init
        /// adds this engine's listeners to its buttons.
        /// </summary>
        public ListaBotScript ListaBot { get; set; }

        public Button MenuButton { get; set; }

        public Button BackButton { get; set; }

        /// <summary>
        /// _sazka is the current bet and is only ever assigned from _sazkyList; _vyhra is the win
        /// counted so far, raised line by line in AnimateWinLine; _totalWin is the full win of the
        /// last evaluation.
        /// </summary>
        public int _sazka { get; set; }
        public int _vyhra { get; set; }
        public int _totalWin { get; set; }

        /// <summary>
        /// Sum of the pay multipliers of the last evaluated win lines, compared with the big win
        /// threshold.
        /// </summary>
        public float _totalWinMultiplier { get; set; }

        /// <summary>
        /// Autospin flag; each step that ends a phase checks it and clicks spin again.
        /// </summary>
        public bool _isAutoSpin { get; set; }
        
        /// <summary>
        /// Bet list from ProfileScript; bet steps move by index in it, bounded by the index of the
        /// level's MaxBet.
        /// </summary>
        private List<int> _sazkyList;

        /// <summary>
        /// Items of each reel in bottom-to-top order; after a spin settles, indexes 0 to 2 are the
        /// three visible rows and index 3 is the row above them.
        /// </summary>
        private List<GameObject> _valec1Items = new List<GameObject>();
        private List<GameObject> _valec2Items = new List<GameObject>();
        private List<GameObject> _valec3Items = new List<GameObject>();
        private List<GameObject> _valec4Items = new List<GameObject>();
        private List<GameObject> _valec5Items = new List<GameObject>();

        /// <summary>
        /// Items added per reel on the first fill; each spin moves a reel by (count - 4) items, so
        /// reel 1 travels 5 items (550 units) and reel 5 travels 29. Duration is count * 0.05 s
        /// (0.45 s to 1.65 s), which makes the reels stop one after another.
        /// </summary>
        private int _pocetVoValci1 = 9;
        private int _pocetVoValci2 = 15;
        private int _pocetVoValci3 = 21;
        private int _pocetVoValci4 = 27;
        private int _pocetVoValci5 = 33;

        /// <summary>
        /// Cell size in reel units; the height also sets item spacing and spin travel, while the
        /// width is used only to draw paylines.
        /// </summary>
        private int _itemWidth = 132;
        private int _itemHeight = 110;

        /// <summary>
        /// Free spins left; PadliKnihy adds 10 per trigger and Spin takes one away on each free
        /// spin.
        /// </summary>
        private int _featureSpins = 0;
        /// <summary>
        /// Symbol type that fills and pays in free spins; 0 means none, and
        /// ShowFinalWinWindowComplete sets it back to 0.
        /// </summary>
        public int _featureSymbol = 0;

        /// <summary>
        /// Win lines of the last evaluation; the book scatter entry has _lineNumber -1.
        /// </summary>
        public List<BooksWinLineVo> _vyherneKombinacie = new List<BooksWinLineVo>();
        private List<LineDefinitionVo> linesList = new List<LineDefinitionVo>();

        /// <summary>
        /// _padliKnihy is set when three or more books show and is cleared in PadliKnihy.
        /// _pocetKnihInRow counts the triggers in the running feature and scales the prototype
        /// thresholds. _pocetKnih keeps the book count of the last trigger.
        /// </summary>
        private bool _padliKnihy = false;
        private int _pocetKnihInRow = 0;
        private int _pocetKnih = 0;
        /// <summary>
        /// Sum of the multipliers won during a feature, compared against the thresholds in
        /// OsefujVyhry and reset when the final win window is shown.
        /// </summary>
        private float _knihyTotalMultiplier = 0;
        private bool _isFeautureSpin = false;

        /// <summary>
        /// Local Y for the next appended item of each reel; it only grows, except when VymazValce
        /// resets it.
        /// </summary>
        private int _valec1LastPosition = 0;
        private int _valec2LastPosition = 0;
        private int _valec3LastPosition = 0;
        private int _valec4LastPosition = 0;
        private int _valec5LastPosition = 0;

        /// <summary>
        /// Maps a reel object to its item list so the per-reel stop callback can find that reel's
        /// items.
        /// </summary>
        private Dictionary<GameObject, List<GameObject>> m_ValesToValecItems = new Dictionary<GameObject, List<GameObject>>();

        /// <summary>
        /// The five item lists in reel order; the scoring loops take its order as reel 1 to 5.
        /// </summary>
        private List<List<GameObject>> _valce;

        /// <summary>
        /// _isSpinning covers the reel tweens, _isCountingWin covers the win display, and _isWin
        /// marks an uncollected or pending result; _isLevelUp defers the level up popup until the
        /// win display ends.
        /// </summary>
        private bool _isSpinning = false;
        private bool _isCountingWin = false;
        private bool _isWin = false;
        private bool _isLevelUp = false;

        /// <summary>
        /// Last type handed out by GetRandomSelectedType; it is shared across all reels, so filler
        /// types tend to repeat in runs.
        /// </summary>
        private int _prewRandomType = 1;

        /// <summary>
        /// Per-reel spin tweens, kept so that a second spin click can skip them forward.
        /// </summary>
        private Sequence sequence1;
        private Sequence sequence2;
        private Sequence sequence3;
        private Sequence sequence4;
        private Sequence sequence5;

        /// <summary>
        /// _winAnimationSequence times the win line animations and is checked by the fast-forward
        /// on spin click; _doplnFSymbolSequence times the feature symbol fill.
        /// </summary>
        private Sequence _winAnimationSequence;
        private Sequence _doplnFSymbolSequence;

        /// <summary>
        /// Prototype chosen for the current spin; the reel stop callback reads it to play the book
        /// sound for that reel.
        /// </summary>
        BooksWinPrototypeVo LastPrototype = null;

        /// <summary>
        /// Id set on every tween this class makes, so OnDestroy, OnDisable and OnEnable can act on
        /// all of them at once.
        /// </summary>
        public const string TweensId = "BooksTweensId";

		public BookSelector _BookSelector;

        private void Awake()
        {
            
        }

        private void Start()
        {
        }

        /// <summary>
        /// Sets up the bet, paylines, button listeners and the first reel fill; it must run before
        /// any spin, because _valce, m_ValesToValecItems and linesList stay empty until then.
        /// </summary>
        public void Init()
        {
			// Moving both feature panels to the end of the sibling order draws them above the
			// reels.
			BooksFreeSpinScript.gameObject.transform.SetAsLastSibling();
			BooksFeautureGamesWindowsScript.gameObject.transform.SetAsLastSibling();
			
            BooksFeautureGamesWindowsScript.HideAll();
            
            _sazkyList = ProfileScript.Instance.BetList;

            // The bet falls back from the saved bet to the level's max bet and then to the first
            // entry; for a list of 10, 20, 50 with a saved 30 and a max of 50, the bet becomes 50.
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

            _valce = new List<List<GameObject>>(){   _valec1Items,
                                                     _valec2Items,
                                                     _valec3Items,
                                                     _valec4Items,
                                                     _valec5Items};
            m_ValesToValecItems[Valec1] = _valec1Items;
            m_ValesToValecItems[Valec2] = _valec2Items;
            m_ValesToValecItems[Valec3] = _valec3Items;
            m_ValesToValecItems[Valec4] = _valec4Items;
            m_ValesToValecItems[Valec5] = _valec5Items;
            
            DefineLines();

            ListaBot.SpinButton.onClick.AddListener(SpinButtonClick);
            ListaBot.SazkaPlusButton.onClick.AddListener(SazkaPlusButtonClick);
            ListaBot.SazkaMinusButton.onClick.AddListener(SazkaMinusButtonClick);
            ListaBot.RiskButton.onClick.AddListener(RiskButtonClick);
            MenuButton.onClick.AddListener(MenuButtonClick);
            BackButton.onClick.AddListener(BackButtonClick);

            StatsScript.Instance.SlotPlayStart();

            // The first fill uses the full counts and no prototype, so the opening grid is random
            // filler.
            NaplnValce();

            // Pending bonus games put the engine in the won state, so the next spin click takes
            // the collect path through RecountActionGames instead of spinning.
            if (GameModel.Instance._GameState.ActionGames > 0 ||
                GameModel.Instance._GameState.SuperGames > 0 ||
                GameModel.Instance._GameState.HyperGames > 0 ||
                GameModel.Instance._GameState.MegaGames > 0)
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

        /// <summary>
        /// StopAutoSpin runs first and refreshes the buttons, so the interactable check below sees
        /// the refreshed state; leaving is refused while a win is being counted.
        /// </summary>
        public void BackButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            StopAutoSpin();
            if (BackButton.interactable == false) { return; }

            if (_isCountingWin == true) { return; }

            ScreenHolder.Instance.ShowScreen("StartScreen");
            MainContext.Instance.LogEvent("Button - Click", "Ingame - Back", string.Empty, 0);
        }

        /// <summary>
        /// Autospin is set in both branches. The spin starts at once only when the spin button
        /// accepts input; otherwise the next step that checks _isAutoSpin starts it.
        /// </summary>
        public void StartAutoSpin()
        {
            if (ListaBot.SpinButton.interactable == true)
            {
                _isAutoSpin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN);
                SpinButtonClick();
            }
            else
            {
                _isAutoSpin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN);
            }
        }

        /// <summary>
        /// The button shows collect only when a base-game win is waiting; in free spins, or with no
        /// win, it shows spin.
        /// </summary>
        public void StopAutoSpin()
        {
            _isAutoSpin = false;
            if (_isWin && !_isFeautureSpin)
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
            }
            else
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_SPIN);
            }

            RefreshButtons();
        }

        /// <summary>
        /// Opens the gamble popup only when a win is present; the spin button stays locked, and the
        /// gamble blink and sound stay off, until DoubleUpComplete re-enables spin.
        /// </summary>
        private void RiskButtonClick()
        {
            StopAutoSpin();
            if (_isCountingWin == true) { return; }
            BooksFeautureGamesWindowsScript.HideAll();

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

        /// <summary>
        /// Steps the bet down one entry, wrapping from the first entry to the level's max bet; with
        /// bets 10, 20, 50, 100 and a max of 50, minus from 10 gives 50.
        /// </summary>
        private void SazkaMinusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            StopAutoSpin();
            if (_isCountingWin == true || _isSpinning == true) { return; }

            if (_sazkyList.IndexOf(_sazka) == 0)
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)];
            }
            else
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(_sazka) - 1];
            }

            // The chosen bet is stored in the game state and saved, which is what Init reads back
            // as CurrentSelectedBet.
            GameModel.Instance._GameState.CurrentSelectedBet = _sazka;
            GameModel.Instance.Save();

            ListaBot.RefreshBet();

            RefreshButtons();
        }

        /// <summary>
        /// Steps the bet up one entry, wrapping from the max bet's index back to the first entry,
        /// so with a max of 50, plus from 50 gives 10.
        /// </summary>
        private void SazkaPlusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ListaBot.SazkaPlusButton.GetComponent<BetPlusButtonScript>().HideNewBetUnlocked();
            StopAutoSpin();
            if (_isCountingWin == true || _isSpinning == true) { return; }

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
        /// Locks the bet, back and menu buttons during a spin, an autospin or a pending win.
        /// Otherwise plus is enabled only below the max bet's index and minus only above index 0.
        /// </summary>
        private void RefreshButtons()
        {
            if (_isSpinning == true || _isAutoSpin == true || _isWin == true)
            {
                ListaBot.SazkaPlusButton.interactable = false;
                ListaBot.SazkaMinusButton.interactable = false;
                BackButton.interactable = false;
                MenuButton.interactable = false;
            }
            else
            {
                ListaBot.SazkaPlusButton.interactable = (_sazkyList.IndexOf(_sazka) < _sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)); 
                ListaBot.SazkaMinusButton.interactable = (_sazkyList.IndexOf(_sazka) > 0);
                BackButton.interactable = true;
                MenuButton.interactable = true;
            }
        }

        /// <summary>
        /// Ten paylines, each a row index per reel (0 is the lowest row, at local Y 0), with a
        /// color used for highlighting; list order gives the line numbers stored in win lines.
        /// </summary>
        private void DefineLines()
        {
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("5FA9FD"), new List<int>() { 1, 1, 1, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("D61725"), new List<int>() { 2, 2, 2, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("3FA337"), new List<int>() { 0, 0, 0, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("E8EB00"), new List<int>() { 2, 1, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("F4780B"), new List<int>() { 0, 1, 2, 1, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("79F361"), new List<int>() { 1, 0, 0, 0, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("EC9581"), new List<int>() { 1, 2, 2, 2, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("60F2FF"), new List<int>() { 0, 0, 1, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("F54889"), new List<int>() { 2, 2, 1, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ECB1FF"), new List<int>() { 0, 1, 1, 1, 2 }));
        }

        /// <summary>
        /// One click acts by state: during win counting it speeds the display up, during a spin it
        /// skips the reels forward, with a pending win it either collects or continues the feature,
        /// and otherwise it spins.
        /// </summary>
        private void SpinButtonClick()
        {
            // A locked spin button ignores the click, including the calls made by the autospin
            // paths.
            if (ListaBot.SpinButton.interactable == false) { return; }

            if (_isCountingWin == true)
            {
                // After the first 0.21 s of the line display, game time runs at triple speed;
                // ZobrazVyherneKombinacieComplete sets it back to 1.
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed() >= 0.21f)
                {
                    Time.timeScale = 3;
                }
                return;
            }

            if (_isSpinning == true)
            {
                // Each reel jumps to a point with 0.3 s to 0.7 s left, so the reels still land one
                // after another. The bounce lasts 0.12 s, so every target lies before the stop
                // callback, which still fires during play.
                if (sequence1.Elapsed() < sequence1.Duration() - 0.3f) { sequence1.Goto(sequence1.Duration() - 0.3f, true); }
                if (sequence2.Elapsed() < sequence2.Duration() - 0.4f) { sequence2.Goto(sequence2.Duration() - 0.4f, true); }
                if (sequence3.Elapsed() < sequence3.Duration() - 0.5f) { sequence3.Goto(sequence3.Duration() - 0.5f, true); }
                if (sequence4.Elapsed() < sequence4.Duration() - 0.6f) { sequence4.Goto(sequence4.Duration() - 0.6f, true); }
                if (sequence5.Elapsed() < sequence5.Duration() - 0.7f) { sequence5.Goto(sequence5.Duration() - 0.7f, true); }
                return;
            }

            BooksFeautureGamesWindowsScript.HideAll();

            if (_isWin == true)
            {
                // Collect when the spin was a base-game win without books, or when the last free
                // spin ended without new books; any other won state goes on with the feature
                // without collecting.
                if (!_isFeautureSpin && !_padliKnihy || (_isFeautureSpin && _featureSpins <= 0 && !_padliKnihy))
                {
                    ListaBot.RecountActionGames();
                }
                else
                {
                    // Continuing the feature hides the bet and gamble controls and clears _isWin
                    // before the next step.
                    ListaBot.BetPanel.SetActive(false);
                    ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                    ListaBot.SazkaMinusButton.gameObject.SetActive(false);
                    SoundManager.StopSFXObject(ListaBot.RiskButton.gameObject);
                    ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;
                    ListaBot.RiskButton.gameObject.SetActive(false);
                    
					if (_isAutoSpin)
                    {
                        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN);
                    }
                    else
                    {
                        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_SPIN);
                    }
                    _isWin = false;
                    
					// Books from the last result add spins first; PadliKnihy locks the spin button
					// until its window completes.
					if (_padliKnihy == true)
                    {
                        PadliKnihy();
                    }
                    else
                    {
                        Spin();
                    }
                }
            }
            else
            {
                Spin();
            }
        }

        public void RecountActionGamesComplete()
        {
            CollectWin();
        }

        /// <summary>
        /// Clears the win and unlocks buttons, then RefreshButtons narrows the bet buttons by
        /// index, or locks them again under autospin. Pending action, super, hyper or mega games
        /// open their popup and hold the spin button; otherwise autospin goes on.
        /// </summary>
        public void CollectWin()
        {
            _isWin = false;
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

            if (GameModel.Instance._GameState.ActionGames > 0 ||
                GameModel.Instance._GameState.SuperGames > 0 ||
                GameModel.Instance._GameState.HyperGames > 0 ||
                GameModel.Instance._GameState.MegaGames > 0)
            {
                ListaBot.SpinButton.interactable = false;
                ScreenHolder.Instance.ShowScreen("ActionGamesPopup");
            }
            else
            {
                if (_isAutoSpin)
                {
                    SpinButtonClick();
                }
            }
        }

        /// <summary>
        /// Adds 10 free spins, showing the extra-spins window when a feature is running and the
        /// intro window otherwise. Both paths lock spin and hide the bet controls until the
        /// window's completion method re-enables spin. A second trigger with 4 spins left gives 14.
        /// </summary>
        private void PadliKnihy()
        {
           
            if (_featureSpins > 0 || _isFeautureSpin)
            {
                BooksFeautureGamesWindowsScript.ShowMoreSpinsWindow();
                ListaBot.SpinButton.interactable = false;
                ListaBot.BetPanel.SetActive(false);
                ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                ListaBot.SazkaMinusButton.gameObject.SetActive(false);
                _featureSpins += 10;
            }
            else
            {
                BooksFeautureGamesWindowsScript.ShowKnihyWindow();
                ListaBot.SpinButton.interactable = false;
                ListaBot.BetPanel.SetActive(false);
                ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                ListaBot.SazkaMinusButton.gameObject.SetActive(false);
                _featureSpins += 10;
            }

            _padliKnihy = false;
            // The free spin display shows the new total, and the trigger flag is consumed, so the
            // same books do not add spins twice.
            BooksFreeSpinScript.SetSpins(_featureSpins);

        }

        /// <summary>
        /// Refreshes the win display and re-enables spin, then passes through SpinButtonClick, so
        /// the current _isWin state decides between collecting and spinning.
        /// </summary>
        public void DoubleUpComplete()
        {
            ListaBot.RefreshWin(false, 0.4f);
            ListaBot.SpinButton.interactable = true;
            SpinButtonClick();
        }

        /// <summary>
        /// If the rate dialog is shown, autospin is stopped; pending books start or extend the
        /// feature before any autospin click.
        /// </summary>
        public void ActionGamesComplete()
        {
            ListaBot.RefreshWin(false, 0.4f);
            ListaBot.SpinButton.interactable = true;
            if (RateUsController.Instance.TryShowRateDialog())
            {
                StopAutoSpin();
            }
            if (_padliKnihy)
            {
                PadliKnihy();
            }
            else
            {
                if (_isAutoSpin)
                {
                    SpinButtonClick();
                }
            }
        }

        /// <summary>
        /// Decides the outcome before any motion: OsefujVyhry writes the prototype into the items
        /// the tweens will bring to rest, and only then are the five reel sequences built.
        /// </summary>
        private void Spin()
        {
            _BookSelector.Clear();
            // Free spins cost nothing. _isFeautureSpin is set before OsefujVyhry so prototype
            // symbols get the feature look, and the counter drops after it, so on the last free
            // spin OsefujVyhry still sees _featureSpins above 0.
            if (_featureSpins > 0)
            {
                BooksFeautureGamesWindowsScript.HideAll();
                _isFeautureSpin = true;
                OsefujVyhry();
                _featureSpins--;
                BooksFreeSpinScript.SetSpins(_featureSpins);
            }
            else
            {
                // Without enough soft currency, autospin stops and the no-cash flow runs; the bet
                // is charged only after the outcome is chosen.
                if (GameModel.Instance._GameState.SoftCurrency < _sazka)
                {
                    StopAutoSpin();
                    BonusControllerScript.Instance.NoCash();
                    return;
                }

                OsefujVyhry();

                StatsScript.Instance.SpinClicked();
                // Both the charge and the experience reward come from the current bet.
                PaymentsScript.Instance.AddSoftCurrency(-_sazka);
                ProfileScript.Instance.AddExperience(ProfileScript.Instance.GetRewardExperienceByBet(_sazka), "Levels/Books");
                _isFeautureSpin = false;
            }

            _isSpinning = true;
            RefreshButtons();

            SoundManager.PlaySFX(Valec5, SoundModel.Instance.ValecSpining);
            
            // Each reel first moves 20 units past its rest spot at a linear pace, stops its sound
            // in the callback, then bounces back in 0.12 s to the exact rest spot.
            int overshoot = 20;

            // Travel is (count - 4) * 110, so the item at index count - 4 lands where index 0 was.
            // Both targets use the position at build time, so the bounce ends exactly count - 4
            // items below the start.
            sequence1 = DOTween.Sequence();
            sequence1.SetId(TweensId);
            sequence1.Append(Valec1.transform.DOLocalMoveY(Valec1.transform.localPosition.y - (_pocetVoValci1 - 4) * _itemHeight - overshoot, _pocetVoValci1 * 0.05f).SetEase(Ease.Linear));
            sequence1.AppendCallback(() => {SpinValecSequenceComplete(Valec1);});
            sequence1.Append(Valec1.transform.DOLocalMoveY(Valec1.transform.localPosition.y - (_pocetVoValci1 - 4) * _itemHeight, 0.12f).SetEase(Ease.OutBounce));

            sequence2 = DOTween.Sequence();
            sequence2.SetId(TweensId);
            sequence2.Append(Valec2.transform.DOLocalMoveY(Valec2.transform.localPosition.y - (_pocetVoValci2 - 4) * _itemHeight - overshoot, _pocetVoValci2 * 0.05f).SetEase(Ease.Linear));
            sequence2.AppendCallback(() => {SpinValecSequenceComplete(Valec2);});
            
            sequence2.Append(Valec2.transform.DOLocalMoveY(Valec2.transform.localPosition.y - (_pocetVoValci2 - 4) * _itemHeight, 0.12f).SetEase(Ease.OutBounce));

            sequence3 = DOTween.Sequence();
            sequence3.SetId(TweensId);
            sequence3.Append(Valec3.transform.DOLocalMoveY(Valec3.transform.localPosition.y - (_pocetVoValci3 - 4) * _itemHeight - overshoot, _pocetVoValci3 * 0.05f).SetEase(Ease.Linear));
            sequence3.AppendCallback(() => {SpinValecSequenceComplete(Valec3);});
            
            sequence3.Append(Valec3.transform.DOLocalMoveY(Valec3.transform.localPosition.y - (_pocetVoValci3 - 4) * _itemHeight, 0.12f).SetEase(Ease.OutBounce));

            sequence4 = DOTween.Sequence();
            sequence4.SetId(TweensId);
            sequence4.Append(Valec4.transform.DOLocalMoveY(Valec4.transform.localPosition.y - (_pocetVoValci4 - 4) * _itemHeight - overshoot, _pocetVoValci4 * 0.05f).SetEase(Ease.Linear));
            sequence4.AppendCallback(() => {SpinValecSequenceComplete(Valec4);});
            
            sequence4.Append(Valec4.transform.DOLocalMoveY(Valec4.transform.localPosition.y - (_pocetVoValci4 - 4) * _itemHeight, 0.12f).SetEase(Ease.OutBounce));

            sequence5 = DOTween.Sequence();
            sequence5.SetId(TweensId);
            sequence5.Append(Valec5.transform.DOLocalMoveY(Valec5.transform.localPosition.y - (_pocetVoValci5 - 4) * _itemHeight - overshoot, _pocetVoValci5 * 0.05f).SetEase(Ease.Linear));
            sequence5.AppendCallback(() => {SpinValecSequenceComplete(Valec5);});
            
            sequence5.Append(Valec5.transform.DOLocalMoveY(Valec5.transform.localPosition.y - (_pocetVoValci5 - 4) * _itemHeight, 0.12f).SetEase(Ease.OutBounce));
            // Only reel 5 calls OnSpinComplete, since its tween is the longest (33 items, 1.65 s
            // plus the bounce).
            sequence5.OnComplete(OnSpinComplete);
        }

        /// <summary>
        /// Per-reel stop handler: it stops that reel's spin sound and marks any books among the
        /// three result items with a book effect 0.15 s later. Those are indexes count - 2 down to
        /// count - 4, which have not been trimmed yet. It also plays the reel's own book sound when
        /// LastPrototype has a 10 in that reel's entries.
        /// </summary>
        private void SpinValecSequenceComplete(GameObject valec)
        {
            SoundManager.StopSFXObject(valec);
            SoundManager.PlaySFX(valec, SoundModel.Instance.ValecStop);
            List<GameObject> valecItems = m_ValesToValecItems[valec];
            for (int i = valecItems.Count - 2; i >= valecItems.Count - 4; i--)
            {
                BooksValecItemScript bookScript = valecItems[i].GetComponent<BooksValecItemScript>();
                if (bookScript._type == 10)
                {
                    Sequence sequence1 = DOTween.Sequence();
                    sequence1.SetId(TweensId);
                    
                    sequence1.InsertCallback(0.15f, () => { _BookSelector.AddEffect(bookScript.gameObject.transform.position); } );
                }
            }

            // Reel n reads prototype entries 3n - 3 to 3n - 1, matching the reel-major order in
            // which OsefujVyhry wrote them.
            if (valec == Valec1)
            {
                if (LastPrototype.SymbolTypes[0] == 10 || LastPrototype.SymbolTypes[1] == 10 || LastPrototype.SymbolTypes[2] == 10)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.BooksPadlaKnihaLine1);
                }
            }
            if (valec == Valec2)
            {
                if (LastPrototype.SymbolTypes[3] == 10 || LastPrototype.SymbolTypes[4] == 10 || LastPrototype.SymbolTypes[5] == 10)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.BooksPadlaKnihaLine2);
                }
            }
            if (valec == Valec3)
            {
                if (LastPrototype.SymbolTypes[6] == 10 || LastPrototype.SymbolTypes[7] == 10 || LastPrototype.SymbolTypes[8] == 10)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.BooksPadlaKnihaLine3);
                }
            }
            if (valec == Valec4)
            {
                if (LastPrototype.SymbolTypes[9] == 10 || LastPrototype.SymbolTypes[10] == 10 || LastPrototype.SymbolTypes[11] == 10)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.BooksPadlaKnihaLine4);
                }
            }
            if (valec == Valec5)
            {
                if (LastPrototype.SymbolTypes[12] == 10 || LastPrototype.SymbolTypes[13] == 10 || LastPrototype.SymbolTypes[14] == 10)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.BooksPadlaKnihaLine5);
                }
            }
        }

        /// <summary>
        /// Returns every item below the last four of each reel to the pool, which moves the three
        /// result items to indexes 0 to 2. For reel 1, indexes 4 to 0 go, 4 items remain and
        /// NaplnValce(false) adds 5, so the reel holds its full 9 again for the next spin.
        /// </summary>
        private void OnSpinComplete()
        {
            for (int i = _valec1Items.Count - 5; i >= 0; i--)
            {
                _valec1Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec1Items.RemoveAt(i);
            }
            for (int i = _valec2Items.Count - 5; i >= 0; i--)
            {
                _valec2Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec2Items.RemoveAt(i);
            }
            for (int i = _valec3Items.Count - 5; i >= 0; i--)
            {
                _valec3Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec3Items.RemoveAt(i);
            }
            for (int i = _valec4Items.Count - 5; i >= 0; i--)
            {
                _valec4Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec4Items.RemoveAt(i);
            }
            for (int i = _valec5Items.Count - 5; i >= 0; i--)
            {
                _valec5Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec5Items.RemoveAt(i);
            }

            NaplnValce(false);
            SpocitajVyhru();

            // Scoring has already set _isCountingWin, so once spinning ends a click finds the
            // counting state and takes the fast-forward path.
            _isSpinning = false;
            RefreshButtons();
        }

        /// <summary>
        /// Returns every item of all reels to the pool and resets the append positions to 0; the
        /// reel transforms themselves are not moved.
        /// </summary>
        private void VymazValce()
        {
            _valec1LastPosition = 0;
            _valec2LastPosition = 0;
            _valec3LastPosition = 0;
            _valec4LastPosition = 0;
            _valec5LastPosition = 0;

            for (int i = _valec1Items.Count - 1; i >= 0; i--)
            {
                _valec1Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec1Items.RemoveAt(i);
            }
            for (int i = _valec2Items.Count - 1; i >= 0; i--)
            {
                _valec2Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec2Items.RemoveAt(i);
            }
            for (int i = _valec3Items.Count - 1; i >= 0; i--)
            {
                _valec3Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec3Items.RemoveAt(i);
            }
            for (int i = _valec4Items.Count - 1; i >= 0; i--)
            {
                _valec4Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec4Items.RemoveAt(i);
            }
            for (int i = _valec5Items.Count - 1; i >= 0; i--)
            {
                _valec5Items[i].GetComponent<PoolableItemGO>()._destroy();
                _valec5Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Generator grid: clears the reels and builds exactly 3 items per reel in rows 0 to 2. The
        /// change chance is drawn from 40 to 49, so each item keeps the previous type about 51 to
        /// 60 percent of the time.
        /// </summary>
        private void NaplnValceDebug()
        {
            VymazValce();
            // Resetting the run type makes each generated grid start from type 1 whenever the
            // first draw keeps it.
            _prewRandomType = 1;
            int pocetPridanych = 3;
            int pravdepodobnostPridaniaNizkychTypov = UnityEngine.Random.Range(40, 50);

            //Valec1
            for (int i = 0; i < pocetPridanych; i++)
            {
                GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                item.transform.SetParent(Valec1.transform, false);
                item.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                _valec1LastPosition += _itemHeight;
                item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec1Items, pravdepodobnostPridaniaNizkychTypov));
                _valec1Items.Add(item);
            }
            //Valec2
            for (int i = 0; i < pocetPridanych; i++)
            {
                GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                item.transform.SetParent(Valec2.transform, false);
                item.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                _valec2LastPosition += _itemHeight;
                item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec2Items, pravdepodobnostPridaniaNizkychTypov));
                _valec2Items.Add(item);
            }
            //Valec3
            for (int i = 0; i < pocetPridanych; i++)
            {
                GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                item.transform.SetParent(Valec3.transform, false);
                item.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                _valec3LastPosition += _itemHeight;
                item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec3Items, pravdepodobnostPridaniaNizkychTypov));
                _valec3Items.Add(item);
            }
            //Valec4
            for (int i = 0; i < pocetPridanych; i++)
            {
                GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                item.transform.SetParent(Valec4.transform, false);
                item.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                _valec4LastPosition += _itemHeight;
                item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec4Items, pravdepodobnostPridaniaNizkychTypov));
                _valec4Items.Add(item);
            }
            //Valec5
            for (int i = 0; i < pocetPridanych; i++)
            {
                GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                item.transform.SetParent(Valec5.transform, false);
                item.transform.localPosition = new Vector3(0, _valec5LastPosition, 0);
                _valec5LastPosition += _itemHeight;
                item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec5Items, pravdepodobnostPridaniaNizkychTypov));
                _valec5Items.Add(item);
            }
        }

        /// <summary>
        /// Appends items to each reel at rising Y through the pool. The first fill (doplna true)
        /// adds the full count, and a refill adds count - 4 to replace the items trimmed after a
        /// spin. Only refill items get the feature look when they match _featureSymbol during free
        /// spins.
        /// </summary>
        private void NaplnValce(bool doplna = true)
        {
            if (doplna)
            {
                //Valec1
                for (int i = 0; i < _pocetVoValci1; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec1.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec1LastPosition += _itemHeight;
                    item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec1Items));
                    _valec1Items.Add(item);
                }
                //Valec2
                for (int i = 0; i < _pocetVoValci2; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec2.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec2LastPosition += _itemHeight;
                    item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec2Items));
                    _valec2Items.Add(item);
                }
                //Valec3
                for (int i = 0; i < _pocetVoValci3; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec3.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec3LastPosition += _itemHeight;
                    item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec3Items));
                    _valec3Items.Add(item);
                }
                //Valec4
                for (int i = 0; i < _pocetVoValci4; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec4.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec4LastPosition += _itemHeight;
                    item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec4Items));
                    _valec4Items.Add(item);
                }
                //Valec5
                for (int i = 0; i < _pocetVoValci5; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec5.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec5LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec5LastPosition += _itemHeight;
                    item.GetComponent<BooksValecItemScript>().SetType(GetRandomSelectedType(_valec5Items));
                    _valec5Items.Add(item);
                }
            }
            else
            {
                //Valec1
                for (int i = 0; i < _pocetVoValci1 - 4; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec1.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec1LastPosition += _itemHeight;
                    int randomType = GetRandomSelectedType(_valec1Items);
                    item.GetComponent<BooksValecItemScript>().SetType(randomType, (randomType == _featureSymbol && _isFeautureSpin) ? true : false);
                    _valec1Items.Add(item);
                }
                //Valec2
                for (int i = 0; i < _pocetVoValci2 - 4; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec2.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec2LastPosition += _itemHeight;
                    int randomType = GetRandomSelectedType(_valec2Items);
                    item.GetComponent<BooksValecItemScript>().SetType(randomType, (randomType == _featureSymbol && _isFeautureSpin) ? true : false);
                    _valec2Items.Add(item);
                }
                //Valec3
                for (int i = 0; i < _pocetVoValci3 - 4; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec3.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec3LastPosition += _itemHeight;
                    int randomType = GetRandomSelectedType(_valec3Items);
                    item.GetComponent<BooksValecItemScript>().SetType(randomType, (randomType == _featureSymbol && _isFeautureSpin) ? true : false);
                    _valec3Items.Add(item);
                }
                //Valec4
                for (int i = 0; i < _pocetVoValci4 - 4; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec4.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec4LastPosition += _itemHeight;
                    int randomType = GetRandomSelectedType(_valec4Items);
                    item.GetComponent<BooksValecItemScript>().SetType(randomType, (randomType == _featureSymbol && _isFeautureSpin) ? true : false);
                    _valec4Items.Add(item);
                }
                //Valec5
                for (int i = 0; i < _pocetVoValci5 - 4; i++)
                {
                    GameObject item = ObjectFactoryGO._getNewObject("ValecItems/BooksValecItem").gameObject;
                    item.transform.SetParent(Valec5.transform, false);
                    item.transform.localPosition = new Vector3(0, _valec5LastPosition, 0);
                    item.transform.localScale = new Vector3(1, 1, 1);
                    _valec5LastPosition += _itemHeight;
                    int randomType = GetRandomSelectedType(_valec5Items);
                    item.GetComponent<BooksValecItemScript>().SetType(randomType, (randomType == _featureSymbol && _isFeautureSpin) ? true : false);
                    _valec5Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Picks the spin result and writes its 15 types into each reel's indexes count - 4 to
        /// count - 2, which the reel tween brings to rows 0 to 2; index count - 1 stays filler and
        /// lands in the row above.
        /// </summary>
        private void OsefujVyhry()
        {
            BooksWinPrototypeVo winPrototype;

            // During a feature, the running multiplier steers the outcome: below min * triggers
            // forces a feature win, at or above max * triggers forces a loss, and in between the
            // normal bet prototype is used. With the main brain active and one trigger, a sum of
            // 40 forces a win and 130 forces a loss.
            if (_padliKnihy || (_isFeautureSpin && _featureSpins > 0))
            {
                if (_knihyTotalMultiplier < GetFetaureBorderMinMultipler()*_pocetKnihInRow)
                {
                  winPrototype = GetFeatureWinPrototype();
                }
                else if (_knihyTotalMultiplier >= GetFetaureBorderMaxMultipler() * _pocetKnihInRow)
                {
                  winPrototype = GetFeatureLoosePrototype();
                }
                else
                {
                  winPrototype = Assets.Main.src.app.components.BrainScript.Instance.GetWinPrototypeVoByBet(_sazka, "Levels/Books") as BooksWinPrototypeVo;
                }
            }
            else
            {
                winPrototype = BrainScript.Instance.GetWinPrototypeVoByBet(_sazka, "Levels/Books") as BooksWinPrototypeVo;
            }
                
            // Stats receive the chosen prototype before the reels even move.
            StatsScript.Instance.AddBetWinStatVO(_sazka, winPrototype);

            //win
            _valec1Items[_valec1Items.Count - 4].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[0], (winPrototype.SymbolTypes[0] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec1Items[_valec1Items.Count - 3].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[1], (winPrototype.SymbolTypes[1] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec1Items[_valec1Items.Count - 2].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[2], (winPrototype.SymbolTypes[2] == _featureSymbol && _isFeautureSpin) ? true : false);
                                                                                                                                                                                               
            _valec2Items[_valec2Items.Count - 4].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[3], (winPrototype.SymbolTypes[3] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec2Items[_valec2Items.Count - 3].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[4], (winPrototype.SymbolTypes[4] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec2Items[_valec2Items.Count - 2].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[5], (winPrototype.SymbolTypes[5] == _featureSymbol && _isFeautureSpin) ? true : false);
                                                                                                                                                                                               
            _valec3Items[_valec3Items.Count - 4].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[6], (winPrototype.SymbolTypes[6] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec3Items[_valec3Items.Count - 3].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[7], (winPrototype.SymbolTypes[7] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec3Items[_valec3Items.Count - 2].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[8], (winPrototype.SymbolTypes[8] == _featureSymbol && _isFeautureSpin) ? true : false);
                                                                                                                                                                                               
            _valec4Items[_valec4Items.Count - 4].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[9], (winPrototype.SymbolTypes[9] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec4Items[_valec4Items.Count - 3].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[10], (winPrototype.SymbolTypes[10] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec4Items[_valec4Items.Count - 2].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[11], (winPrototype.SymbolTypes[11] == _featureSymbol && _isFeautureSpin) ? true : false);
                                                                                                                                                                                               
            _valec5Items[_valec5Items.Count - 4].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[12], (winPrototype.SymbolTypes[12] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec5Items[_valec5Items.Count - 3].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[13], (winPrototype.SymbolTypes[13] == _featureSymbol && _isFeautureSpin) ? true : false);
            _valec5Items[_valec5Items.Count - 2].GetComponent<BooksValecItemScript>().SetType(winPrototype.SymbolTypes[14], (winPrototype.SymbolTypes[14] == _featureSymbol && _isFeautureSpin) ? true : false);
            LastPrototype = winPrototype;
        }
        
        /// <summary>
        /// Lower threshold per trigger: 30 only when the loose brain is active and the main brain
        /// is not, otherwise 50.
        /// </summary>
        private int GetFetaureBorderMinMultipler()
        {
            if (BrainScript.Instance.IsBrainActive)
            {
                return 50;
            }
            else
            {
                if (BrainScript.Instance.IsLooseBrainActive)
                {
                    return 30;
                }
                return 50;
            }
        }

        /// <summary>
        /// Upper threshold per trigger: 50 only when the loose brain is active and the main brain
        /// is not, otherwise 130; the loose case moves the neutral band from 50–130 to 30–50.
        /// </summary>
        private int GetFetaureBorderMaxMultipler()
        {
            if (BrainScript.Instance.IsBrainActive)
            {
                return 130;
            }
            else
            {
                if (BrainScript.Instance.IsLooseBrainActive)
                {
                    return 50;
                }
                return 130;
            }
        }
        /// <summary>
        /// Draws up to 500 loose prototypes and returns the first with no feature symbol; if none
        /// qualifies, it returns the last draw, feature symbols included.
        /// </summary>
        private BooksWinPrototypeVo GetFeatureLoosePrototype()
        {
            BooksWinPrototypeVo randomPrototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;
            for (int i = 0; i < 500; i++)
            {
                randomPrototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;
                if (randomPrototype.SymbolTypes.Count(x => x == _featureSymbol) < 1)
                {
                    return randomPrototype;
                }  
            }
            return randomPrototype;
        }

        /// <summary>
        /// Draws up to 500 loose prototypes and returns the first that holds enough feature
        /// symbols: at least two for types 6 to 9, at least three for the others.
        /// </summary>
        private BooksWinPrototypeVo GetFeatureWinPrototype()
        {
            BooksWinPrototypeVo randomPrototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;
            if (_featureSymbol == 8 || _featureSymbol == 9 || _featureSymbol == 7 || _featureSymbol == 6)
            {
                for (int i = 0; i < 500; i++)
                {
                    randomPrototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;
                    if (randomPrototype.SymbolTypes.Count(x => x == _featureSymbol) >= 2)
                    {
                        return randomPrototype;
                    }
                }

                
            }
            else
            {
                for (int i = 0; i < 500; i++)
                {
                    randomPrototype = WinPrototypes.Instance.GetRandomLoosePrototype("Levels/Books") as BooksWinPrototypeVo;
                    if (randomPrototype.SymbolTypes.Count(x => x == _featureSymbol) >= 3)
                    {
                        return randomPrototype;
                    }
                }
                    
            }

            // If no draw qualifies, a prototype is taken by a win multiplier picked at random from
            // 4, 5, 10 and 15; Random.Range with int bounds excludes the upper bound, so all four
            // indexes can come up.
            List<float> countMasForLuckyFeatureGame = new List<float>() { 4, 5, 10, 15};
            randomPrototype = WinPrototypes.Instance.GetRandomByWinMultiplier(countMasForLuckyFeatureGame[UnityEngine.Random.Range(0, countMasForLuckyFeatureGame.Count)], "Levels/Books") as BooksWinPrototypeVo;

            return randomPrototype;
        }

        /// <summary>
        /// Symbol types 1 to 10, because the int Range excludes 11.
        /// </summary>
        private int GetRandomType()
        {
            return UnityEngine.Random.Range(1, 11);
        }

        /// <summary>
        /// Low symbol types 1 to 5 only.
        /// </summary>
        private int GetRandomLowType()
        {
            return UnityEngine.Random.Range(1, 6);
        }

        /// <summary>
        /// Redraws until the type is absent from the given reel items, scanning the whole list
        /// again after each redraw.
        /// </summary>
        private int GetRandomTypeCoNieJeVoValci(List<GameObject> valecItems)
        {
            int randomType = GetRandomType();
            bool repeat = true;

            while (repeat)
            {
                repeat = false;
                foreach (var valecItem in valecItems)
                {
                    if (valecItem.GetComponent<BooksValecItemScript>()._type == randomType)
                    {
                        repeat = true;
                        randomType = GetRandomType();
                        break;
                    }
                }
            }

            return randomType;
        }

        /// <summary>
        /// Filler type for one new item: with pravdepodobnostZmeny percent chance a fresh type from
        /// 1 to 10, otherwise the last type again, so runs form. Types 10, 9, 8, 7 and 6 are
        /// checked in turn, and a type the list already holds becomes a low type from 1 to 5. This
        /// method therefore never returns a type from 6 to 10 that the list already holds. With the
        /// default 90, the previous type is kept one time in ten.
        /// </summary>
        private int GetRandomSelectedType(List<GameObject> valecItems, int pravdepodobnostZmeny = 90)
        {
            int randomType = _prewRandomType;
            if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                randomType = GetRandomType();
            }
            bool repeat = true;

            while (repeat && randomType == 10)
            {
                repeat = false;
                foreach (var valecItem in valecItems)
                {
                    if (valecItem.GetComponent<BooksValecItemScript>()._type == 10)
                    {
                        repeat = true;
                        randomType = GetRandomLowType();
                    }
                }
            }

            repeat = true;

            while (repeat && randomType == 9)
            {
                repeat = false;
                foreach (var valecItem in valecItems)
                {
                    if (valecItem.GetComponent<BooksValecItemScript>()._type == 9)
                    {
                        repeat = true;
                        randomType = GetRandomLowType();
                    }
                }
            }

            repeat = true;
            
            while (repeat && randomType == 8)
            {
                repeat = false;
                foreach (var valecItem in valecItems)
                {
                    if (valecItem.GetComponent<BooksValecItemScript>()._type == 8)
                    {
                        repeat = true;
                        randomType = GetRandomLowType();
                    }
                }
            }

            repeat = true;
            
            while (repeat && randomType == 7)
            {
                repeat = false;
                foreach (var valecItem in valecItems)
                {
                    if (valecItem.GetComponent<BooksValecItemScript>()._type == 7)
                    {
                        repeat = true;
                        randomType = GetRandomLowType();
                    }
                }
            }

            repeat = true;
            
            while (repeat && randomType == 6)
            {
                repeat = false;
                foreach (var valecItem in valecItems)
                {
                    if (valecItem.GetComponent<BooksValecItemScript>()._type == 6)
                    {
                        repeat = true;
                        randomType = GetRandomLowType();
                    }
                }
            }

            // The final type, after any downgrade, becomes the next run type.
            _prewRandomType = randomType;

            return randomType;
        }

        /// <summary>
        /// Scores the grid: payline wins, then the book scatter, then the fixes and multipliers,
        /// then the total. _totalWin starts from _vyhra plus 30000, 3000 and 300 per pending hyper,
        /// super and action game, and adds bet * multiplier per line. With bet 100, one action game
        /// and a four-of-8 line (10x), it is _vyhra + 300 + 1000.
        /// </summary>
        private void SpocitajVyhru()
        {
            _isCountingWin = true;
            _vyherneKombinacie = new List<BooksWinLineVo>();
            Spocitaj5Lines();
            SpocitajKnihy();
            FixAndRecountMultipliers();
            _totalWin = _vyhra + GameModel.Instance._GameState.HyperGames * 30000 + GameModel.Instance._GameState.SuperGames *3000 + GameModel.Instance._GameState.ActionGames * 300;
            _totalWinMultiplier = 0; 
            foreach (BooksWinLineVo winLine in _vyherneKombinacie)
            {
                // The int cast truncates each line's pay, so bet 5 at 0.5x adds 2.
                _totalWin += (int)(_sazka * winLine._betWinMultiplier);
                _totalWinMultiplier += winLine._betWinMultiplier;
            }

            // Multipliers from the trigger spin and from every free spin add to the feature sum
            // that steers OsefujVyhry.
            if (_isFeautureSpin || _padliKnihy)
            {
                _knihyTotalMultiplier += _totalWinMultiplier;
            }

            // The last free spin without new books ends the trigger streak, so the thresholds of
            // the next feature start from one trigger.
            if (_isFeautureSpin && _padliKnihy == false && _featureSpins <= 0)
            {
                _pocetKnihInRow = 0;
            }

            if (_totalWin > 0)
            {
                _isWin = true;
                // In free spins, the gamble button appears only on the last spin and stays locked
                // until the final win window closes.
                if (_isFeautureSpin)
                {
                    if (_isFeautureSpin && _featureSpins <= 0 && _padliKnihy == false)
                    {
                        ListaBot.RiskButton.gameObject.SetActive(true);
                        ListaBot.RiskButton.interactable = false;
                    }
                }
                else
                {
                    if (_isAutoSpin == false)
                    {
                        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
                    }
                    ListaBot.RiskButton.gameObject.SetActive(true);
                }

                ListaBot.BetPanel.SetActive(false);
                ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                ListaBot.SazkaMinusButton.gameObject.SetActive(false);
            }

            //Klepanie krytok
            if (_totalWinMultiplier >= ProfileScript.BIG_WIN_MULTIPLIER_MIN && _isFeautureSpin == false)
            {
                // Big base-game wins shake the engine object for 1.5 s, drop coins at 0.15 s, open
                // the big win popup at 0.3 s and start the line display only at 2.6 s.
                Sequence sequence1 = DOTween.Sequence();
                sequence1.SetId(TweensId);
            
                sequence1.Insert(0, gameObject.transform.DOShakePosition(1.5f, new Vector3(3, 3, 0)));
                sequence1.InsertCallback(0.15f, () => { EffectHelper.Instance.ShowParticlesCoinsFall(); } );
                sequence1.InsertCallback(0.3f, () => 
                { 
                    ScreenHolder.Instance.ShowScreen("BigWinPopup");
                });
                sequence1.InsertCallback(2.6f, () => { ZobrazVyherneKombinacie(); } );
            }
            else
            {
                ZobrazVyherneKombinacie();
            }
            
        }

        /// <summary>
        /// Books count as scatter anywhere in rows 0 to 2 of any reel. Three or more make one win
        /// line with _lineNumber -1 that pays by count (2x, 20x, 50x for 3, 4, 5), flags the
        /// trigger and extends the streak. Fewer than three leave _padliKnihy unchanged.
        /// </summary>
        private void SpocitajKnihy()
        {
            _pocetKnih = 0;
            BooksWinLineVo winLine = new BooksWinLineVo();
            winLine._lineNumber = -1;
            winLine._symbolType = 10;
            winLine._bookCountFromStart = 0;
            foreach (List<GameObject> valec in _valce)
            {
                for (int i = 2; i >= 0; i--)
                {
                    if (valec[i].GetComponent<BooksValecItemScript>()._type == 10)
                    {
                        winLine._items.Add(valec[i].GetComponent<BooksValecItemScript>());
                    }
                }
            }
            if (winLine._items.Count >= 3)
            {
                _vyherneKombinacie.Add(winLine);
                _padliKnihy = true;
                _pocetKnihInRow++;
                _pocetKnih = winLine._items.Count;
            }
        }

        /// <summary>
        /// On each payline, books act as wild: once the line symbol is found, the longest
        /// left-aligned run of that symbol or books is taken, checking five, then four, then three,
        /// so each line yields at most one win. For example, 10, 3, 3, 5, 3 gives symbol 3 with a
        /// three-item run.
        /// </summary>
        private void Spocitaj5Lines()
        {
            for (int lineIndex = 0; lineIndex < linesList.Count; lineIndex++)
            {
                BooksValecItemScript item1 = _valec1Items[linesList[lineIndex].Path[0]].GetComponent<BooksValecItemScript>();
                BooksValecItemScript item2 = _valec2Items[linesList[lineIndex].Path[1]].GetComponent<BooksValecItemScript>();
                BooksValecItemScript item3 = _valec3Items[linesList[lineIndex].Path[2]].GetComponent<BooksValecItemScript>();
                BooksValecItemScript item4 = _valec4Items[linesList[lineIndex].Path[3]].GetComponent<BooksValecItemScript>();
                BooksValecItemScript item5 = _valec5Items[linesList[lineIndex].Path[4]].GetComponent<BooksValecItemScript>();
                int symbolType = 0;
                int bookCountFromStart = 0;

                BooksWinLineVo winLine = new BooksWinLineVo();
                // The line symbol is the first non-book on the line; bookCountFromStart counts the
                // books before it, and all books gives symbol 10 with bookCountFromStart 5.
                if (item1._type != 10)
                {
                    symbolType = item1._type;
                    bookCountFromStart = 0;
                }
                else if (item2._type != 10)
                {
                    symbolType = item2._type;
                    bookCountFromStart = 1;
                }
                else if (item3._type != 10)
                {
                    symbolType = item3._type;
                    bookCountFromStart = 2;
                }
                else if (item4._type != 10)
                {
                    symbolType = item4._type;
                    bookCountFromStart = 3;
                }
                else if (item5._type != 10)
                {
                    symbolType = item5._type;
                    bookCountFromStart = 4;
                }
                else
                {
                    symbolType = 10;
                    bookCountFromStart = 5;
                }

                winLine._bookCountFromStart = bookCountFromStart;
                winLine._symbolType = symbolType;

                if ((item1._type == symbolType || item1._type == 10) &&
                    (item2._type == symbolType || item2._type == 10) &&
                    (item3._type == symbolType || item3._type == 10) &&
                    (item4._type == symbolType || item4._type == 10) &&
                    (item5._type == symbolType || item5._type == 10))
                {
                    winLine._lineNumber = lineIndex;
                    winLine._items.Add(item1);
                    winLine._items.Add(item2);
                    winLine._items.Add(item3);
                    winLine._items.Add(item4);
                    winLine._items.Add(item5);
                    _vyherneKombinacie.Add(winLine);
                    continue;
                }

                if ((item1._type == symbolType || item1._type == 10) &&
                    (item2._type == symbolType || item2._type == 10) &&
                    (item3._type == symbolType || item3._type == 10) &&
                    (item4._type == symbolType || item4._type == 10))
                {
                    winLine._lineNumber = lineIndex;
                    winLine._items.Add(item1);
                    winLine._items.Add(item2);
                    winLine._items.Add(item3);
                    winLine._items.Add(item4);
                    _vyherneKombinacie.Add(winLine);
                    continue;
                }

                if ((item1._type == symbolType || item1._type == 10) &&
                    (item2._type == symbolType || item2._type == 10) &&
                    (item3._type == symbolType || item3._type == 10))
                {
                    winLine._lineNumber = lineIndex;
                    winLine._items.Add(item1);
                    winLine._items.Add(item2);
                    winLine._items.Add(item3);
                    _vyherneKombinacie.Add(winLine);
                    continue;
                }

                // Runs of two pay only for types 6 to 9. For example, 10, 8, 9, 9, 9 has symbol 8,
                // so only the pair 10, 8 pays (1x), and the three 9s after it do not count; the
                // continue moves to the next line either way.
                if ((item1._type == symbolType || item1._type == 10) &&
                    (item2._type == symbolType || item2._type == 10))
                {
                    if (symbolType == 6 || symbolType == 7 || symbolType == 9 || symbolType == 8)
                    {
                        winLine._lineNumber = lineIndex;
                        winLine._items.Add(item1);
                        winLine._items.Add(item2);
                        _vyherneKombinacie.Add(winLine);
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Every win line, the scatter included, gets its symbol fix before its multiplier is set,
        /// because the fix can change both the symbol and the length.
        /// </summary>
        private void FixAndRecountMultipliers()
        {
            foreach (BooksWinLineVo winLine in _vyherneKombinacie)
            {
                FixBooksFromStart(winLine);
                CountBetMultiplierInWinline(winLine);   
            }
        }

        /// <summary>
        /// A run of books ending in one low symbol is paid as a shorter run of a high substitute:
        /// 8, or 9 when the feature symbol is 8 in free spins. The last item is dropped, so 10, 10,
        /// 3 would pay 0.5x as three 3s but becomes two 8s paying 1x. The scatter has
        /// _bookCountFromStart 0 and passes unchanged.
        /// </summary>
        private void FixBooksFromStart(BooksWinLineVo winline)
        {
            int featureSymbol = 0;
            if (_isFeautureSpin)
            {
                featureSymbol = _featureSymbol;
            }
            else
            {
                featureSymbol = 0;
            }

            int prirazenySymbol = 8;
            if (featureSymbol == 8)
            {
                prirazenySymbol = 9;
            }

            if (winline._items.Count == 3)
            {
                if (winline._bookCountFromStart == 2)
                {
                    if (winline._symbolType == 5 || winline._symbolType == 4 || winline._symbolType == 3 || winline._symbolType == 2 || winline._symbolType == 1)
                    {
                        winline._symbolType = prirazenySymbol;
                        winline._items.RemoveAt(winline._items.Count - 1); //Je na konci lebo tie knihy su tam navyse. 
                    }
                }
            }
            else if (winline._items.Count == 4)
            {
                // For example, four books then a 2 become three 8s paying 3x, instead of four 2s
                // paying 2x.
                if (winline._bookCountFromStart == 3)
                {
                    if (winline._symbolType == 5 || winline._symbolType == 4 || winline._symbolType == 3 || winline._symbolType == 2 || winline._symbolType == 1)
                    {
                        winline._symbolType = prirazenySymbol;
                        winline._items.RemoveAt(winline._items.Count - 1);
                    }
                }
            }
            else if (winline._items.Count == 5)
            {
                if (winline._bookCountFromStart == 4)
                {
                    // With four leading books, the 8 substitute also absorbs 6 and 7, giving four
                    // 8s at 10x; with the 9 substitute only types 1 to 5 convert, giving four 9s
                    // at 5x.
                    if (prirazenySymbol == 8)
                    {
                        if (winline._symbolType == 5 || winline._symbolType == 4 || winline._symbolType == 3 || winline._symbolType == 2 || winline._symbolType == 1 || winline._symbolType == 6 || winline._symbolType == 7)
                        {
                            winline._symbolType = prirazenySymbol;
                            winline._items.RemoveAt(winline._items.Count - 1);
                        }
                    }
                    else if (prirazenySymbol == 9)
                    {
                        if (winline._symbolType == 5 || winline._symbolType == 4 || winline._symbolType == 3 || winline._symbolType == 2 || winline._symbolType == 1)
                        {
                            winline._symbolType = prirazenySymbol;
                            winline._items.RemoveAt(winline._items.Count - 1);
                        }
                    }

                }
                else if (winline._bookCountFromStart == 5)
                {
                    // A line of five books keeps all five items and pays as five of the
                    // substitute: 20x for 8, 15x for 9.
                    winline._symbolType = prirazenySymbol;
                }
            }
        }

        /// <summary>
        /// Paytable by symbol and run length; any pair not listed, such as two of a low symbol or
        /// two books, stays at 0.
        /// </summary>
        private void CountBetMultiplierInWinline(BooksWinLineVo winline)
        {
            float bet = 0;
            switch (winline._symbolType)
            {
                case 3:
                case 4:
                case 5:
                    if (winline._items.Count == 3) { bet = 0.5f; }
                    else if (winline._items.Count == 4) { bet = 1f; }
                    else if (winline._items.Count == 5) { bet = 3f; }
                    break;

                case 1:
                case 2:
                    if (winline._items.Count == 3) { bet = 0.5f; }
                    else if (winline._items.Count == 4) { bet = 2f; }
                    else if (winline._items.Count == 5) { bet = 5f; }
                    break;

                case 6:
                case 7:
                    if (winline._items.Count == 2) { bet = 0.5f; }
                    else if (winline._items.Count == 3) { bet = 1f; }
                    else if (winline._items.Count == 4) { bet = 3f; }
                    else if (winline._items.Count == 5) { bet = 10f; }
                    break;

                case 9:
                    if (winline._items.Count == 2) { bet = 0.5f; }
                    else if (winline._items.Count == 3) { bet = 2f; }
                    else if (winline._items.Count == 4) { bet = 5f; }
                    else if (winline._items.Count == 5) { bet = 15f; }
                    break;

                case 8:
                    if (winline._items.Count == 2) { bet = 1f; }
                    else if (winline._items.Count == 3) { bet = 3f; }
                    else if (winline._items.Count == 4) { bet = 10f; }
                    else if (winline._items.Count == 5) { bet = 20f; }
                    break;
                case 10:
                    if (winline._items.Count == 3) { bet = 2f; }
                    else if (winline._items.Count == 4) { bet = 20f; }
                    else if (winline._items.Count == 5) { bet = 50f; }
                    break;
            }

            winline._betWinMultiplier = bet;
        }

        /// <summary>
        /// Schedules one AnimateWinLine per win line, each starting 1 s after the previous one plus
        /// an extra hold. The last step either runs the feature fill or ends the display. For
        /// example, a three-of-8 and then a five-of-8 animate at 0.2 s and 1.2 s, and the end comes
        /// at 8.2 s (about 2.7 s at triple speed).
        /// </summary>
        private void ZobrazVyherneKombinacie()
        {
            HighlightWinItems();

            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);

            float lineDuration = 0.2f;

            for (int i = 0; i < _vyherneKombinacie.Count; i++)
            {
                // lineNumber copies i, so each callback keeps its own index rather than the loop's
                // final value.
                int lineNumber = i;
                _winAnimationSequence.InsertCallback(lineDuration, () => { AnimateWinLine(lineNumber); });
                lineDuration += 1f;

                // The extra hold grows with run length and symbol, up to 6 s for five 8s; lines of
                // two add nothing.
                if (_vyherneKombinacie[i]._items.Count == 2)
                {
                    switch (_vyherneKombinacie[i]._symbolType)
                    {
                        case 6:
                        case 7:
                        case 9:
                            lineDuration += 0f;
                            break;
                        case 8:
                            lineDuration += 0f;
                            break;
                    }
                }
                else if (_vyherneKombinacie[i]._items.Count == 3)
                {
                    switch (_vyherneKombinacie[i]._symbolType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            lineDuration += 0.1f;
                            break;
                        case 6:
                        case 7:
                        case 9:
                            lineDuration += 0.2f;
                            break;
                        case 8:
                            lineDuration += 0f;
                            break;
                        case 10:
                            lineDuration += 1.6f;
                            break;
                    }
                }
                else if (_vyherneKombinacie[i]._items.Count == 4)
                {
                    switch (_vyherneKombinacie[i]._symbolType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            lineDuration += 0.2f;
                            break;
                        case 6:
                        case 7:
                        case 9:
                            lineDuration += 1.6f;
                            break;
                        case 8:
                            lineDuration += 1.3f;
                            break;
                        case 10:
                            lineDuration += 1.6f;
                            break;
                    }
                }
                else if (_vyherneKombinacie[i]._items.Count == 5)
                {
                    switch (_vyherneKombinacie[i]._symbolType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            lineDuration += 1.2f;
                            break;
                        case 6:
                        case 7:
                        case 9:
                            lineDuration += 1.2f;
                            break;
                        case 8:
                            lineDuration += 6.0f;
                            break;
                        case 10:
                            lineDuration += 1.6f;
                            break;
                    }
                }
            }

            // Free spins go on to the feature fill instead of finishing here.
            if (_isFeautureSpin == true)
            {
                _winAnimationSequence.InsertCallback(lineDuration, () => { DoplnFeatureVyhry(); });
            }
            else
            {
                _winAnimationSequence.InsertCallback(lineDuration, () => { ZobrazVyherneKombinacieComplete(); });
            }

          
        }

        /// <summary>
        /// A reel qualifies when its rows 0 to 2 hold the feature symbol, and its other items are
        /// kept to be filled. With three qualifying reels, or two for types 6 to 9, existing
        /// feature symbols get the feature look at once and the kept items turn into the feature
        /// symbol every 0.3 s. With 3 reels of 2 items, fills run from 0.3 to 1.8 s and scoring at
        /// 2.1 s; without a fill, scoring runs at 0.3 s.
        /// </summary>
        private void DoplnFeatureVyhry()
        {
            List<List<GameObject>> vyhodeneValceFeature = new List<List<GameObject>>();
            foreach (var valec in _valce)
            {
                List<GameObject> itemsWithoutFSymbols = new List<GameObject>();
                for (int i = 2; i >= 0; i--)
                {
                    if (valec[i].GetComponent<BooksValecItemScript>()._type != _featureSymbol)
                    {
                        itemsWithoutFSymbols.Add(valec[i]);
                    }
                }

                // Fewer than three non-feature items means the reel has at least one feature
                // symbol.
                if (itemsWithoutFSymbols.Count < 3)
                {
                    vyhodeneValceFeature.Add(itemsWithoutFSymbols);
                }
            }

            float startTime = 0.3f;
            float deltaTime = 0.3f;

            _doplnFSymbolSequence = DOTween.Sequence();
            _doplnFSymbolSequence.SetId(TweensId);
            if (vyhodeneValceFeature.Count >= 3 || (vyhodeneValceFeature.Count >= 2 && (_featureSymbol == 8 || _featureSymbol == 9 || _featureSymbol == 7 || _featureSymbol == 6)))
            {
                // The win highlight is cleared while _isCountingWin is still true, so the items
                // stay dimmed until each one is filled.
                ZobrazVyherneKombinacieFinalClear();
           
                foreach (List<GameObject> valec in _valce)
                {
                    for (int i = 2; i >= 0; i--)
                    {
                        if (valec[i].GetComponent<BooksValecItemScript>()._type == _featureSymbol)
                        {
                            DoplnFeatureSymbol(valec[i].GetComponent<BooksValecItemScript>());
                        }
                    }
                }

                foreach (var valec in vyhodeneValceFeature)
                {
                   foreach (var gameobjectProValec in valec)
                       {
                           BooksValecItemScript itemScript = gameobjectProValec.GetComponent<BooksValecItemScript>();
                           // itemScript is declared inside the loop, so each callback fills its
                           // own item.
                           _doplnFSymbolSequence.InsertCallback(startTime, () => { DoplnFeatureSymbol(itemScript); });
                           startTime += deltaTime;
                       }
                }
            }

            _doplnFSymbolSequence.InsertCallback(startTime, () => { SpocitajFeatureVyhru(); });
        }

        /// <summary>
        /// Turns one item into the feature symbol with the feature look and lifts its dimming.
        /// </summary>
        private void DoplnFeatureSymbol(BooksValecItemScript itemScript)
        {
            SoundManager.PlaySFX(SoundModel.Instance.BooksAnimFeatureDoplnSymbol);
            itemScript.SetType(_featureSymbol, true);
            itemScript.SetIsDisabled(false);
        }

        /// <summary>
        /// After the fill, each payline counts feature symbols wherever they sit on it, without
        /// needing them to be adjacent or to start at reel 1. Three or more, or two for types 6 to
        /// 9, pay by the usual table. These lines replace the earlier wins for display, and their
        /// multipliers add to the feature sum again.
        /// </summary>
        private void SpocitajFeatureVyhru()
        {
            List<BooksWinLineVo> winLines = new List<BooksWinLineVo>();
            for (int lineIndex = 0; lineIndex < linesList.Count; lineIndex++)
            {
                BooksWinLineVo wonLine = new BooksWinLineVo();

                BooksValecItemScript item1 = _valec1Items[linesList[lineIndex].Path[0]].GetComponent<BooksValecItemScript>();
                BooksValecItemScript item2 = _valec2Items[linesList[lineIndex].Path[1]].GetComponent<BooksValecItemScript>();
                BooksValecItemScript item3 = _valec3Items[linesList[lineIndex].Path[2]].GetComponent<BooksValecItemScript>();
                BooksValecItemScript item4 = _valec4Items[linesList[lineIndex].Path[3]].GetComponent<BooksValecItemScript>();
                BooksValecItemScript item5 = _valec5Items[linesList[lineIndex].Path[4]].GetComponent<BooksValecItemScript>();

                if (item1._type == _featureSymbol) { wonLine._items.Add(item1); }
                if (item2._type == _featureSymbol) { wonLine._items.Add(item2); }
                if (item3._type == _featureSymbol) { wonLine._items.Add(item3); }
                if (item4._type == _featureSymbol) { wonLine._items.Add(item4); }
                if (item5._type == _featureSymbol) { wonLine._items.Add(item5); }


                if (wonLine._items.Count >= 3 || (wonLine._items.Count >= 2 && (_featureSymbol == 8 || _featureSymbol == 9 || _featureSymbol == 7 || _featureSymbol == 6)))
                {
                    wonLine._lineNumber = lineIndex;
                    wonLine._symbolType = _featureSymbol;
                    CountBetMultiplierInWinline(wonLine);
                    winLines.Add(wonLine);
                }
            }

            // With no feature line, the display ends at once and the earlier wins stay in
            // _vyherneKombinacie.
            if (winLines.Count <= 0)
            {
                ZobrazVyherneKombinacieComplete();
                return;
            }

            _vyherneKombinacie = winLines;
            // Same total formula as in SpocitajVyhru, taken over the feature lines only.
            _totalWin = _vyhra + GameModel.Instance._GameState.HyperGames * 30000 + GameModel.Instance._GameState.SuperGames * 3000 + GameModel.Instance._GameState.ActionGames * 300; 
            _totalWinMultiplier = 0;
            foreach (BooksWinLineVo winLine in winLines)
            {
                _totalWin += (int)(_sazka * winLine._betWinMultiplier);
                _totalWinMultiplier += winLine._betWinMultiplier;
            }

            _knihyTotalMultiplier += _totalWinMultiplier;

            if (_totalWin > 0)
            {
                _isWin = true;
                if (_isFeautureSpin)
                {
                }
                else
                {
                    if (_isAutoSpin == false)
                    {
                        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
                    }
                    ListaBot.RiskButton.gameObject.SetActive(true);
                }

                ListaBot.BetPanel.SetActive(false);
                ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                ListaBot.SazkaMinusButton.gameObject.SetActive(false);
            }

            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);

            // Feature lines animate 0.6 s apart with the feature flag, then the display ends.
            float lineDuration = 0.2f;

            for (int i = 0; i < _vyherneKombinacie.Count; i++)
            {
                int lineNumber = i;
                _winAnimationSequence.InsertCallback(lineDuration, () => { AnimateWinLine(lineNumber, true); });
                lineDuration += 0.6f;
            }

            _winAnimationSequence.InsertCallback(lineDuration, () => { ZobrazVyherneKombinacieComplete(); });
        }

        /// <summary>
        /// With any win, dims all fifteen visible items and then lifts the dimming on those in win
        /// lines, so items outside every win stay dim until the final clear.
        /// </summary>
        private void HighlightWinItems()
        {
            if (_vyherneKombinacie.Count <= 0)
            {
                return;
            }

            //vypnutie vsetkych itemov kvoli zvyrazneniu vyhry
            foreach (List<GameObject> valec in _valce)
            {
                for (int i = 0; i < 3; i++)
                {
                    valec[i].GetComponent<BooksValecItemScript>().SetIsDisabled(true);
                }
            }

            //zapnutie vyhernych itemov
            for (int i = 0; i < _vyherneKombinacie.Count; i++)
            {
                foreach (BooksValecItemScript itemScript in _vyherneKombinacie[i]._items)
                {
                    itemScript.SetIsDisabled(false);
                }
            }
        }

        /// <summary>
        /// Shows one win line: it stops the previous line's animations, animates each item with its
        /// index and the line length, and either draws the payline or marks each book of the
        /// scatter. While counting, it adds the line's pay to _vyhra, so the displayed win climbs
        /// line by line.
        /// </summary>
        private void AnimateWinLine(int lineNumber, bool isFeatureWin = false)
        {
            ClearWinlines();

            BooksWinLineVo winLine = _vyherneKombinacie[lineNumber];
            
            for (int i = 0; i < winLine._items.Count; i++)
            {
                // Scatter lines have _lineNumber -1 and fall back to yellow.
                Color lineColor = Color.yellow;
                if (winLine._lineNumber >= 0)
                {
                    lineColor = linesList[winLine._lineNumber].Color;
                }
                
                winLine._items[i].Animate(winLine._symbolType, i, winLine._items.Count, lineColor, isFeatureWin);
            }

            if (winLine._symbolType != 10)
            {
                Vector3 startPoint = new Vector3(-263, -92, 0);
                int itemWidth = _itemWidth - 1;
                int itemHeight = _itemHeight;

                List<Vector3> path = new List<Vector3>();

                path.Add(startPoint + new Vector3(-itemWidth / 2f, linesList[winLine._lineNumber].Path[0] * itemHeight, 0));
                for (int i = 0; i < linesList[winLine._lineNumber].Path.Count; i++)
                {
                    path.Add(startPoint + new Vector3(i * itemWidth, linesList[winLine._lineNumber].Path[i] * itemHeight, 0));
                }

                path.Add(startPoint + new Vector3((linesList[winLine._lineNumber].Path.Count - 1) * itemWidth + itemWidth / 2f, linesList[winLine._lineNumber].Path[linesList[winLine._lineNumber].Path.Count - 1] * itemHeight, 0));

                HighlightLine._path = path;
                HighlightLine.DrawLines(linesList[winLine._lineNumber].Color, 8);
            }
            else
            {
				// The selector is cleared first, so only this line's books are marked.
				_BookSelector.Clear();
                for (int i = 0; i < winLine._items.Count; i++)
                {
                    BooksValecItemScript itemScript = winLine._items[i];
                    _BookSelector.AddPosition(itemScript.gameObject.transform.position);
					_BookSelector.AddEffect(itemScript.gameObject.transform.position);
                }
            }


            if (_isCountingWin == true)
            {
                _vyhra += (int)(_sazka * winLine._betWinMultiplier);
                ListaBot.RefreshWin(true, 0.4f);
            }
        }
        
        /// <summary>
        /// Closes the display: a deferred level up opens its popup and stops autospin, and a
        /// base-game win arms the blinking gamble button. The end of a feature shows the final win
        /// with _vyhra, restores the level soundtrack and resets the feature sum. Counting then
        /// ends, time scale returns to 1 and all items are undimmed.
        /// </summary>
        private void ZobrazVyherneKombinacieComplete()
        {
            if (_isCountingWin)
            {
                if (_isLevelUp)
                {
                    StopAutoSpin();
                    ScreenHolder.Instance.ShowScreen("LevelUpPopup");
                    _isLevelUp = false;
                }
				
                if (_totalWin > 0 && _isFeautureSpin == false)
                {
                    ListaBot.RiskButton.gameObject.SetActive(true);
                    SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                    ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
                }

                // The feature ends on a free spin with none left and no new books; spin and gamble
                // stay locked until ShowFinalWinWindowComplete.
                if (_isFeautureSpin && _featureSpins <= 0 && _padliKnihy == false)
                {
                    BooksFreeSpinScript.Hide();
                    ListaBot.RiskButton.gameObject.SetActive(true);
                    BooksFeautureGamesWindowsScript.SetFinalWinCredit(_vyhra);
                    BooksFeautureGamesWindowsScript.ShowFinalWinWindow();
                    PlayFeatureSundtrack(false);
                    _knihyTotalMultiplier = 0;
					
                    if (!_isAutoSpin)
                    {
                        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
                    }

                    ListaBot.SpinButton.interactable = false;
                    ListaBot.RiskButton.interactable = false;
                }

                // With a balance of 100 or less, the ads button is asked to decide whether to
                // show.
                if (GameModel.Instance._GameState.SoftCurrency <= 100)
                {
                    AdsButtonScript.Instance.DecideShowButton(true);
                }
            }
            _isCountingWin = false;
            Time.timeScale = 1;
            // _isCountingWin is already false here, so the final clear lifts the dimming on every
            // visible item.
            ZobrazVyherneKombinacieFinalClear();
            
            // Autospin continues through the normal click path, which chooses between collect,
            // feature and spin.
            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Stops line animations, hides the line, and sets each visible item's dimming to
        /// _isCountingWin, so mid-count calls keep items dim and the end call lifts the dimming.
        /// </summary>
        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();

            foreach (List<GameObject> valec in _valce)
            {
                for (int i = 0; i < 3; i++)
                {
                    valec[i].GetComponent<BooksValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
        }

        /// <summary>
        /// Stops animations only on the items of the current win lines.
        /// </summary>
        private void ClearWinlines()
        {
            foreach (BooksWinLineVo winLine in _vyherneKombinacie)
            {
                foreach (var item in winLine._items)
                {
                    item.StopAnimation();
                }
            }

            HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// Passes the bet list to the bottom bar and refreshes the button states.
        /// </summary>
        public void SetMaxBet()
        {
            ListaBot.SetMaxBet(_sazkyList);
            RefreshButtons();
        }

        /// <summary>
        /// Only sets the flag; the popup waits until the current win display ends.
        /// </summary>
        public void SetLevelUp()
        {
            _isLevelUp = true;
        }

        /// <summary>
        /// Starts the feature after its intro window: it shows the free spin counter with the
        /// feature symbol, reopens spin, and switches to the feature soundtrack. It also gives the
        /// feature look to every item of that symbol already on the reels.
        /// </summary>
        public void ShowKnihyWindowComplete()
        {

            BooksFreeSpinScript.SetType(_featureSymbol);
            BooksFeautureGamesWindowsScript.HideAll();
            BooksFreeSpinScript.Show();
            ListaBot.SpinButton.interactable = true;

            PlayFeatureSundtrack(true);

            foreach (List<GameObject> valec in _valce)
            {
                foreach (var itemGameObject in valec)
                {
                    if (itemGameObject.GetComponent<BooksValecItemScript>()._type == _featureSymbol)
                    {
                        itemGameObject.GetComponent<BooksValecItemScript>().SetType(_featureSymbol, true);
                    }
                }
            }

            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Reopens spin after the extra-spins window; PadliKnihy has already counted the added
        /// spins.
        /// </summary>
        public void ShowMoreSpinsWindowComplete()
        {
            BooksFeautureGamesWindowsScript.HideAll();
            ListaBot.SpinButton.interactable = true;
            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Leaves the feature: clears the feature flag and symbol, reopens spin and gamble, and
        /// arms the gamble blink when something was won.
        /// </summary>
        public void ShowFinalWinWindowComplete()
        {
            BooksFeautureGamesWindowsScript.HideAll();
            _isFeautureSpin = false;
            _featureSymbol = 0;
            BooksFreeSpinScript.Hide();
            ListaBot.SpinButton.interactable = true;
            ListaBot.RiskButton.interactable = true; 
            if (_totalWin > 0)
            {
                ListaBot.RiskButton.gameObject.SetActive(true);
                SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true; 
            }

            foreach (List<GameObject> valec in _valce)
            {
                foreach (var itemGameObject in valec)
                {
                    // Setting each item to its own type with false removes the feature look from
                    // all items.
                    itemGameObject.GetComponent<BooksValecItemScript>().SetType(itemGameObject.GetComponent<BooksValecItemScript>()._type, false);
                }
            }

            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
            
        }

        /// <summary>
        /// true plays the looping feature soundtrack with music volume at 0.2; false hands back to
        /// the level screen's soundtrack.
        /// </summary>
        private void PlayFeatureSundtrack(bool canPlay)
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
        /// Builds 100000 random 3-by-5 grids and scores each with the same line, scatter and fix
        /// logic as in play. Each grid is stored as a prototype, and at the end the binary files
        /// and log for this level are written.
        /// </summary>
        private void Generuj()
        {
            for (int i = 0; i < 100000; i++)
            {
                // _padliKnihy is cleared each round because SpocitajKnihy only ever sets it.
                _padliKnihy = false;
                NaplnValceDebug();
                _vyherneKombinacie = new List<BooksWinLineVo>();
                Spocitaj5Lines();
                SpocitajKnihy();
                FixAndRecountMultipliers();
                VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new []{"Levels/Books"});
            WinPrototypes.Instance.Logguj("Levels/Books");
        }

        /// <summary>
        /// Records one grid: IsWin is true for any win line, the scatter included, and
        /// BetWinMultiplier sums the line multipliers. SymbolTypes lists types reel by reel from
        /// row 0 up, the order OsefujVyhry reads. It needs each reel to hold exactly three items,
        /// as NaplnValceDebug builds them.
        /// </summary>
        private void VygenerujPrototype()
        {
            BooksWinPrototypeVo prototype = new BooksWinPrototypeVo();

            prototype.BetWinMultiplier = 0;
            prototype.IsWin = _vyherneKombinacie.Count >= 1;
            prototype.PadliKnihy = _padliKnihy;
            prototype.PocetKnih = _pocetKnih;

            foreach (var winline in _vyherneKombinacie)
            {
                prototype.BetWinMultiplier += winline._betWinMultiplier;
            }

            for (int i = 0; i < _valce.Count; i++)
            {
                for (int j = 0; j < _valce[i].Count; j++)
                {
                    prototype.SymbolTypes.Add(_valce[i][j].GetComponent<BooksValecItemScript>()._type);
                }
            }
            
            WinPrototypes.Instance.AddPrototype(prototype, "Levels/Books");
        }

        private void Update()
        {
        }

        /// <summary>
        /// Kills every tween with this engine's id without completing it, so no pending callback
        /// runs afterwards, and ends the play stats.
        /// </summary>
        private void OnDestroy()
        {
            DOTween.Kill(TweensId, false);
            StatsScript.Instance.SlotPlayEnd();
        }

        /// <summary>
        /// TogglePause flips the paused state of this engine's tweens, so disabling pauses them and
        /// the next enable resumes them.
        /// </summary>
        private void OnDisable()
        {
            DOTween.TogglePause(TweensId);
        }

        /// <summary>
        /// On the first enable, no tweens carry the id yet, so the toggle has nothing to flip.
        /// </summary>
        private void OnEnable()
        {
            DOTween.TogglePause(TweensId);
        }
    }
}
