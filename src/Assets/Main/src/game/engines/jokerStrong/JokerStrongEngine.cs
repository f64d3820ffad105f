/*
 * Runs one five-reel, three-row slot level in Unity. It picks the bet, fills each reel's symbol
 * strip and landing symbols, plays a DOTween spin, then scores the fifteen visible symbols and
 * plays back every win. A spin runs Spin, then OsefujVyhry, which fills the reels and then
 * overrides the landing symbols with a prototype from BrainScript. The timed reel stops follow,
 * then OnSpinComplete and SpocitajVyhru, which builds _vyherneKombinacie from line, scatter,
 * full-screen and joker-bonus passes and then prices each entry. The bet, the win list and the
 * flags _isSpinning, _isCountingWin, _isWin and _isAutoSpin are shared state that every button
 * handler reads, and RefreshButtons turns them into button locks. Collecting, gambling and feature
 * games leave through other screens and come back through the public methods whose names end in
 * Complete.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.game.common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.jokerStrong
{
    /// <summary>
    /// Unity component that owns the reels, bet and win flow for this level. Init must run before
    /// any button works, because it builds _valce, linesList and _jokerPositions and hooks every
    /// listener.
    /// </summary>
    public class JokerStrongEngine : MonoBehaviour, ILevelEngine
    {
        /// <summary>
        /// Being a const, the generator branch in Init is fixed at compile time. With false the
        /// level plays normally and Generuj never runs.
        /// </summary>
        public const bool IS_GENERATOR_MODE = false;

        public Assets.Main.src.game.components.ListaBotScript ListaBot { get; set; }
        public ValecScript Valec1;
        public ValecScript Valec2;
        public ValecScript Valec3;
        public ValecScript Valec4;
        public ValecScript Valec5;
        public HighlightLine HighlightLine;
        public Button MenuButton { get; set; }
        public Button BackButton { get; set; }
        /// <summary>
        /// Bet steps come from ProfileScript.Instance.BetList. The bet moves by index in this list,
        /// bounded below by 0 and above by the index of the level's MaxBet.
        /// </summary>
        private List<int> _sazkyList; 
        /// <summary>
        /// The five reels in screen order. A reel's position here is the x of each _jokerPositions
        /// entry and the order in which VygenerujPrototype records symbols.
        /// </summary>
        private List<ValecScript> _valce;
        /// <summary>
        /// Current bet. Every spin charges it, and every win entry pays _sazka times its
        /// multiplier, truncated to int.
        /// </summary>
        public int _sazka { get; set; }
        /// <summary>
        /// Win shown so far. AnimateWinLine adds each entry's pay as that entry plays, so this
        /// climbs step by step while _totalWin is known up front.
        /// </summary>
        public int _vyhra { get; set; }
        public int _totalWin { get; set; }
        public float _totalWinMultiplier { get; set; }
        /// <summary>
        /// Win entries of the latest count, rebuilt by SpocitajVyhru. The win playback addresses
        /// them by index, and SpinButtonClick refuses a new spin while counting, so the list is not
        /// replaced mid-playback.
        /// </summary>
        public List<JokerStrongWinLineVo> _vyherneKombinacie = new List<JokerStrongWinLineVo>();
        /// <summary>
        /// The five paylines. Each Path holds one row from 0 to 2 per reel, read as item index
        /// Path+1 on that reel.
        /// </summary>
        private List<LineDefinitionVo> linesList = new List<LineDefinitionVo>();
        /// <summary>
        /// Grid spacing in local units, used to draw a payline. The height is also the item size
        /// passed to every reel.
        /// </summary>
        private const int _itemWidth = 130;
        private const int _itemHeight = 107;
        /// <summary>
        /// Set from Spin until OnSpinComplete. While it is set, a spin press only speeds time up
        /// and the bet buttons stay locked.
        /// </summary>
        private bool _isSpinning;
        /// <summary>
        /// Set from SpocitajVyhru until ZobrazVyherneKombinacieComplete. Back, gamble and bet
        /// presses are ignored while it holds.
        /// </summary>
        private bool _isCountingWin;
        /// <summary>
        /// A win waiting to be collected or gambled. While it is set, the next spin press goes to
        /// RecountActionGames instead of spinning.
        /// </summary>
        private bool _isWin;
        /// <summary>
        /// Set by SetLevelUp. ZobrazVyherneKombinacieComplete shows the level-up popup once and
        /// clears the flag.
        /// </summary>
        private bool _isLevelUp;
        public bool _isAutoSpin { get; set; }
        /// <summary>
        /// Fifteen landing symbols, three per reel in reel order, read by the stop sounds. Spin
        /// refills this through OsefujVyhry before any stop callback reads indexes 0 to 14.
        /// </summary>
        private WinPrototypeVo LastPrototype = new WinPrototypeVo();
        /// <summary>
        /// Kept so a spin press can check how far the current spin or win playback has run before
        /// speeding it up.
        /// </summary>
        private Sequence SpinSequence;
        private Sequence _winAnimationSequence;
        /// <summary>
        /// Every sequence here carries this id, so OnDestroy, OnDisable and OnEnable can kill or
        /// pause all of them in one call.
        /// </summary>
        public const string TweensId = "JokerStrongTweensId";
        public JokerStrongFGAnimScript JokerAnimScript;
        public JokerStrongFGWindowScript JokerStrongFGWindow;
        /// <summary>
        /// Fourteen grid cells, each given as (reel index, item index), that the joker bonus turns
        /// into a wild one at a time.
        /// </summary>
        List<Vector2> _jokerPositions = new List<Vector2>();
        /// <summary>
        /// Last type returned by GetRandomSelectedType. It is shared across calls and reels, and it
        /// is what a call repeats when it does not draw a fresh type.
        /// </summary>
        private int _prewRandomType = 1;

        private void Awake()
        {
            
        }

        void Start()
        {
        }

        /// <summary>
        /// Sets up the level: chooses the starting bet, builds the reel, line and joker tables,
        /// hooks the buttons, fills and starts the reels, and restores a pending feature state
        /// before refreshing the bar.
        /// </summary>
        public void Init()
        {
            _sazkyList = ProfileScript.Instance.BetList;
            // The bet falls back in order: the saved CurrentSelectedBet if it is still in the
            // list, else the level's MaxBet, else the first step. With steps 10, 20, 50, a saved
            // 30 and MaxBet 20, the bet becomes 20.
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
            // Index 0 is Valec1 through index 4 Valec5. The joker positions and prototype order
            // rely on this.
            _valce = new List<ValecScript> { Valec1, Valec2, Valec3, Valec4, Valec5 };
            DefineLines();
            DefineFeatureGameJokerPositions();
            ListaBot.SpinButton.onClick.AddListener(SpinButtonClick);
            ListaBot.SazkaPlusButton.onClick.AddListener(SazkaPlusButtonClick);
            ListaBot.SazkaMinusButton.onClick.AddListener(SazkaMinusButtonClick);
            ListaBot.RiskButton.onClick.AddListener(RiskButtonClick);
            MenuButton.onClick.AddListener(MenuButtonClick);
            BackButton.onClick.AddListener(BackButtonClick);

            // Opens the slot session in stats. OnDestroy closes it with SlotPlayEnd.
            StatsScript.Instance.SlotPlayStart();

            // The win data generator runs when the level starts in generator mode, before the play
            // fill: its five-symbol strips would read past the index that fill leaves.
            if (IS_GENERATOR_MODE) Generuj();
            // The first fill gives every reel its strip and random landing symbols before the
            // reels are initialised with item size and row count.
            NaplnValce();
            InitValce();
            
            //fix pre rozohranu feature hru pri zatvoreni aplikacie
            if (GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 || GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
            {
                // Feature games left over when the app closed are treated as a pending win. The
                // first spin press therefore goes through RecountActionGames instead of charging a
                // bet.
                _isWin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState((int)ESpinButtonState.WIN);
            }

            // The bar is refreshed last, so the shown win, bet and locks reflect the restored
            // state.
            ListaBot.RefreshWin(false, 0.4f);
            ListaBot.RefreshBet();
            RefreshButtons();
        }

        /// <summary>
        /// The click sound plays and auto spin stops first. Because StopAutoSpin also runs
        /// RefreshButtons, a press during auto spin with nothing spinning or pending can already
        /// pass the interactable check below.
        /// </summary>
        public void BackButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            StopAutoSpin();
            if (!BackButton.interactable)
            {
                return;
            }
            // Leaving mid-count is refused, so the win playback is never cut off by this screen
            // change.
            if (_isCountingWin)
            {
                return;
            }
            ScreenHolder.Instance.ShowScreen("StartScreen");
            MainContext.Instance.LogEvent("Button - Click", "Ingame - Back");
        }

        /// <summary>
        /// Turns auto spin on. When the spin button is not interactable, only the flag and the
        /// button face change. The next completion that checks _isAutoSpin then starts the spin:
        /// CollectWin, ActionGamesComplete or ZobrazVyherneKombinacieComplete.
        /// </summary>
        public void StartAutoSpin()
        {
            if (ListaBot.SpinButton.interactable)
            {
                _isAutoSpin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState((int)ESpinButtonState.AUTOSPIN);
                SpinButtonClick();
            }
            else
            {
                _isAutoSpin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState((int)ESpinButtonState.AUTOSPIN);
            }
        }

        /// <summary>
        /// Clears auto spin and sets the button face from _isWin, so a pending win keeps the WIN
        /// face. RefreshButtons then unlocks the bet buttons unless a spin or win is still active.
        /// </summary>
        public void StopAutoSpin()
        {
            _isAutoSpin = false;
            if (_isWin)
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState((int)ESpinButtonState.WIN);
            }
            else
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState((int)ESpinButtonState.SPIN);
            }
            RefreshButtons();
        }

        /// <summary>
        /// Opens the gamble popup for a pending win. The gamble and spin buttons are disabled and
        /// the blinking and looping sound stop, so neither can fire during the popup. Without a
        /// pending win, the press only stops auto spin.
        /// </summary>
        private void RiskButtonClick()
        {
            StopAutoSpin();
            if (_isCountingWin)
            {
                return;
            }
            
            if (_isWin)
            {
                SoundManager.StopSFXObject(ListaBot.RiskButton.gameObject);
                ListaBot.RiskButton.interactable = false;
                ListaBot.SpinButton.interactable = false;
                ListaBot.RiskButton.gameObject.GetComponent<GambleButtonScript>().CanBlink = false;
                ScreenHolder.Instance.ShowScreen("DoubleWinCardsPopup");
            }
        }

        public void MenuButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ScreenHolder.Instance.ShowScreen("OptionsPopup");
        }

        /// <summary>
        /// Steps the bet down one place, wrapping from the first step to the level's MaxBet. With
        /// steps 10, 20, 50, 100 and MaxBet 50, a press at 10 gives 50. The choice is saved to the
        /// game state at once.
        /// </summary>
        private void SazkaMinusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            StopAutoSpin();
            if (_isCountingWin || _isSpinning)
            {
                return;
            }

            if (_sazkyList.IndexOf(_sazka) == 0)
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)];
            }
            else
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(_sazka) -1];
            }
            GameModel.Instance._GameState.CurrentSelectedBet = _sazka;
            GameModel.Instance.Save();
            ListaBot.RefreshBet();
            RefreshButtons();
        }

        /// <summary>
        /// Steps the bet up one place, wrapping from MaxBet back to the first step. With steps 10,
        /// 20, 50 and MaxBet 50, a press at 50 gives 10. The new-bet marker is hidden even when the
        /// press is then ignored.
        /// </summary>
        private void SazkaPlusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            ListaBot.SazkaPlusButton.GetComponent<BetPlusButtonScript>().HideNewBetUnlocked();
            StopAutoSpin();
            if (_isCountingWin || _isSpinning)
            {
                return;
            }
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
        /// Locks bet, back and menu while a spin, auto spin or pending win is active. Otherwise
        /// plus is live only below MaxBet's index and minus only above index 0. With MaxBet at
        /// index 2 and the bet at index 2, only minus is live.
        /// </summary>
        private void RefreshButtons()
        {
            if (_isSpinning || _isAutoSpin || _isWin)
            {
                ListaBot.SazkaPlusButton.interactable = false;
                ListaBot.SazkaMinusButton.interactable = false;
                BackButton.interactable = false;
                MenuButton.interactable = false;
            }
            else
            {
                ListaBot.SazkaPlusButton.interactable = _sazkyList.IndexOf(_sazka) < _sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet);
                ListaBot.SazkaMinusButton.interactable = _sazkyList.IndexOf(_sazka) > 0;
                BackButton.interactable = true;
                MenuButton.interactable = true;
            }
        }

        /// <summary>
        /// x is the reel index into _valce and y the item index, where items 1 to 3 are the scored
        /// rows. The first twelve entries walk the twelve outer cells of the grid from (2,3) round
        /// to (1,3). The last two return to (2,3) and end on (2,2), the cell SpocitajJokerBonus
        /// checks for a wild.
        /// </summary>
        private void DefineFeatureGameJokerPositions()
        {
            _jokerPositions.Add(new Vector2(2, 3));
            _jokerPositions.Add(new Vector2(3, 3));
            _jokerPositions.Add(new Vector2(4, 3));
            
            _jokerPositions.Add(new Vector2(4, 2));
            _jokerPositions.Add(new Vector2(4, 1));
            
            _jokerPositions.Add(new Vector2(3, 1));
            _jokerPositions.Add(new Vector2(2, 1));
            _jokerPositions.Add(new Vector2(1, 1));
            
            _jokerPositions.Add(new Vector2(0, 1));
            _jokerPositions.Add(new Vector2(0, 2));
            _jokerPositions.Add(new Vector2(0, 3));

            _jokerPositions.Add(new Vector2(1, 3));
            
            _jokerPositions.Add(new Vector2(2, 3));
            _jokerPositions.Add(new Vector2(2, 2));
        }

        /// <summary>
        /// Row offsets per reel for each payline. The list index is the _lineNumber stored in win
        /// entries, and it selects the colour used to draw and animate that line.
        /// </summary>
        private void DefineLines()
        {
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("00aeef"), new List<int>() { 1, 1, 1, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("a186be"), new List<int>() { 2, 2, 2, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("69f04c"), new List<int>() { 0, 0, 0, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ffdf00"), new List<int>() { 2, 1, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ed1c24"), new List<int>() { 0, 1, 2, 1, 0 }));
        }

        /// <summary>
        /// One button drives every state. It is ignored when disabled. During a count, once the win
        /// sequence has run 0.21 s, time runs three times faster. During a spin the same speed-up
        /// applies until 0.5 s before the sequence ends. With a pending win it recounts action
        /// games; otherwise it spins.
        /// </summary>
        private void SpinButtonClick()
        {
            if (!ListaBot.SpinButton.interactable)
            {
                return;
            }
            if (_isCountingWin)
            {
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
                {
                    Time.timeScale = 3f;
                }
                return;
            }
            if (_isSpinning)
            {
                // The spin sequence lasts 2.9 s, so the speed-up is accepted only before 2.4 s.
                // OnSpinComplete and ZobrazVyherneKombinacieComplete set timeScale back to 1.
                if (SpinSequence.Elapsed(true) < SpinSequence.Duration(true) - 0.5f)
                {
                    Time.timeScale = 3f;
                }
                return;
            }
            if (_isWin)
            {
                // ListaBot handles the pending win. RecountActionGamesComplete is the public entry
                // that then collects it.
                ListaBot.RecountActionGames();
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
        /// Ends a pending win: unlocks the bar and sets the spin face by auto spin. If any feature
        /// game counter is above zero, it opens the action games popup and spin stays disabled
        /// until ActionGamesComplete. Otherwise, under auto spin, it starts the next spin.
        /// </summary>
        public void CollectWin()
        {
            _isWin = false;
            // These direct enables are overridden at once by RefreshButtons, which applies the
            // MaxBet limits.
            ListaBot.SazkaPlusButton.interactable = true;
            ListaBot.SazkaMinusButton.interactable = true;
            ListaBot.SpinButton.interactable = true;
            RefreshButtons();
            if (_isAutoSpin)
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState((int)ESpinButtonState.AUTOSPIN);
            }
            else
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState((int)ESpinButtonState.SPIN);
            }
            if (GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 || GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
            {
                ListaBot.SpinButton.interactable = false;
                ScreenHolder.Instance.ShowScreen("ActionGamesPopup");
            }
            else if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Return from the gamble popup. Spin is re-enabled and pressed, and because _isWin is
        /// still set, the press goes to RecountActionGames.
        /// </summary>
        public void DoubleUpComplete()
        {
            ListaBot.RefreshWin(false, 0.4f);
            ListaBot.SpinButton.interactable = true;
            SpinButtonClick();
        }

        /// <summary>
        /// Return from the action games popup. A shown rate dialog ends auto spin; otherwise auto
        /// spin resumes through StartAutoSpin.
        /// </summary>
        public void ActionGamesComplete()
        {
            ListaBot.RefreshWin(false, 0.4f);
            ListaBot.SpinButton.interactable = true;
            if (RateUsController.Instance.TryShowRateDialog())
            {
                StopAutoSpin();
            }
            if (_isAutoSpin)
            {
                StartAutoSpin();
            }
        }

        /// <summary>
        /// Charges the bet and plays the spin. With too little soft currency it stops auto spin and
        /// calls BonusControllerScript.Instance.NoCash without charging. Otherwise OsefujVyhry
        /// decides the board before any animation starts, so the reels only reveal a result already
        /// set.
        /// </summary>
        private void Spin()
        {
            if (GameModel.Instance._GameState.SoftCurrency < _sazka)
            {
                StopAutoSpin();
                BonusControllerScript.Instance.NoCash();
                return;
            }

            OsefujVyhry();

            StatsScript.Instance.SpinClicked();

            // Bet and experience are applied at spin start, before the result is known.
            PaymentsScript.Instance.AddSoftCurrency(-_sazka);
            ProfileScript.Instance.AddExperience(ProfileScript.Instance.GetRewardExperienceByBet(_sazka), "Levels/JokerStrong");

            _isSpinning = true;
            RefreshButtons();
            SoundManager.PlaySFX(Valec3.gameObject, SoundModel.Instance.ValecSpining);
            // Timeline: the reels start 0.02 s apart, from 0 to 0.08 s, and the first stops at 0.9
            // s. Each stop is followed 0.2 s later by its sound callback, and the next stop comes
            // 0.1 s after that. Valec5 stops at 2.1 s and sounds at 2.3 s, and OnSpinComplete
            // fires at 2.9 s.
            float timeSum = 0f;
            SpinSequence = DOTween.Sequence();
            SpinSequence.SetId(TweensId);
            SpinSequence.InsertCallback(timeSum, () => { Valec1.Rotate(15); });
            timeSum += 0.02f;
            SpinSequence.InsertCallback(timeSum, () => { Valec2.Rotate(15); });
            timeSum += 0.02f;
            SpinSequence.InsertCallback(timeSum, () => { Valec3.Rotate(15); });
            timeSum += 0.02f;
            SpinSequence.InsertCallback(timeSum, () => { Valec4.Rotate(15); });
            timeSum += 0.02f;
            SpinSequence.InsertCallback(timeSum, () => { Valec5.Rotate(15); });
            timeSum += 0.02f;
            timeSum += 0.8f;
            SpinSequence.InsertCallback(timeSum, () => { Valec1.Stop();});
            timeSum += 0.2f;
            SpinSequence.InsertCallback(timeSum, () => { SpinValecSequenceComplete(Valec1); });
            timeSum += 0.1f;
            SpinSequence.InsertCallback(timeSum, () => { Valec2.Stop(); });
            timeSum += 0.2f;
            SpinSequence.InsertCallback(timeSum, () => { SpinValecSequenceComplete(Valec2); });
            timeSum += 0.1f;
            SpinSequence.InsertCallback(timeSum, () => { Valec3.Stop(); });
            timeSum += 0.2f;
            SpinSequence.InsertCallback(timeSum, () => { SpinValecSequenceComplete(Valec3); });
            timeSum += 0.1f;
            SpinSequence.InsertCallback(timeSum, () => { Valec4.Stop(); });
            timeSum += 0.2f;
            SpinSequence.InsertCallback(timeSum, () => { SpinValecSequenceComplete(Valec4); });
            timeSum += 0.1f;
            SpinSequence.InsertCallback(timeSum, () => { Valec5.Stop(); });
            timeSum += 0.2f;
            SpinSequence.InsertCallback(timeSum, () => { SpinValecSequenceComplete(Valec5); });
            timeSum += 0.1f;
            timeSum += 0.5f;
            SpinSequence.InsertCallback(timeSum, OnSpinComplete);
        }

        /// <summary>
        /// Per reel stop: the spin loop is swapped for the stop sound. The extra sound plays when
        /// any of that reel's three landing symbols in LastPrototype is type 8. Reel k reads
        /// indexes 3k to 3k+2, so Valec4 checks 9, 10 and 11.
        /// </summary>
        private void SpinValecSequenceComplete(ValecScript valec)
        {
            SoundManager.StopSFXObject(valec.gameObject);
            SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.ValecStop);
            //zvuk ked prejde padol po valci
            if (valec == Valec1)
            {
                if (LastPrototype.SymbolTypes[0] == 8 || LastPrototype.SymbolTypes[1] == 8 || LastPrototype.SymbolTypes[2] == 8)
                {
                    SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.JokerPlus2PadolJoker);
                }
            }
            if (valec == Valec2)
            {
                if (LastPrototype.SymbolTypes[3] == 8 || LastPrototype.SymbolTypes[4] == 8 || LastPrototype.SymbolTypes[5] == 8)
                {
                    SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.JokerPlus2PadolJoker);
                }
            }
            if (valec == Valec3)
            {
                if (LastPrototype.SymbolTypes[6] == 8 || LastPrototype.SymbolTypes[7] == 8 || LastPrototype.SymbolTypes[8] == 8)
                {
                    SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.JokerPlus2PadolJoker);
                }
            }
            if (valec == Valec4)
            {
                if (LastPrototype.SymbolTypes[9] == 8 || LastPrototype.SymbolTypes[10] == 8 || LastPrototype.SymbolTypes[11] == 8)
                {
                    SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.JokerPlus2PadolJoker);
                }
            }
            if (valec == Valec5)
            {
                if (LastPrototype.SymbolTypes[12] == 8 || LastPrototype.SymbolTypes[13] == 8 || LastPrototype.SymbolTypes[14] == 8)
                {
                    SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.JokerPlus2PadolJoker);
                }
            }
        }

        /// <summary>
        /// Time scale is reset before counting, so the win playback starts at normal speed. The
        /// spinning flag is cleared after SpocitajVyhru, so RefreshButtons also sees the new
        /// _isWin.
        /// </summary>
        private void OnSpinComplete()
        {
            Time.timeScale = 1f;
            SpocitajVyhru();

            _isSpinning = false;
            RefreshButtons();
        }

        /// <summary>
        /// Every reel uses the same item prefab, item height and three rows.
        /// </summary>
        private void InitValce()
        {
            Valec1.Init("ValecItems/JokerStrongValecItem", _itemHeight, 3);
            Valec2.Init("ValecItems/JokerStrongValecItem", _itemHeight, 3);
            Valec3.Init("ValecItems/JokerStrongValecItem", _itemHeight, 3);
            Valec4.Init("ValecItems/JokerStrongValecItem", _itemHeight, 3);
            Valec5.Init("ValecItems/JokerStrongValecItem", _itemHeight, 3);
            
        }

        /// <summary>
        /// Fills each reel with a 40-symbol strip and three random landing symbols. Strip draws
        /// exclude type 9, but Valec3 gets a 9 at every ninth slot: j = 0, 9, 18, 27 and 36, five
        /// in all. Only Valec3's landing draws may pick 9. Through GetRandomSelectedType, each
        /// landing set holds at most one 9, one 8 and one 7.
        /// </summary>
        private void NaplnValce()
        {
            int pocetItemov = 40;
            // Each call draws a fresh type with a chance of 90 in 100 and repeats the previous
            // type otherwise.
            int pravdepodobnostZmeny = 90;
            List<int> tempList  = new List<int>();
            for (int j = 0; j < pocetItemov; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec1._rotateItemsTypes = tempList;
            
            tempList = new List<int>();
            for (int j = 0; j < pocetItemov; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec2._rotateItemsTypes = tempList;
            
            tempList = new List<int>();
            for (int j = 0; j < pocetItemov; j++)
            {
                if (j % 9 == 0)
                {
                    tempList.Add(9);
                }
                else
                {
                    tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
                }
            }
            Valec3._rotateItemsTypes = tempList;
            
            tempList = new List<int>();
            for (int j = 0; j < pocetItemov; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec4._rotateItemsTypes = tempList;
            
            tempList = new List<int>();
            for (int j = 0; j < pocetItemov; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList,pravdepodobnostZmeny));
            }
            Valec5._rotateItemsTypes = tempList;
            
            List<int> lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny));
            }
            Valec1.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny));
            }
            Valec2.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny, true));
            }
            Valec3.SetLastItems(lastSymbols);

            // The repeat source is seeded with a non-wild so the next reel cannot copy a wild.
            _prewRandomType = GetRandomTypeNonJoker();
            lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny));
            }
            Valec4.SetLastItems(lastSymbols);

            lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, pravdepodobnostZmeny));
            }
            Valec5.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Decides the board for a spin. It refills the strips and random landings, then asks
        /// BrainScript for a prototype at this bet. A missing prototype is logged and still passed
        /// to the stats call, and the random landings stand.
        /// </summary>
        private void OsefujVyhry()
        {
            NaplnValce();

            var prot = BrainScript.Instance.GetWinPrototypeVoByBet(_sazka, "Levels/JokerStrong") as WinPrototypeVo;
            if (prot == null)
            {
                Debug.LogError(" OsefujVyhry() prot == null ");
            }
            StatsScript.Instance.AddBetWinStatVO(_sazka, prot);
            
            // Only the first fifteen symbols are used: 0-2 for Valec1, 3-5 for Valec2 and so on to
            // 12-14 for Valec5.
            if (prot != null && prot.SymbolTypes.Count >= 15)
            {
                Valec1.SetLastItems(prot.SymbolTypes.GetRange(0,3).ToList());
                Valec2.SetLastItems(prot.SymbolTypes.GetRange(3,3).ToList());
                Valec3.SetLastItems(prot.SymbolTypes.GetRange(6,3).ToList());
                Valec4.SetLastItems(prot.SymbolTypes.GetRange(9,3).ToList());
                Valec5.SetLastItems(prot.SymbolTypes.GetRange(12,3).ToList());
                LastPrototype = prot;
            }
            else
            {
                // The stop sounds then follow the random last items that the reels land on.
                LastPrototype = new WinPrototypeVo();
                foreach (var valec in new[] { Valec1, Valec2, Valec3, Valec4, Valec5 })
                    LastPrototype.SymbolTypes.AddRange(valec._lastItemsTypes.GetRange(0, 3));
            }
        }

        /// <summary>
        /// Returns the next symbol. Random.Range(0, 100) gives 0 to 99, so values below
        /// pravdepodobnostZmeny draw a fresh type and the rest repeat _prewRandomType. A 9, 8 or 7
        /// already in valecSymbols is then replaced by a type from 1 to 4. For example, a previous
        /// 7, a roll of 95 and a 7 already in the list give a type from 1 to 4.
        /// </summary>
        private int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90, bool includeJoker = false)
        {

            int newRandomType = _prewRandomType;
            if (Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                if (!includeJoker)
                {
                    newRandomType = GetRandomTypeNonJoker();
                }
                else
                {
                    newRandomType = GetRandomType();
                }
            }
            bool repeatRoll = true;

            // A replacement is a type from 1 to 4, which is never 9, 8 or 7, so each loop body
            // runs at most once. Together the three checks keep these symbols unique within the
            // list.
            while (repeatRoll && newRandomType == 9)
            {
                repeatRoll = false;
                foreach (var symbol in valecSymbols)
                {
                    if (symbol == 9)
                    {
                        repeatRoll = true;
                        newRandomType = GetRandomLowType();
                    }
                }
            }
            repeatRoll = true;
            while (repeatRoll && newRandomType == 8)
            {
                repeatRoll = false;
                foreach (var symbol in valecSymbols)
                {
                    if (symbol == 8)
                    {
                        repeatRoll = true;
                        newRandomType = GetRandomLowType();
                    }
                }
            }
            repeatRoll = true;
            while (repeatRoll && newRandomType == 7)
            {
                repeatRoll = false;
                foreach (var symbol in valecSymbols)
                {
                    if (symbol == 7)
                    {
                        repeatRoll = true;
                        newRandomType = GetRandomLowType();
                    }
                }
            }
            // The returned value is remembered even after a replacement, so the next call's repeat
            // copies the replacement.
            _prewRandomType = newRandomType;
            return newRandomType;
        }

        private int GetRandomType()
        {
            return Random.Range(1, 10); //1-9
        }

        private int GetRandomTypeNonJoker()
        {
            return Random.Range(1, 9); //1-8
        }

        private int GetRandomLowType()
        {
            return Random.Range(1, 5); //1-4
        }

        /// <summary>
        /// Scores the landed board. The four passes append to a fresh _vyherneKombinacie in a fixed
        /// order, FixAndRecountMultipliers prices every entry, and the sum gives _totalWin and
        /// _totalWinMultiplier. Bet 10 with entries priced 2 and 5 gives 70 and 7. Any joker bonus
        /// entry makes this a feature game, which skips the big-win path and opens the feature
        /// window.
        /// </summary>
        private void SpocitajVyhru()
        {
            _isCountingWin = true;
            _vyherneKombinacie = new List<JokerStrongWinLineVo>();

            SpocitajLines();
            SpocitajScatters();
            SpocitajWinX2();
            SpocitajJokerBonus();

            FixAndRecountMultipliers();
            _totalWin = 0;
            _totalWinMultiplier = 0f;
            bool isFeatureGame = false;
            foreach (var vyherna in _vyherneKombinacie)
            {
                _totalWin += (int)(_sazka * vyherna._betWinMultiplier);
                _totalWinMultiplier += vyherna._betWinMultiplier;
                if (vyherna._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_JOKER)
                {
                    isFeatureGame = true;
                }
                
            }
            // A paying result hides the bet controls and shows gamble. Under auto spin the spin
            // face stays AUTOSPIN.
            if (_totalWin > 0)
            {
                _isWin = true;
                if (!_isAutoSpin)
                {
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState((int)ESpinButtonState.WIN);
                }
                ListaBot.RiskButton.gameObject.SetActive(true);
                ListaBot.BetPanel.SetActive(false);
                ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                ListaBot.SazkaMinusButton.gameObject.SetActive(false);
            }

            // The big win shakes the engine object for 1.5 s, starts the coins at 0.15 s and the
            // popup at 0.3 s, and starts the line playback only at 2.6 s.
            if (_totalWinMultiplier >= ProfileScript.BIG_WIN_MULTIPLIER_MIN && !isFeatureGame)
            {
                Sequence BigWinSequence = DOTween.Sequence();
                BigWinSequence.SetId(TweensId);
                BigWinSequence.Insert(0f, gameObject.transform.DOShakePosition(1.5f, new Vector3(3f, 3f, 0f), 16, 90f, false));
                BigWinSequence.InsertCallback(0.15f, () => { EffectHelper.Instance.ShowParticlesCoinsFall(); });
                BigWinSequence.InsertCallback(0.3f, () => { ScreenHolder.Instance.ShowScreen("BigWinPopup"); });
                BigWinSequence.InsertCallback(2.6f, ZobrazVyherneKombinacie);
            }
            else if (isFeatureGame)
            {
                // The feature window takes over. ShowPanelStartBonusGameComplete is the public
                // entry that then starts the playback.
                JokerStrongFGWindow.ShowPanelStart();
            }
            else
            {
                ZobrazVyherneKombinacie();
            }
        }

        /// <summary>
        /// Finds payline wins on the landed grid, reading each line first from Valec1 rightwards
        /// and then from Valec5 leftwards. The line symbol is the first non-9 on the read side, a 9
        /// matches it, and a line whose symbol is 8 is skipped. Only the longest run from the start
        /// side counts: 5, 4 or 3 symbols, or 2 when one of the pair is type 1. jokerIndex tags the
        /// entries when the joker bonus reruns this with one cell set to 9.
        /// </summary>
        private void SpocitajLines(int jokerIndex = -1)
        {
            for (int i = 0; i < linesList.Count; i++)
            {
                // Path rows 0 to 2 map to items 1 to 3. Items 0 and 4 lie outside the scored
                // window.
                JokerStrongValecItemScript valecItem1 = Valec1._valecItems[linesList[i].Path[0] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                JokerStrongValecItemScript valecItem2 = Valec2._valecItems[linesList[i].Path[1] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                JokerStrongValecItemScript valecItem3 = Valec3._valecItems[linesList[i].Path[2] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                JokerStrongValecItemScript valecItem4 = Valec4._valecItems[linesList[i].Path[3] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                JokerStrongValecItemScript valecItem5 = Valec5._valecItems[linesList[i].Path[4] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                int typVyherneho = 0;
                JokerStrongWinLineVo vyherna = new JokerStrongWinLineVo();
                vyherna._jokerIndex = jokerIndex;

                // Example: types 9, 3, 3, 5, 9 give line symbol 3 and a three-symbol run with
                // _jokerCount 2, because every 9 on the line is counted, even one past the run.
                // Five 9s give line symbol 9.
                if (valecItem1._type != 9)
                {
                    typVyherneho = valecItem1._type;
                }
                else if (valecItem2._type != 9)
                {
                    typVyherneho = valecItem2._type;
                }
                else if (valecItem3._type != 9)
                {
                    typVyherneho = valecItem3._type;
                }
                else if (valecItem4._type != 9)
                {
                    typVyherneho = valecItem4._type;
                }
                else if (valecItem5._type != 9)
                {
                    typVyherneho = valecItem5._type;
                }
                else
                {
                    typVyherneho = 9;
                }

                // Type 8 pays only through SpocitajScatters. A line whose first non-9 is 8 gives
                // no line entry from this side.
                if (typVyherneho == 8)
                {
                    continue;
                }
                vyherna._jokerCount = 0;
                if (valecItem1._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem2._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem3._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem4._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem5._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                vyherna._symbolType = typVyherneho;
                if (valecItem1._type == typVyherneho || valecItem1._type == 9)
                {
                    if (valecItem2._type == typVyherneho || valecItem2._type == 9)
                    {
                        if (valecItem3._type == typVyherneho || valecItem3._type == 9)
                        {
                            if (valecItem4._type == typVyherneho || valecItem4._type == 9)
                            {
                                if (valecItem5._type == typVyherneho || valecItem5._type == 9)
                                {//5 rovnakych
                                    vyherna._lineNumber = i;
                                    vyherna._items.Add(valecItem1);
                                    vyherna._items.Add(valecItem2);
                                    vyherna._items.Add(valecItem3);
                                    vyherna._items.Add(valecItem4);
                                    vyherna._items.Add(valecItem5);
                                    _vyherneKombinacie.Add(vyherna);
                                    continue;
                                }
                            }
                        }
                    }
                }
                //4 rovnakych od lava
                if (valecItem1._type == typVyherneho || valecItem1._type == 9)
                {
                    if (valecItem2._type == typVyherneho || valecItem2._type == 9)
                    {
                        if (valecItem3._type == typVyherneho || valecItem3._type == 9)
                        {
                            if (valecItem4._type == typVyherneho || valecItem4._type == 9)
                            {
                                vyherna._lineNumber = i;
                                vyherna._items.Add(valecItem1);
                                vyherna._items.Add(valecItem2);
                                vyherna._items.Add(valecItem3);
                                vyherna._items.Add(valecItem4);
                                _vyherneKombinacie.Add(vyherna);
                                continue;
                            }
                        }
                    }
                }
                //3 rovnakych od lava
                if (valecItem1._type == typVyherneho || valecItem1._type == 9)
                {
                    if (valecItem2._type == typVyherneho || valecItem2._type == 9)
                    {
                        if (valecItem3._type == typVyherneho || valecItem3._type == 9)
                        {
                            vyherna._lineNumber = i;
                            vyherna._items.Add(valecItem1);
                            vyherna._items.Add(valecItem2);
                            vyherna._items.Add(valecItem3);
                            _vyherneKombinacie.Add(vyherna);
                            continue;
                        }
                    }
                }
                //2 rovnakych
                if (valecItem1._type == typVyherneho || valecItem1._type == 9)
                {
                    if (valecItem2._type == typVyherneho || valecItem2._type == 9)
                    {
                        //jeden z nich musi byt jabko
                        if (valecItem1._type == 1 || valecItem2._type == 1)
                        {
                            vyherna._lineNumber = i;
                            vyherna._items.Add(valecItem1);
                            vyherna._items.Add(valecItem2);
                            _vyherneKombinacie.Add(vyherna);
                            continue;
                        }
                    }
                }
            }
            //from right
            for (int i = 0; i < linesList.Count; i++)
            {
                // Same rules read from the right: valecItem1 is now Valec5's cell, and entries
                // list their items from Valec5 leftwards. A line such as 1, 1, 5, 1, 1 yields one
                // pair from each side.
                JokerStrongValecItemScript valecItem1 = Valec5._valecItems[linesList[i].Path[4] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                JokerStrongValecItemScript valecItem2 = Valec4._valecItems[linesList[i].Path[3] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                JokerStrongValecItemScript valecItem3 = Valec3._valecItems[linesList[i].Path[2] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                JokerStrongValecItemScript valecItem4 = Valec2._valecItems[linesList[i].Path[1] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                JokerStrongValecItemScript valecItem5 = Valec1._valecItems[linesList[i].Path[0] + 1].Item.GetComponent<JokerStrongValecItemScript>();
                int typVyherneho = 0;
                JokerStrongWinLineVo vyherna = new JokerStrongWinLineVo();
                vyherna._jokerIndex = jokerIndex;

                if (valecItem1._type != 9)
                {
                    typVyherneho = valecItem1._type;
                }
                else if (valecItem2._type != 9)
                {
                    typVyherneho = valecItem2._type;
                }
                else if (valecItem3._type != 9)
                {
                    typVyherneho = valecItem3._type;
                }
                else if (valecItem4._type != 9)
                {
                    typVyherneho = valecItem4._type;
                }
                else if (valecItem5._type != 9)
                {
                    typVyherneho = valecItem5._type;
                }
                else
                {
                    typVyherneho = 9;
                }

                if (typVyherneho == 8)
                {
                    continue;
                }
                vyherna._symbolType = typVyherneho;
                vyherna._jokerCount = 0;
                if (valecItem1._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem2._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem3._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem4._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem5._type == 9)
                {
                    vyherna._jokerCount += 1;
                }
                if (valecItem1._type == typVyherneho || valecItem1._type == 9)
                {
                    if (valecItem2._type == typVyherneho || valecItem2._type == 9)
                    {
                        if (valecItem3._type == typVyherneho || valecItem3._type == 9)
                        {
                            if (valecItem4._type == typVyherneho || valecItem4._type == 9)
                            {
                                if (valecItem5._type == typVyherneho || valecItem5._type == 9)
                                {//5
                                    // A five-symbol run read from the right is also a five-symbol
                                    // run from the left with the same symbol. The first loop has
                                    // already recorded it, so it is skipped here to avoid paying
                                    // it twice.
                                    continue;
                                }
                            }
                        }
                    }
                }
                //4 od prava
                if (valecItem1._type == typVyherneho || valecItem1._type == 9)
                {
                    if (valecItem2._type == typVyherneho || valecItem2._type == 9)
                    {
                        if (valecItem3._type == typVyherneho || valecItem3._type == 9)
                        {
                            if (valecItem4._type == typVyherneho || valecItem4._type == 9)
                            {
                                vyherna._lineNumber = i;
                                vyherna._items.Add(valecItem1);
                                vyherna._items.Add(valecItem2);
                                vyherna._items.Add(valecItem3);
                                vyherna._items.Add(valecItem4);
                                _vyherneKombinacie.Add(vyherna);
                                continue;
                            }
                        }
                    }
                }
                //3 od prava
                if (valecItem1._type == typVyherneho || valecItem1._type == 9)
                {
                    if (valecItem2._type == typVyherneho || valecItem2._type == 9)
                    {
                        if (valecItem3._type == typVyherneho || valecItem3._type == 9)
                        {
                            vyherna._lineNumber = i;
                            vyherna._items.Add(valecItem1);
                            vyherna._items.Add(valecItem2);
                            vyherna._items.Add(valecItem3);
                            _vyherneKombinacie.Add(vyherna);
                            continue;
                        }
                    }
                }
                //2 od prava
                if (valecItem1._type == typVyherneho || valecItem1._type == 9)
                {
                    if (valecItem2._type == typVyherneho || valecItem2._type == 9)
                    {
                        //jeden z nich musi byt jabko
                        if (valecItem1._type == 1 || valecItem2._type == 1)
                        {
                            vyherna._lineNumber = i;
                            vyherna._items.Add(valecItem1);
                            vyherna._items.Add(valecItem2);
                            _vyherneKombinacie.Add(vyherna);
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts every type 8 in the three scored rows of all reels, in any position. Three or
        /// more become one entry with symbol 8, priced 2, 10 or 20 for 3, 4 or 5 symbols.
        /// </summary>
        private void SpocitajScatters()
        {
            JokerStrongWinLineVo vyherna = new JokerStrongWinLineVo();
            vyherna._lineNumber = JokerStrongWinLineVo.LINE_NUMBER_SCATTER;
            vyherna._symbolType = 8;
            foreach (var valec in _valce)
            {
                for (int i = 1; i < 4; i++)
                {
                    if (valec._valecItems[i]._type == 8)
                    {
                        vyherna._items.Add(valec._valecItems[i] as JokerStrongValecItemScript);
                    }
                }
            }
            if (vyherna._items.Count >= 3)
            {
                _vyherneKombinacie.Add(vyherna);
            }
        }

        /// <summary>
        /// Full-screen check: the entry is added only when Valec1's item 1 is a type from 1 to 4
        /// and all fifteen scored cells share it. Type 9 does not substitute here. Such a board
        /// also has five-symbol wins on all five lines, so all type 2 pays 5 × 10 + 50 = 100 times
        /// the bet.
        /// </summary>
        private void SpocitajWinX2()
        {
            JokerStrongValecItemScript valecItem1 = Valec1._valecItems[1].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem2 = Valec1._valecItems[2].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem3 = Valec1._valecItems[3].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem4 = Valec2._valecItems[1].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem5 = Valec2._valecItems[2].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem6 = Valec2._valecItems[3].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem7 = Valec3._valecItems[1].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem8 = Valec3._valecItems[2].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem9 = Valec3._valecItems[3].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem10 = Valec4._valecItems[1].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem11 = Valec4._valecItems[2].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem12 = Valec4._valecItems[3].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem13 = Valec5._valecItems[1].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem14 = Valec5._valecItems[2].Item.GetComponent<JokerStrongValecItemScript>();
            JokerStrongValecItemScript valecItem15 = Valec5._valecItems[3].Item.GetComponent<JokerStrongValecItemScript>();

            JokerStrongWinLineVo vyherna = new JokerStrongWinLineVo();
            int typVyherneho = valecItem1._type;
            vyherna._symbolType = typVyherneho;
            if (typVyherneho == 1 || typVyherneho == 2 || typVyherneho == 3 || typVyherneho == 4)
            { 
                if (valecItem1._type == typVyherneho 
                    && valecItem2._type == typVyherneho 
                    && valecItem3._type == typVyherneho 
                    && valecItem4._type == typVyherneho 
                    && valecItem5._type == typVyherneho 
                    && valecItem6._type == typVyherneho 
                    && valecItem7._type == typVyherneho 
                    && valecItem8._type == typVyherneho 
                    && valecItem9._type == typVyherneho 
                    && valecItem10._type == typVyherneho 
                    && valecItem11._type == typVyherneho 
                    && valecItem12._type == typVyherneho 
                    && valecItem13._type == typVyherneho 
                    && valecItem14._type == typVyherneho 
                    && valecItem15._type == typVyherneho)
                {//15 rovnakych
                    vyherna._jokerCount = 0;
                    vyherna._lineNumber = JokerStrongWinLineVo.LINE_NUMBER_PLNKA;
                    vyherna._items.Add(valecItem1);
                    vyherna._items.Add(valecItem2);
                    vyherna._items.Add(valecItem3);
                    vyherna._items.Add(valecItem4);
                    vyherna._items.Add(valecItem5);
                    vyherna._items.Add(valecItem6);
                    vyherna._items.Add(valecItem7);
                    vyherna._items.Add(valecItem8);
                    vyherna._items.Add(valecItem9);
                    vyherna._items.Add(valecItem10);
                    vyherna._items.Add(valecItem11);
                    vyherna._items.Add(valecItem12);
                    vyherna._items.Add(valecItem13);
                    vyherna._items.Add(valecItem14);
                    vyherna._items.Add(valecItem15);
                    _vyherneKombinacie.Add(vyherna);
                }
            }
        }

        /// <summary>
        /// Joker bonus, taken when Valec3's middle item is 9. Each cell in _jokerPositions in turn
        /// gets a one-item entry, is set to 9, and has all lines rescored with that jokerIndex. No
        /// price covers a single item, so the one-item entries stay at 0. Each rerun appends every
        /// line win of the altered board, not only those that use the new wild.
        /// </summary>
        private void SpocitajJokerBonus()
        {
            JokerStrongValecItemScript valecItem8 = Valec3._valecItems[2].Item.GetComponent<JokerStrongValecItemScript>();

            if (valecItem8._type == 9)
            {//prerataj vyhru ako keby tam bolo exposnute niektore symboli okrem scatter
                for (int i = 0; i < _jokerPositions.Count; i++)
                {
                    JokerStrongWinLineVo vyherna = new JokerStrongWinLineVo();
                    vyherna._jokerIndex = i;
                    vyherna._lineNumber = JokerStrongWinLineVo.LINE_NUMBER_JOKER;
                    vyherna._betWinMultiplier = 0;
                    vyherna._items.Add(_valce[(int)_jokerPositions[i].x]._valecItems[(int)_jokerPositions[i].y] as JokerStrongValecItemScript);
                    _vyherneKombinacie.Add(vyherna);

                    int temp = _valce[(int)_jokerPositions[i].x]._valecItems[(int)_jokerPositions[i].y]._type;
                    // The type is restored right after the rerun, so each position is scored with
                    // only its own added wild besides the landed ones.
                    _valce[(int)_jokerPositions[i].x]._valecItems[(int)_jokerPositions[i].y].SetType(9);

                    SpocitajLines(i);
                    _valce[(int)_jokerPositions[i].x]._valecItems[(int)_jokerPositions[i].y].SetType(temp);
                }
            }
        }

        /// <summary>
        /// Prices every entry after all passes, so entries added by the joker reruns use the same
        /// table as base ones.
        /// </summary>
        private void FixAndRecountMultipliers()
        {
            foreach (var vyherna in _vyherneKombinacie)
            {
                CountBetMultiplierInWinline(vyherna);
            }
        }

        /// <summary>
        /// Price table by symbol and item count, as a multiple of the bet. Type 1 pays 1, 2, 5, 10
        /// for 2 to 5 items; types 2 to 4 pay 2, 5, 10; types 5 and 6 pay 5, 10, 20. Type 7 pays
        /// 10, 40, 100 and type 8 pays 2, 10, 20, while types 1 to 4 pay 50 for fifteen. Any other
        /// symbol or count stays 0. Four type 7 at bet 10 pay 400.
        /// </summary>
        private void CountBetMultiplierInWinline(JokerStrongWinLineVo winline)
        {
            float multi = 0f;
            switch (winline._symbolType)
            {//jablko
                case 1:
                    if (winline._items.Count == 2)
                    {
                        multi = 1;
                    }
                    if (winline._items.Count == 3)
                    {
                        multi = 2;
                    }
                    if (winline._items.Count == 4)
                    {
                        multi = 5;
                    }
                    if (winline._items.Count == 5)
                    {
                        multi = 10;
                    }
                    if (winline._items.Count == 15)
                    {
                        multi = 50;
                    }
                    break;
                case 2:
                case 3:
                case 4:
                    if (winline._items.Count == 3)
                    {
                        multi = 2;
                    }
                    if (winline._items.Count == 4)
                    {
                        multi = 5;
                    }
                    if (winline._items.Count == 5)
                    {
                        multi = 10;
                    }
                    if (winline._items.Count == 15)
                    {
                        multi = 50;
                    }
                    break;
                //plech
                case 5:
                case 6:
                    if (winline._items.Count == 3)
                    {
                        multi = 5;
                    }
                    if (winline._items.Count == 4)
                    {
                        multi = 10;
                    }
                    if (winline._items.Count == 5)
                    {
                        multi = 20;
                    }
                    break;
                //seven
                case 7:
                    if (winline._items.Count == 3)
                    {
                        multi = 10;
                    }
                    if (winline._items.Count == 4)
                    {
                        multi = 40;
                    }
                    if (winline._items.Count == 5)
                    {
                        multi = 100;
                    }
                    break;
                case 8:
                    if (winline._items.Count == 3)
                    {
                        multi = 2;
                    }
                    if (winline._items.Count == 4)
                    {
                        multi = 10;
                    }
                    if (winline._items.Count == 5)
                    {
                        multi = 20;
                    }
                    break;
            }
            winline._betWinMultiplier = multi;
        }

        /// <summary>
        /// Plays the win entries one by one on a timeline starting at 0.2 s. Each step is 0.8 s,
        /// plus 0.7 when the entry has jokers, 1.5 for the full-screen entry, 1 for types 5 and 6,
        /// 5 for type 7 and 0.5 for a one-item joker entry. A type 3 line then a type 7 line with
        /// one joker start at 0.2 s and 1.0 s, and the final callback lands at 7.6 s.
        /// </summary>
        private void ZobrazVyherneKombinacie()
        {
            HighlightWinItems();
            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);
            float timeSum = 0.2f;
            bool isFeature = false;
            for (int i = 0; i < _vyherneKombinacie.Count; i++)
            {
                // Copied into a local so each callback keeps its own index instead of the shared
                // loop variable's final value.
                int lineOrder = i;
                // How long the win counter takes to climb for this entry: 0.5 s, 1.2 s with
                // jokers, or 2.0 s for the full-screen entry.
                float animTime = 0.5f;
                if (_vyherneKombinacie[i]._jokerCount > 0)
                {
                    animTime += 0.7f;
                }

                if (_vyherneKombinacie[i]._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_PLNKA)
                {
                    animTime += 1.5f;
                }
                if (_vyherneKombinacie[i]._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_JOKER)
                {
                    isFeature = true;
                }
                _winAnimationSequence.InsertCallback(timeSum, () => { AnimateWinLine(lineOrder, animTime); });
                timeSum += 0.8f;
                if (_vyherneKombinacie[i]._jokerCount > 0)
                {
                    timeSum += 0.7f;
                }
                if (_vyherneKombinacie[i]._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_PLNKA)
                {
                    timeSum += 1.5f;
                }
                if (_vyherneKombinacie[i]._symbolType == 5 || _vyherneKombinacie[i]._symbolType == 6)
                {
                    timeSum += 1f;
                }
                if (_vyherneKombinacie[i]._symbolType == 7)
                {
                    timeSum += 5f;
                }
                if (_vyherneKombinacie[i]._items.Count == 1 && _vyherneKombinacie[i]._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_JOKER)
                {
                    timeSum += 0.5f;
                }
            }
            timeSum += 0.1f;
            // Feature wins end in the window's final total, and ShowPanelEndBonusGameComplete is
            // the public entry that then finishes the count. Other wins finish directly.
            if (isFeature)
            {
                _winAnimationSequence.InsertCallback(timeSum, () => { JokerStrongFGWindow.ShowFinalWinWindow(_totalWin); });
            }
            else
            {
                _winAnimationSequence.InsertCallback(timeSum, ZobrazVyherneKombinacieComplete);
            }
        }

        /// <summary>
        /// Greys out every item on every reel, then re-enables the items of each entry. With no
        /// entries nothing changes, so a losing spin keeps its look.
        /// </summary>
        private void HighlightWinItems()
        {
            if (_vyherneKombinacie.Count <= 0)
            {
                return;
            }
            foreach (var valec in _valce)
            {
                foreach (var item in valec._valecItems)
                {
                    item.Item.GetComponent<JokerStrongValecItemScript>().SetIsDisabled(true);
                }
            }
            for (int j = 0; j < _vyherneKombinacie.Count; j++)
            {
                foreach (var item in _vyherneKombinacie[j]._items)
                {
                    item.SetIsDisabled(false);
                }
            }
        }

        /// <summary>
        /// Shows one entry. It stops all entry animations and hides the line, then animates the
        /// entry's items when it has two or more. Those items use the line colour, or yellow when
        /// _lineNumber is below 0. It moves the joker marker for one-item joker entries, draws the
        /// payline for normal line wins, and during a count adds this entry's pay to _vyhra.
        /// </summary>
        private void AnimateWinLine(int lineOrder, float animTime = 0.4f)
        {
            ClearWinlines();
            var winLine = _vyherneKombinacie[lineOrder];
            if (winLine._items.Count > 1)
            {
                for (int j = 0; j < winLine._items.Count; j++)
                {
                    Color color = Color.yellow;
                    if (winLine._lineNumber >= 0)
                    {
                        color = linesList[winLine._lineNumber].Color;
                    }
                    winLine._items[j].Animate(winLine._symbolType, j, winLine._items.Count, color, lineOrder,
                        winLine._lineNumber, winLine._jokerCount);
                }
            }
            //joker button effect
            if (winLine._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_JOKER)
            {
                // The first joker step starts the marker on Valec3's middle item, the cell that
                // started the bonus. Each joker step then moves it to its own cell.
                if (winLine._items.Count == 1 && winLine._jokerIndex == 0)
                {
                    JokerAnimScript.SetPosition(Valec3._valecItems[2].Item.transform.position);
                }
                if (winLine._items.Count == 1)
                {
                    JokerAnimScript.MoveToItem(winLine._items[0]);
                }
            }

            if (winLine._lineNumber != JokerStrongWinLineVo.LINE_NUMBER_PLNKA && winLine._symbolType != 8 && winLine._lineNumber != JokerStrongWinLineVo.LINE_NUMBER_JOKER)
            {
                // Line points: half an item left of reel 0, then each reel at x = j × 130 and y =
                // row × 107 from the start point, then half an item right of reel 4. Line
                // {2,1,0,1,2} gives (-327,124), (-262,124), (-132,17), (-2,-90), (128,17),
                // (258,124), (323,124).
                Vector3 lineStartPos = new Vector3(-262f, -90f, 0f);
                int itemWidth = _itemWidth;
                int itemHeight = _itemHeight;
                List<Vector3> pathPostions = new List<Vector3>();
                pathPostions.Add(lineStartPos + new Vector3(-itemWidth / 2f, linesList[winLine._lineNumber].Path[0] * itemHeight, 0));
                for (int j = 0; j < linesList[winLine._lineNumber].Path.Count; j++)
                {
                    pathPostions.Add(lineStartPos + new Vector3(j * itemWidth, linesList[winLine._lineNumber].Path[j] * itemHeight, 0));
                }
                pathPostions.Add(lineStartPos + new Vector3((linesList[winLine._lineNumber].Path.Count - 1) * itemWidth + itemWidth / 2f, linesList[winLine._lineNumber].Path[linesList[winLine._lineNumber].Path.Count - 1] * itemHeight, 0));

                HighlightLine._path = pathPostions;
                HighlightLine.DrawLines(linesList[winLine._lineNumber].Color, 6);
            }

            // The shown win rises only during a count, by bet times multiplier truncated to int,
            // animated over animTime.
            if (_isCountingWin)
            {
                _vyhra += (int)(_sazka * winLine._betWinMultiplier);
                ListaBot.RefreshWin(true, animTime);
            }
        }

        /// <summary>
        /// Ends the playback. During a count it shows a queued level-up, which also ends auto spin,
        /// and makes gamble blink with a looping sound for a paying result. It also asks
        /// AdsButtonScript to decide on its button at 100 soft currency or less. The flag is
        /// cleared before the final clear so every item ends enabled, and auto spin then presses
        /// spin, which collects the pending win.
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

                if (_totalWin > 0)
                {
                    ListaBot.RiskButton.gameObject.SetActive(true);
                    SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                    ListaBot.RiskButton.gameObject.GetComponent<GambleButtonScript>().CanBlink = true;
                }

                //Pokazat reklamu
                if (GameModel.Instance._GameState.SoftCurrency <= 100)
                {
                    AdsButtonScript.Instance.DecideShowButton(true);
                }
            }
            _isCountingWin = false;
            Time.timeScale = 1f;

            ZobrazVyherneKombinacieFinalClear();

            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// Stops the line animations and sets items 0 to 4 of each reel from _isCountingWin. That
        /// flag is false when this is called from ZobrazVyherneKombinacieComplete, so all items end
        /// enabled.
        /// </summary>
        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();
            foreach (var valec in _valce)
            {
                for (int j = 0; j < 5; j++)
                {
                    valec._valecItems[j].Item.GetComponent<JokerStrongValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
        }

        /// <summary>
        /// Stops the animation of every item in every entry and hides the drawn payline. It runs
        /// before each entry plays and again at the end.
        /// </summary>
        private void ClearWinlines()
        {
            foreach (var vyherna in _vyherneKombinacie)
            {
                foreach (var item in vyherna._items)
                {
                    item.StopAnimation();
                }
            }
            HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// ListaBot applies the max bet over _sazkyList, and RefreshButtons then matches the locks
        /// to it.
        /// </summary>
        public void SetMaxBet()
        {
            ListaBot.SetMaxBet(_sazkyList);
            RefreshButtons();
        }

        /// <summary>
        /// Only sets the flag. The popup waits until the end of the next counted win playback.
        /// </summary>
        public void SetLevelUp()
        {
            _isLevelUp = true;
        }

        /// <summary>
        /// Generator fill: five-symbol strips, with Valec3's strip allowed to draw 9. The repeat
        /// source is reseeded before Valec4 so it cannot carry a 9 on. All five reels then share
        /// one set of three landing symbols, and Generuj scores the board that InitValce builds
        /// after this.
        /// </summary>
        private void NaplnValceDebug()
        {
            int pravdepodobnostZmeny = 90;
            List<int> tempList = new List<int>();
            _prewRandomType = GetRandomTypeNonJoker();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec1._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec2._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny, true));
            }
            Valec3._rotateItemsTypes = tempList;

            _prewRandomType = GetRandomTypeNonJoker();
            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec4._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec5._rotateItemsTypes = tempList;

            List<int> lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, 90));
            }
            Valec1.SetLastItems(lastSymbols);
            Valec2.SetLastItems(lastSymbols);
            Valec3.SetLastItems(lastSymbols);
            Valec4.SetLastItems(lastSymbols);
            Valec5.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Fills every strip with five copies of symbolType and gives all reels one shared set of
        /// three random landing symbols.
        /// </summary>
        private void NaplnValcePlnky(int symbolType)
        {
            List<int> tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec1._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec2._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec3._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec4._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec5._rotateItemsTypes = tempList;

            List<int> lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, 90));
            }
            Valec1.SetLastItems(lastSymbols);
            Valec2.SetLastItems(lastSymbols);
            Valec3.SetLastItems(lastSymbols);
            Valec4.SetLastItems(lastSymbols);
            Valec5.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Same as the full fill, then breaks it on some of Valec1, Valec3 and Valec5.
        /// Random.Range(1, 8) picks a case from 1 to 7, and each chosen reel gets strip item 2 set
        /// to a type from 1 to 8. Case 4, for example, changes Valec3 and Valec5.
        /// </summary>
        private void NaplnValceSkoroPlnky(int symbolType)
        {
            List<int> tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec1._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec2._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec3._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec4._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(symbolType);
            }
            Valec5._rotateItemsTypes = tempList;

            int randomValec = Random.Range(1, 8);
            switch (randomValec)
            {
                case 1:
                    Valec1._rotateItemsTypes[2] = Random.Range(1, 9);
                    break;
                case 2:
                    Valec3._rotateItemsTypes[2] = Random.Range(1, 9);
                    break;
                case 3:
                    Valec5._rotateItemsTypes[2] = Random.Range(1, 9);
                    break;
                case 4:
                    Valec3._rotateItemsTypes[2] = Random.Range(1, 9);
                    Valec5._rotateItemsTypes[2] = Random.Range(1, 9);
                    break;
                case 5:
                    Valec1._rotateItemsTypes[2] = Random.Range(1, 9);
                    Valec3._rotateItemsTypes[2] = Random.Range(1, 9);
                    break;
                case 6:
                    Valec1._rotateItemsTypes[2] = Random.Range(1, 9);
                    Valec5._rotateItemsTypes[2] = Random.Range(1, 9);
                    break;
                case 7:
                    Valec1._rotateItemsTypes[2] = Random.Range(1, 9);
                    Valec3._rotateItemsTypes[2] = Random.Range(1, 9);
                    Valec5._rotateItemsTypes[2] = Random.Range(1, 9);
                    break;
            }

            List<int> lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, 90));
            }
            Valec1.SetLastItems(lastSymbols);
            Valec2.SetLastItems(lastSymbols);
            Valec3.SetLastItems(lastSymbols);
            Valec4.SetLastItems(lastSymbols);
            Valec5.SetLastItems(lastSymbols);
        }

        /// <summary>
        /// Random strips like the generator fill, with every 7 replaced by a type from 1 to 4. Then
        /// 7s are placed on one random payline at item Path+1: on reels 0 to 3 when Random.value
        /// exceeds 0.5, else on all five. All reels share one set of three landing symbols.
        /// </summary>
        private void NaplnValceSedmy()
        {
            List<int> tempList = new List<int>();
            _prewRandomType = GetRandomTypeNonJoker();
            int pravdepodobnostZmeny = 90;
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec1._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec2._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny, true));
            }
            Valec3._rotateItemsTypes = tempList;

            _prewRandomType = GetRandomTypeNonJoker();
            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec4._rotateItemsTypes = tempList;

            tempList = new List<int>();
            for (int j = 0; j < 5; j++)
            {
                tempList.Add(GetRandomSelectedType(tempList, pravdepodobnostZmeny));
            }
            Valec5._rotateItemsTypes = tempList;

            //seven symboly dame ine
            foreach (var valec in _valce)
            {
                for (int i = 0; i < valec._rotateItemsTypes.Count; i++)
                {
                    if (valec._rotateItemsTypes[i] == 7)
                    {
                        valec._rotateItemsTypes[i] = GetRandomLowType();
                    }
                }
            }

            if (Random.value > 0.5f)
            {
                LineDefinitionVo line4sevens = linesList[Random.Range(0, linesList.Count)];
                for (int j = 0; j < 4; j++)
                {
                    _valce[j]._rotateItemsTypes[line4sevens.Path[j] + 1] = 7;
                }
            }
            else
            {
                LineDefinitionVo line5sevens = linesList[Random.Range(0, linesList.Count)];
                for (int j = 0; j < 5; j++)
                {
                    _valce[j]._rotateItemsTypes[line5sevens.Path[j] + 1] = 7;
                }
            }

            List<int> lastSymbols = new List<int>();
            for (int j = 0; j < 3; j++)
            {
                lastSymbols.Add(GetRandomSelectedType(lastSymbols, 90));
            }
            Valec1.SetLastItems(lastSymbols);
            Valec2.SetLastItems(lastSymbols);
            Valec3.SetLastItems(lastSymbols);
            Valec4.SetLastItems(lastSymbols);
            Valec5.SetLastItems(lastSymbols);
        }

        private void Generuj()
        {
            // This builds 20000 random boards and counts each one as a spin would, then offers it
            // to VygenerujPrototype. The binary files are then written from those it kept.
            for (int k = 0; k < 20000; k++)
            {
                NaplnValceDebug();
                InitValce();
                // The count passes only append, so the list is reset for each board.
                _vyherneKombinacie = new List<JokerStrongWinLineVo>();
                SpocitajLines();
                SpocitajScatters();
                SpocitajWinX2();
                SpocitajJokerBonus();
                FixAndRecountMultipliers();
                VygenerujPrototype();
            }

            // The files and the log are produced once, after all 20000 boards have been offered.
            WinPrototypes.Instance.GenerateBinaryFilesByLevelId("Levels/JokerStrong");
            WinPrototypes.Instance.Logguj("Levels/JokerStrong");
        }

        /// <summary>
        /// Keeps or drops the scored board as a prototype. It sums all entry multipliers and sets
        /// IsWin when there is any entry; a board with no entries is kept with total 0. Feature
        /// boards are kept only with a total from 4 to 12 (IsFeatureLow) or from 30 to 50
        /// (IsFeatureHigh), so a feature total of 20 is dropped. A total of 100, or of 40 outside a
        /// high feature, is dropped as well.
        /// </summary>
        private void VygenerujPrototype()
        {
            JokerStrongWinPrototypeVo prot = new JokerStrongWinPrototypeVo();
            prot.BetWinMultiplier = 0f;
            prot.IsWin = _vyherneKombinacie.Count >= 1;
            bool isFeature = false;
            foreach (var vyherna in _vyherneKombinacie)
            {
                prot.BetWinMultiplier += vyherna._betWinMultiplier;
                if (vyherna._lineNumber == JokerStrongWinLineVo.LINE_NUMBER_JOKER)
                {
                    isFeature = true;
                }
                // A scatter entry alongside any other entry returns mid-loop, dropping the board
                // before the rest of the sum.
                if (vyherna._symbolType == 8 && _vyherneKombinacie.Count > 1)
                {
                    return;
                }
            }

            if (isFeature)
            {
                if (prot.BetWinMultiplier >= 4f && prot.BetWinMultiplier <= 12f)
                {
                    prot.IsFeatureLow = true;
                }
                else if (prot.BetWinMultiplier >= 30f && prot.BetWinMultiplier <= 50f)
                {
                    prot.IsFeatureHigh = true;
                }
                else
                {
                    return;
                }
            }
            if ((Mathf.Approximately(prot.BetWinMultiplier, 40f) && !prot.IsFeatureHigh) || Mathf.Approximately(prot.BetWinMultiplier, 100f))
            {
                return;
            }

            // Symbols are recorded reel by reel from item 1 to Count-2. With five items per reel
            // that is items 1 to 3, the same three-per-reel slices OsefujVyhry later reads with
            // GetRange.
            for (int i = 0; i < _valce.Count; i++)
            {
                for (int j = 1; j < _valce[i]._valecItems.Count - 1; j++)
                {
                    prot.SymbolTypes.Add(_valce[i]._valecItems[j]._type);
                }
            }

            WinPrototypes.Instance.AddPrototype(prot, "Levels/JokerStrong");
        }

        /// <summary>
        /// Public return from the feature window's start panel; it begins the win playback.
        /// </summary>
        public void ShowPanelStartBonusGameComplete()
        {
            ZobrazVyherneKombinacie();
        }

        /// <summary>
        /// Public return from the feature window's final panel; it finishes the count as a normal
        /// win would.
        /// </summary>
        public void ShowPanelEndBonusGameComplete()
        {
            ZobrazVyherneKombinacieComplete();
        }

        /// <summary>
        /// Kills every tween tagged TweensId, so no queued callback runs on the destroyed engine.
        /// It also closes the slot session in stats.
        /// </summary>
        private void OnDestroy()
        {
            DOTween.Kill(TweensId);
            StatsScript.Instance.SlotPlayEnd();
        }

        /// <summary>
        /// TogglePause flips the paused state. Disable and enable alternate, so this engine's
        /// tweens pause on disable and resume on enable.
        /// </summary>
        private void OnDisable()
        {
            DOTween.TogglePause(TweensId);
        }

        private void OnEnable()
        {
            DOTween.TogglePause(TweensId);
        }
    }
}
