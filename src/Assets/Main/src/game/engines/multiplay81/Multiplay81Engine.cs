/*
 * Runs a four-reel slot level with 81 paylines. Each spin takes an outcome from BrainScript,
 * writes its twelve symbols into the reel items that will land in view, and animates the reels
 * down onto them with DOTween. When the last reel stops, OnSpinComplete trims and refills the item
 * lists, SpocitajVyhru scores every line, and a timed sequence plays each winning line before the
 * spin button collects, gambles or spins again. The flags _isSpinning, _isCountingWin, _isWin and
 * _isAutoSpin gate every button handler and RefreshButtons. Init must run before any click,
 * because it builds the line table, the reel lists and the listeners.
 */
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.multiplay81
{
    public class Multiplay81Engine : MonoBehaviour, ILevelEngine
    {
        /// <summary>
        /// When true, Init ends by running Generuj, which spends 100000 rounds building win
        /// prototypes instead of preparing normal play.
        /// </summary>
        public const bool IS_GENERATOR_MODE = false;

        /// <summary>
        /// Items of each reel, ordered bottom to top: index 0 sits lowest and each next item is 106
        /// units higher. After a spin, indices 0 to 2 are the three rows the paylines read.
        /// </summary>
        private List<GameObject> _valec1Items = new List<GameObject>();
        private List<GameObject> _valec2Items = new List<GameObject>();
        private List<GameObject> _valec3Items = new List<GameObject>();
        private List<GameObject> _valec4Items = new List<GameObject>();
        public GameObject Valec1;
        public GameObject Valec2;
        public GameObject Valec3;
        public GameObject Valec4;
        public HighlightLine HighlightLine;
        /// <summary>
        /// Bet values from the profile; bet stepping and the button limits go by index in this
        /// list, up to the index of the level's MaxBet.
        /// </summary>
        private List<int> _sazkyList;
        /// <summary>
        /// Local y at which the next item of each reel is placed. During play it only grows,
        /// because refills stack new items above the old ones; only VymazValce resets it to 0.
        /// </summary>
        private int _valec1LastPosition = 0;
        private int _valec2LastPosition = 0;
        private int _valec3LastPosition = 0;
        private int _valec4LastPosition = 0;
        /// <summary>
        /// Item counts per reel. A spin scrolls each reel down by (count - 4) items, so longer
        /// reels roll longer and stop later: 9, 15, 21 and 27 give 0.45, 0.75, 1.05 and 1.35 s,
        /// each plus 0.12 s.
        /// </summary>
        private int _pocetVoValci1 = 9;
        private int _pocetVoValci2 = 15;
        private int _pocetVoValci3 = 21;
        private int _pocetVoValci4 = 27;
        private int _itemHeight = 106;
        /// <summary>
        /// The four reel lists in order, so ClearWinlines and the generator can loop over reels.
        /// </summary>
        private List<List<GameObject>> _valce;
        /// <summary>
        /// Winning lines of the last evaluation, sorted by line number; they are rebuilt on each
        /// evaluation and read by the line animation callbacks.
        /// </summary>
        public List<Multiplay81WinLineVo> _vyherneKombinacie = new List<Multiplay81WinLineVo>();
        /// <summary>
        /// The 81 paylines, each a path of one row index (0 to 2) per reel, filled by DefineLines.
        /// </summary>
        private List<LineDefinitionVo> linesList = new List<LineDefinitionVo>();

        public ListaBotScript ListaBot { get; set; }

        public Button MenuButton { get; set; }
        public Button BackButton { get; set; }
        public int _sazka { get; set; }
        /// <summary>
        /// Win amount shown to the player; AnimateWinLine adds each line's payout to it as the line
        /// is shown.
        /// </summary>
        public int _vyhra { get; set; }
        /// <summary>
        /// Sum of per-line payouts of the last spin, with _totalWinMultiplier as the sum of the
        /// line multipliers; both are set in SpocitajVyhru.
        /// </summary>
        public int _totalWin { get; set; }
        public float _totalWinMultiplier { get; set; }
        public bool _isAutoSpin { get; set; }

        private bool _isSpinning;
        private bool _isCountingWin;
        /// <summary>
        /// True while a win or pending bonus games must be collected before the next spin; it locks
        /// the bet buttons and turns the spin button into collect.
        /// </summary>
        private bool _isWin;
        private bool _isLevelUp;
        /// <summary>
        /// Per-reel spin sequences, kept so that a second spin click can jump them toward their
        /// end.
        /// </summary>
        private Sequence sequence1;
        private Sequence sequence2;
        private Sequence sequence3;
        private Sequence sequence4;
        /// <summary>
        /// Sequence that schedules the win line animations; its elapsed time decides when a click
        /// may speed them up.
        /// </summary>
        private Sequence _winAnimationSequence;
        /// <summary>
        /// Outcome written into the reels for the current spin; its symbols also decide which reel
        /// stop plays a joker sound.
        /// </summary>
        private WinPrototypeVo LastPrototype;
        /// <summary>
        /// Last type handed out by GetRandomSelectedType, shared by all reels, so filler symbols
        /// tend to come in runs that can carry over from one reel to the next.
        /// </summary>
        private int _prewRandomType = 1;

        private void Awake()
        {
            
        }

        private void Start()
        {
            
        }

        public void Init()
        {
            // The bet is the saved selected bet if it is still in the list, else the level's max
            // bet, else the first entry. Example: list 10, 20, 50 with saved 30 and max 20 picks
            // 20.
            _sazkyList = ProfileScript.Instance.BetList;
            //set default sazka
            if (_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentSelectedBet) != -1)
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentSelectedBet)];
            }
            else if(_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet) != -1)
            {
                _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)];    
            }
            else
            {
                _sazka = _sazkyList[0];
            }

            //initialize valce
            _valce = new List<List<GameObject>>
            {
                _valec1Items,
                _valec2Items,
                _valec3Items,
                _valec4Items
            };

            //initialize lines
            DefineLines();

            //actions
            ListaBot.SpinButton.onClick.AddListener(SpinButtonClick);
            ListaBot.SazkaPlusButton.onClick.AddListener(SazkaPlusButtonClick);
            ListaBot.SazkaMinusButton.onClick.AddListener(SazkaMinusButtonClick);
            ListaBot.RiskButton.onClick.AddListener(RiskButtonClick);
            MenuButton.onClick.AddListener(MenuButtonClick);
            BackButton.onClick.AddListener(BackButtonClick);
            
            //slot stats
            StatsScript.Instance.SlotPlayStart();

            //initialize valce
            NaplnValce();

            //last win
            if (GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 ||
                GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
            {
                // Bonus game counters left over mean a win is still pending. The spin button
                // starts in collect state, so its first press goes to RecountActionGames instead
                // of spinning.
                _isWin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
            }

            ListaBot.RefreshWin();
            ListaBot.RefreshBet();
            RefreshButtons();
            // The win data generator runs when the level starts in generator mode.
            if (IS_GENERATOR_MODE) Generuj();
        }

        public void BackButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // StopAutoSpin refreshes the buttons before the interactable check below, so the check
            // sees the state without autospin; a press during a spin or a pending win still
            // returns here.
            StopAutoSpin();
            if (!BackButton.interactable) return;
            if (_isCountingWin) return;
            ScreenHolder.Instance.ShowScreen("StartScreen");
            MainContext.Instance.LogEvent("Button - Click", "Ingame - Back");
        }

        public void StartAutoSpin()
        {
            // Autospin is switched on either way. When the spin button is locked, no spin starts
            // now; CollectWin, ActionGamesComplete or the end of the line display later continues
            // it by checking _isAutoSpin.
            if (ListaBot.SpinButton.interactable)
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

        public void StopAutoSpin()
        {
            _isAutoSpin = false;
            // The spin button shows collect while a win is pending, otherwise spin.
            if(_isWin)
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
            // Gambling opens only while a win is pending and its lines have finished counting. The
            // spin button stays locked until DoubleUpComplete re-enables it.
            StopAutoSpin();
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
            if (_isCountingWin || _isSpinning) return;
            //change bet selected
            if (_sazkyList.IndexOf(_sazka) == 0)
            {
                // Stepping down from the first bet wraps to the level's max bet. The chosen bet is
                // saved at once, so Init picks it as the default next time.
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
            ListaBot.SazkaPlusButton.GetComponent<BetPlusButtonScript>().HideNewBetUnlocked();
            StopAutoSpin();
            if (_isCountingWin || _isSpinning) return;
            //change bet selected
            if (_sazkyList.IndexOf(_sazka) == _sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet))
            {
                // Stepping up from the level's max bet wraps to the first bet. From any bet below
                // the max, the next entry is at most the max.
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

        private void RefreshButtons()
        {
            // All navigation and bet buttons lock while a spin runs, autospin is on or a win
            // awaits collection. Otherwise plus is enabled only below the max bet's index and
            // minus only above index 0.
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

        private void DefineLines()
        {
            for (int s1 = 2; s1 >= 0; s1--)
            {
                for (int s2 = 2; s2 >= 0; s2--)
                {
                    for (int s3 = 2; s3 >= 0; s3--)
                    {
                        for (int s4 = 2; s4 >= 0; s4--)
                        {
                            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("00aeef"),
                                new List<int>
                                {
                                    s1,
                                    s2,
                                    s3,
                                    s4
                                }));
                        }
                    }
                }
            }
        }

        private void SpinButtonClick()
        {
            // A click during the line display triples the game speed, but only after 0.21 s of the
            // display sequence, just past the first line callback at 0.2 s.
            // ZobrazVyherneKombinacieComplete sets the scale back to 1.
            if (_isCountingWin)
            {
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
                    Time.timeScale = 3;
                return;
            }
            
            // A click during a spin jumps the reels to 0.3, 0.4, 0.5 and 0.6 s before their ends,
            // so they still stop one after another. Each target lies before the reel's stop
            // callback, which sits 0.12 s before the end, so stop and joker sounds still play.
            if (_isSpinning)
            {
                if (sequence1.Elapsed(true) < sequence1.Duration(true) - 0.3f) sequence1.Goto(sequence1.Duration(true) - 0.3f, true);
                if (sequence2.Elapsed(true) < sequence2.Duration(true) - 0.4f) sequence2.Goto(sequence2.Duration(true) - 0.4f, true);
                if (sequence3.Elapsed(true) < sequence3.Duration(true) - 0.5f) sequence3.Goto(sequence3.Duration(true) - 0.5f, true);
                if (sequence4.Elapsed(true) < sequence4.Duration(true) - 0.6f) sequence4.Goto(sequence4.Duration(true) - 0.6f, true);
                
                return;
            }

            // With a win pending, the click starts collection through ListaBot.RecountActionGames
            // instead of spinning; RecountActionGamesComplete is the engine entry that then runs
            // CollectWin.
            if (_isWin)
            {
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
        /// Clears the pending win and unlocks the bet and spin buttons; RefreshButtons then applies
        /// the usual bet limits.
        /// </summary>
        public void CollectWin()
        {
            _isWin = false;
            
            //unlock buttons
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
            //action games
            if (GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 ||
                GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
            {
                // Pending bonus games take priority: spin stays locked and the bonus popup opens.
                // Autospin resumes only once ActionGamesComplete runs.
                ListaBot.SpinButton.interactable = false;
                ScreenHolder.Instance.ShowScreen("ActionGamesPopup");
            }
            else if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        /// <summary>
        /// After the gamble popup, the shown win is refreshed and collection then runs as for a
        /// normal collect.
        /// </summary>
        public void DoubleUpComplete()
        {
            ListaBot.RefreshWin();
            ListaBot.SpinButton.interactable = true;
            ListaBot.RecountActionGames();
        }

        public void ActionGamesComplete()
        {
            ListaBot.RefreshWin();
            ListaBot.SpinButton.interactable = true;
            
            // A rate dialog ends autospin. Otherwise autospin goes on through StartAutoSpin, which
            // spins at once because the spin button was just enabled.
            if (RateUsController.Instance.TryShowRateDialog())
            {
                StopAutoSpin();
            }
            
            if(_isAutoSpin)
                StartAutoSpin();
        }

        private void Spin()
        {
            //count payments
            if (GameModel.Instance._GameState.SoftCurrency < _sazka)
            {
                // Too little soft currency for the bet ends autospin and hands over to NoCash
                // before any state changes, so nothing is charged.
                StopAutoSpin();
                BonusControllerScript.Instance.NoCash();
                return;
            }
            _isSpinning = true;
            // The outcome must be written into the landing items before the tweens start, since
            // those items come into view when the reels stop.
            OsefujVyhry();
            StatsScript.Instance.SpinClicked();
            PaymentsScript.Instance.AddSoftCurrency(-_sazka);
            //add xp
            ProfileScript.Instance.AddExperience(ProfileScript.Instance.GetRewardExperienceByBet(_sazka), "Levels/Multiplay81");

            RefreshButtons();

            SoundManager.PlaySFX(Valec4, SoundModel.Instance.ValecSpining);
            // Each reel first drops (count - 4) item heights plus a 20-unit overshoot, easing in.
            // Then the stop callback runs and a 0.12 s linear move brings it back up to the exact
            // stop. Example for reel 1: 5 * 106 + 20 = 550 units in 0.45 s, then up 20.
            int overshoot = 20;
            sequence1 = DOTween.Sequence();
            sequence1.SetId(TweensId);
            sequence1.Append(Valec1.transform.DOLocalMoveY(Valec1.transform.localPosition.y - (_pocetVoValci1 - 4) * _itemHeight - overshoot, _pocetVoValci1 * 0.05f).SetEase(Ease.InSine));
            sequence1.AppendCallback(() => SpinValecSequenceComplete(Valec1));
            sequence1.Append(Valec1.transform.DOLocalMoveY(Valec1.transform.localPosition.y - (_pocetVoValci1 - 4) * _itemHeight, 0.12f).SetEase(Ease.Linear));
            sequence2 = DOTween.Sequence();
            sequence2.SetId(TweensId);
            sequence2.Append(Valec2.transform.DOLocalMoveY(Valec2.transform.localPosition.y - (_pocetVoValci2 - 4) * _itemHeight - overshoot, _pocetVoValci2 * 0.05f).SetEase(Ease.InSine));
            sequence2.AppendCallback(() => SpinValecSequenceComplete(Valec2));
            sequence2.Append(Valec2.transform.DOLocalMoveY(Valec2.transform.localPosition.y - (_pocetVoValci2 - 4) * _itemHeight, 0.12f).SetEase(Ease.Linear));
            sequence3 = DOTween.Sequence();
            sequence3.SetId(TweensId);
            sequence3.Append(Valec3.transform.DOLocalMoveY(Valec3.transform.localPosition.y - (_pocetVoValci3 - 4) * _itemHeight - overshoot, _pocetVoValci3 * 0.05f).SetEase(Ease.InSine));
            sequence3.AppendCallback(() => SpinValecSequenceComplete(Valec3));
            sequence3.Append(Valec3.transform.DOLocalMoveY(Valec3.transform.localPosition.y - (_pocetVoValci3 - 4) * _itemHeight, 0.12f).SetEase(Ease.Linear));
            sequence4 = DOTween.Sequence();
            sequence4.SetId(TweensId);
            sequence4.Append(Valec4.transform.DOLocalMoveY(Valec4.transform.localPosition.y - (_pocetVoValci4 - 4) * _itemHeight - overshoot, _pocetVoValci4 * 0.05f).SetEase(Ease.InSine));
            sequence4.AppendCallback(() => SpinValecSequenceComplete(Valec4));
            sequence4.Append(Valec4.transform.DOLocalMoveY(Valec4.transform.localPosition.y - (_pocetVoValci4 - 4) * _itemHeight, 0.12f).SetEase(Ease.Linear));
            // Only the longest reel's sequence ends the spin; it also ends last after a skip,
            // because its jump target is furthest from its end.
            sequence4.OnComplete(OnSpinComplete);
            
        }

        /// <summary>
        /// Each reel's stop callback swaps the spin sound for a stop sound. It adds a joker sound
        /// when symbol 8 is among that reel's three outcome symbols, which sit at indices 3r to
        /// 3r+2 for reel r counted from 0.
        /// </summary>
        private void SpinValecSequenceComplete(GameObject valec)
        {
            SoundManager.StopSFXObject(valec);
            SoundManager.PlaySFX(valec, SoundModel.Instance.ValecStop);
            if (valec == Valec1)
            {
                if (LastPrototype.SymbolTypes[0] == 8 ||
                    LastPrototype.SymbolTypes[1] == 8 ||
                    LastPrototype.SymbolTypes[2] == 8)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.MultiplayPadolJokerLine1);
                }
            }
            if (valec == Valec2)
            {
                if (LastPrototype.SymbolTypes[3] == 8 ||
                    LastPrototype.SymbolTypes[4] == 8 ||
                    LastPrototype.SymbolTypes[5] == 8)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.MultiplayPadolJokerLine2);
                }
            }
            if (valec == Valec3)
            {
                if (LastPrototype.SymbolTypes[6] == 8 ||
                    LastPrototype.SymbolTypes[7] == 8 ||
                    LastPrototype.SymbolTypes[8] == 8)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.MultiplayPadolJokerLine3);
                }
            }
            if (valec == Valec4)
            {
                if (LastPrototype.SymbolTypes[9] == 8 ||
                    LastPrototype.SymbolTypes[10] == 8 ||
                    LastPrototype.SymbolTypes[11] == 8)
                {
                    SoundManager.PlaySFX(valec, SoundModel.Instance.MultiplayPadolJokerLine4);
                }
            }
        }

        private void OnSpinComplete()
        {
            //refresh valec
            for (var i = _valec1Items.Count - 5; i >= 0; i--)
            {
                // After the drop, the four top items of each reel fill the slots that indices 0 to
                // 3 held before, so every item below them, indices 0 to Count-5, goes back to the
                // pool. Example: a reel of 9 keeps indices 5 to 8, which become 0 to 3.
                _valec1Items[i].GetComponent<Assets.External_Assets.Utils.pool.gameObject.PoolableItemGO>()._destroy();
                _valec1Items.RemoveAt(i);
            }
            for (var i = _valec2Items.Count - 5; i >= 0; i--)
            {
                _valec2Items[i].GetComponent<Assets.External_Assets.Utils.pool.gameObject.PoolableItemGO>()._destroy();
                _valec2Items.RemoveAt(i);
            }
            for (var i = _valec3Items.Count - 5; i >= 0; i--)
            {
                _valec3Items[i].GetComponent<Assets.External_Assets.Utils.pool.gameObject.PoolableItemGO>()._destroy();
                _valec3Items.RemoveAt(i);
            }
            for (var i = _valec4Items.Count - 5; i >= 0; i--)
            {
                _valec4Items[i].GetComponent<Assets.External_Assets.Utils.pool.gameObject.PoolableItemGO>()._destroy();
                _valec4Items.RemoveAt(i);
            }

            // The refill adds count - 4 items above the kept four, so each reel is back to its
            // full count with fresh filler for the next drop.
            NaplnValce(false);

            // Scoring runs only after the trim, because the paylines read indices 0 to 2, which
            // now hold the outcome.
            SpocitajVyhru();

            _isSpinning = false;
            RefreshButtons();
        }

        /// <summary>
        /// Returns every item of all reels to the pool and resets the placement heights, leaving
        /// empty reels; only the debug fill calls it.
        /// </summary>
        private void VymazValce()
        {
            _valec1LastPosition = 0;
            _valec2LastPosition = 0;
            _valec3LastPosition = 0;
            _valec4LastPosition = 0;
            for (var i = _valec1Items.Count - 1; i >= 0; i--)
            {
                _valec1Items[i].GetComponent<Assets.External_Assets.Utils.pool.gameObject.PoolableItemGO>()._destroy();
                _valec1Items.RemoveAt(i);
            }
            for (var i = _valec2Items.Count - 1; i >= 0; i--)
            {
                _valec2Items[i].GetComponent<Assets.External_Assets.Utils.pool.gameObject.PoolableItemGO>()._destroy();
                _valec2Items.RemoveAt(i);
            }
            for (var i = _valec3Items.Count - 1; i >= 0; i--)
            {
                _valec3Items[i].GetComponent<Assets.External_Assets.Utils.pool.gameObject.PoolableItemGO>()._destroy();
                _valec3Items.RemoveAt(i);
            }
            for (var i = _valec4Items.Count - 1; i >= 0; i--)
            {
                _valec4Items[i].GetComponent<Assets.External_Assets.Utils.pool.gameObject.PoolableItemGO>()._destroy();
                _valec4Items.RemoveAt(i);
            }
        }
        
        /// <summary>
        /// Generator fill: three items per reel, each reel rebuilt from y 0. The change chance is
        /// 80 to 89 percent, since Random.Range with ints excludes the upper bound, and the run of
        /// types starts from 7.
        /// </summary>
        private void NaplnValceDebug()
        {
            VymazValce();
            _prewRandomType = 7;
            int pocetPridanych = 3;
            int pravdepodoobnostZmeny = Random.Range(80, 90);
            for (var i = 0; i < pocetPridanych; i++)
            {
                var valecItem = Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject("ValecItems/Multiplay81ValecItem").gameObject;
                valecItem.transform.SetParent(Valec1.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                _valec1LastPosition += _itemHeight;
                valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec1Items, pravdepodoobnostZmeny));
                _valec1Items.Add(valecItem);
            }
            for (var i = 0; i < pocetPridanych; i++)
            {
                var valecItem = Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject("ValecItems/Multiplay81ValecItem").gameObject;
                valecItem.transform.SetParent(Valec2.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                _valec2LastPosition += _itemHeight;
                valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec2Items, pravdepodoobnostZmeny));
                _valec2Items.Add(valecItem);
            }
            for (var i = 0; i < pocetPridanych; i++)
            {
                var valecItem = Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject("ValecItems/Multiplay81ValecItem").gameObject;
                valecItem.transform.SetParent(Valec3.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                _valec3LastPosition += _itemHeight;
                valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec3Items, pravdepodoobnostZmeny));
                _valec3Items.Add(valecItem);
            }
            for (var i = 0; i < pocetPridanych; i++)
            {
                var valecItem = Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject("ValecItems/Multiplay81ValecItem").gameObject;
                valecItem.transform.SetParent(Valec4.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                _valec4LastPosition += _itemHeight;
                valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec4Items, pravdepodoobnostZmeny));
                _valec4Items.Add(valecItem);
            }
        }

        /// <summary>
        /// With doplna true it builds full reels for Init; with false it adds count - 4 items on
        /// top after a spin trim. Each new item goes on at the reel's last placement height and
        /// gets a filler type drawn against the items already in that reel.
        /// </summary>
        private void NaplnValce(bool doplna = true)
        {
            if (doplna)
            {
                for (var i = 0; i < _pocetVoValci1; i++)
                {
                    var valecItem =
                        Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject(
                            "ValecItems/Multiplay81ValecItem").gameObject;
                    valecItem.transform.SetParent(Valec1.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                    // Scale is set to 1 on every object taken from the pool, whatever it held
                    // before.
                    valecItem.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                    _valec1LastPosition += _itemHeight;
                    valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec1Items));
                    _valec1Items.Add(valecItem);
                }

                for (var i = 0; i < _pocetVoValci2; i++)
                {
                    var valecItem =
                        Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject(
                            "ValecItems/Multiplay81ValecItem").gameObject;
                    valecItem.transform.SetParent(Valec2.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                    valecItem.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                    _valec2LastPosition += _itemHeight;
                    valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec2Items));
                    _valec2Items.Add(valecItem);
                }

                for (var i = 0; i < _pocetVoValci3; i++)
                {
                    var valecItem =
                        Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject(
                            "ValecItems/Multiplay81ValecItem").gameObject;
                    valecItem.transform.SetParent(Valec3.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                    valecItem.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                    _valec3LastPosition += _itemHeight;
                    valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec3Items));
                    _valec3Items.Add(valecItem);
                }

                for (var i = 0; i < _pocetVoValci4; i++)
                {
                    var valecItem =
                        Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject(
                            "ValecItems/Multiplay81ValecItem").gameObject;
                    valecItem.transform.SetParent(Valec4.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                    valecItem.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                    _valec4LastPosition += _itemHeight;
                    valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec4Items));
                    _valec4Items.Add(valecItem);
                }
            }
            else
            {
                for (var i = 0; i < _pocetVoValci1 - 4; i++)
                {
                    var valecItem =
                        Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject(
                            "ValecItems/Multiplay81ValecItem").gameObject;
                    valecItem.transform.SetParent(Valec1.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                    valecItem.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                    _valec1LastPosition += _itemHeight;
                    valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec1Items));
                    _valec1Items.Add(valecItem);
                }
                for (var i = 0; i < _pocetVoValci2 - 4; i++)
                {
                    var valecItem =
                        Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject(
                            "ValecItems/Multiplay81ValecItem").gameObject;
                    valecItem.transform.SetParent(Valec2.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                    valecItem.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                    _valec2LastPosition += _itemHeight;
                    valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec2Items));
                    _valec2Items.Add(valecItem);
                }

                for (var i = 0; i < _pocetVoValci3 - 4; i++)
                {
                    var valecItem =
                        Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject(
                            "ValecItems/Multiplay81ValecItem").gameObject;
                    valecItem.transform.SetParent(Valec3.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                    valecItem.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                    _valec3LastPosition += _itemHeight;
                    valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec3Items));
                    _valec3Items.Add(valecItem);
                }

                for (var i = 0; i < _pocetVoValci4 - 4; i++)
                {
                    var valecItem =
                        Assets.External_Assets.Utils.pool.gameObject.ObjectFactoryGO._getNewObject(
                            "ValecItems/Multiplay81ValecItem").gameObject;
                    valecItem.transform.SetParent(Valec4.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                    valecItem.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
                    _valec4LastPosition += _itemHeight;
                    valecItem.GetComponent<Multiplay81ValecItemScript>().SetType(GetRandomSelectedType(_valec4Items));
                    _valec4Items.Add(valecItem);
                }
            }
        }

        /// <summary>
        /// Takes the outcome for this bet from BrainScript, records it in the stats, and writes its
        /// twelve symbols in reel order into items Count-4 to Count-2 of each reel. Those three
        /// items land on rows 0 to 2 after the drop; item Count-1 above them keeps its filler.
        /// </summary>
        private void OsefujVyhry()
        {
            var prototype = BrainScript.Instance.GetWinPrototypeVoByBet(_sazka, "Levels/Multiplay81") as WinPrototypeVo;
            StatsScript.Instance.AddBetWinStatVO(_sazka, prototype);

            _valec1Items[_valec1Items.Count - 4].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[0]);
            _valec1Items[_valec1Items.Count - 3].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[1]);
            _valec1Items[_valec1Items.Count - 2].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[2]);
            _valec2Items[_valec2Items.Count - 4].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[3]);
            _valec2Items[_valec2Items.Count - 3].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[4]);
            _valec2Items[_valec2Items.Count - 2].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[5]);
            _valec3Items[_valec3Items.Count - 4].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[6]);
            _valec3Items[_valec3Items.Count - 3].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[7]);
            _valec3Items[_valec3Items.Count - 2].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[8]);
            _valec4Items[_valec4Items.Count - 4].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[9]);
            _valec4Items[_valec4Items.Count - 3].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[10]);
            _valec4Items[_valec4Items.Count - 2].GetComponent<Multiplay81ValecItemScript>()
                .SetType(prototype.SymbolTypes[11]);
            LastPrototype = prototype;
        }

        private int GetRandomType()
        {
            // Random.Range with ints excludes the upper bound, so this yields 1 to 8, where 8 is
            // the joker that the paylines treat as wild.
            return Random.Range(1, 9);
        }
        
        private int GetRandomFruitType()
        {
            // Yields 1 to 6, leaving out both 7 and the joker 8.
            return Random.Range(1, 7);
        }

        /// <summary>
        /// With chance pravdepodobnostZmeny percent a new random type is drawn; otherwise the
        /// previous type repeats. A joker is replaced by a type from 1 to 6 when the reel already
        /// holds a joker, so filling never adds a joker to a reel that has one. The default of 50
        /// is a coin flip between repeating and redrawing.
        /// </summary>
        private int GetRandomSelectedType(List<GameObject> valecItems, int pravdepodobnostZmeny = 50)
        {
            int result = _prewRandomType;
            if (Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                result = GetRandomType();
            }

            var repeat = true; 
            while (repeat && result == 8)
            {
                repeat = false;
                foreach (var item in valecItems)
                {
                    if (item.GetComponent<Multiplay81ValecItemScript>()._type == 8)
                    {
                        repeat = true;
                        result = GetRandomFruitType();
                    }
                }
            }
            _prewRandomType = result;
            return result;
        }

        /// <summary>
        /// _isCountingWin is set first, so clicks during the display speed it up instead of
        /// spinning. Each line pays (int)(bet * multiplier), truncated per line. Example: bet 10
        /// with line multipliers 1 and 5 gives a total win of 60 and a total multiplier of 6.
        /// </summary>
        private void SpocitajVyhru()
        {
            _isCountingWin = true;
            //find win lines
            _vyherneKombinacie = new List<Multiplay81WinLineVo>();
            SpocitajLines();
            RecountMultipliers();
            
            _totalWin = 0;
            _totalWinMultiplier = 0;
            foreach (var line in _vyherneKombinacie)
            {
                _totalWin += (int)(_sazka * line._betWinMultiplier);
                _totalWinMultiplier += line._betWinMultiplier;
            }
            
            // A win hides the bet controls and shows the risk button. Under autospin the button
            // keeps its autospin state instead of switching to collect.
            if (_totalWin > 0)
            {
                _isWin = true;
                    
                if(!_isAutoSpin)
                    ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
                
                ListaBot.RiskButton.gameObject.SetActive(true);
                ListaBot.BetPanel.SetActive(false);
                ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                ListaBot.SazkaMinusButton.gameObject.SetActive(false);


                
            }

            // A big win shakes the engine's object for 1.5 s, starts falling coins at 0.15 s and
            // opens BigWinPopup at 0.3 s. It delays the line display to 2.6 s. The sequence
            // carries TweensId, so it is paused and killed with the rest.
            if (_totalWinMultiplier >= ProfileScript.BIG_WIN_MULTIPLIER_MIN)
            {
                var blinkSequence = DOTween.Sequence();
                blinkSequence.SetId(TweensId);
                blinkSequence.Insert(0, this.gameObject.transform.DOShakePosition(1.5f, new Vector3(3, 3, 0), 16, 90, false));
                blinkSequence.InsertCallback(0.15f, () =>
                {
                    EffectHelper.Instance.ShowParticlesCoinsFall();
                });
                blinkSequence.InsertCallback(0.3f, () =>
                {
                    ScreenHolder.Instance.ShowScreen("BigWinPopup");
                });
                blinkSequence.InsertCallback(2.6f, () =>
                {
                    ZobrazVyherneKombinacie();
                });
            }
            else
            {
                ZobrazVyherneKombinacie();
            }

        }

        /// <summary>
        /// First pass, 4-reel lines: the line symbol is the first non-joker on the line, or reel
        /// 4's type when reels 1 to 3 are jokers, and each item must equal it or be a joker.
        /// Example: 8,3,8,3 gives symbol 3 and wins; 3,3,5,3 fails at reel 3.
        /// </summary>
        private void SpocitajLines()
        {
            //full lines
            for (int i = 0; i < linesList.Count; i++)
            {
                var item1 = _valec1Items[linesList[i].Path[0]].GetComponent<Multiplay81ValecItemScript>();
                var item2 = _valec2Items[linesList[i].Path[1]].GetComponent<Multiplay81ValecItemScript>();
                var item3 = _valec3Items[linesList[i].Path[2]].GetComponent<Multiplay81ValecItemScript>();
                var item4 = _valec4Items[linesList[i].Path[3]].GetComponent<Multiplay81ValecItemScript>();
                int symbol = 0;
                Multiplay81WinLineVo newWinline = new Multiplay81WinLineVo();

                if (item1._type != 8)
                {
                    symbol = item1._type;
                }
                else if (item2._type != 8)
                {
                    symbol = item2._type;
                }
                else if (item3._type != 8)
                {
                    symbol = item3._type;
                }
                else
                {
                    symbol = item4._type;
                }
                if(item1._type == symbol || item1._type == 8)
                    if(item2._type == symbol || item2._type == 8)
                        if(item3._type == symbol || item3._type == 8)
                            if (item4._type == symbol || item4._type == 8)
                            {
                                newWinline._lineNumber = i;
                                newWinline._items.Add(item1);
                                newWinline._items.Add(item2);
                                newWinline._items.Add(item3);
                                newWinline._items.Add(item4);
                                newWinline._symbolType = symbol;

                                _vyherneKombinacie.Add(newWinline);
                            }
            }
            //shorter lines
            for (int i = 0; i < linesList.Count; i++)
            {
                // Second pass: lines that match on reels 1 to 3 only. Lines that are full are
                // skipped again, so no line counts at both lengths, and all-joker lines leave
                // symbol 0 and are skipped too. Each short win goes through AddWinLineToList.
                var item1 = _valec1Items[linesList[i].Path[0]].GetComponent<Multiplay81ValecItemScript>();
                var item2 = _valec2Items[linesList[i].Path[1]].GetComponent<Multiplay81ValecItemScript>();
                var item3 = _valec3Items[linesList[i].Path[2]].GetComponent<Multiplay81ValecItemScript>();
                var item4 = _valec4Items[linesList[i].Path[3]].GetComponent<Multiplay81ValecItemScript>();
                int symbol = 0;
                Multiplay81WinLineVo newWinline = new Multiplay81WinLineVo();

                if (item1._type != 8)
                {
                    symbol = item1._type;
                }
                else if (item2._type != 8)
                {
                    symbol = item2._type;
                }
                else if (item3._type != 8)
                {
                    symbol = item3._type;
                }
                else if (item4._type != 8)
                {
                    symbol = item4._type;
                }

                //vypusti plne
                if (item1._type == symbol || item1._type == 8)
                    if (item2._type == symbol || item2._type == 8)
                        if (item3._type == symbol || item3._type == 8)
                            if (item4._type == symbol || item4._type == 8)
                                continue;

                if (item1._type == symbol || item1._type == 8)
                    if (item2._type == symbol || item2._type == 8)
                        if (item3._type == symbol || item3._type == 8)
                        {
                            newWinline._lineNumber = i;
                            newWinline._items.Add(item1);
                            newWinline._items.Add(item2);
                            newWinline._items.Add(item3);
                            newWinline._symbolType = symbol;

                            AddWinLineToList(newWinline);
                        }
            }
            // Sorting by line number makes the display follow the line table rather than the order
            // of the two passes.
            _vyherneKombinacie.Sort((x, y) => x._lineNumber.CompareTo(y._lineNumber));
        }

        /// <summary>
        /// Only 3-item lines are checked: if a stored line already uses the same three items in
        /// order, the new one is dropped. The three lines that differ only on reel 4 share those
        /// items, so a short win pays once, and not at all when a full line starts with them.
        /// </summary>
        private void AddWinLineToList(Multiplay81WinLineVo winline)
        {
            if (winline._items.Count == 3)
            {
                foreach (var win in _vyherneKombinacie)
                {
                    if (win._items[0] == winline._items[0] &&
                        win._items[1] == winline._items[1] &&
                        win._items[2] == winline._items[2])
                    {
                        return;
                    }
                }
            }
            
            _vyherneKombinacie.Add(winline);
        }

        /// <summary>
        /// Each joker on a winning line doubles its multiplier: one joker gives 2, two give 4 and
        /// three give 8. The payout multiplier is then set from the symbol and the line length.
        /// </summary>
        private void RecountMultipliers()
        {
            foreach (var win in _vyherneKombinacie)
            {
                win._jokerMultiplier = 1;
                foreach (var item in win._items)
                {
                    if (item._type == 8)
                    {
                        win._jokerMultiplier *= 2;
                    }
                }
                CountBetMultiplierInWinline(win);
            }
        }

        /// <summary>
        /// Schedules one AnimateWinLine call per winning line, starting at 0.2 s, each spaced by 1
        /// s, plus 1.8 s for a joker line, plus an extra by symbol and length; then the completion.
        /// Example: one 3-item line of 7 with a joker ends at 0.2 + 1 + 1.8 + 2.1 = 5.1 s. Without
        /// lines, completion runs at 0.2 s.
        /// </summary>
        private void ZobrazVyherneKombinacie()
        {
            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId(TweensId);
            var longAnimDuration = 0.2f;
            for (int i = 0; i < _vyherneKombinacie.Count; i++)
            {
                // The loop index is copied so each callback keeps its own line number.
                var lineNumber = i;
                _winAnimationSequence.InsertCallback(longAnimDuration, () =>
                {
                    AnimateWinLine(lineNumber);
                });
                longAnimDuration += 1f;
                if (_vyherneKombinacie[i]._jokerMultiplier > 1)
                {
                    longAnimDuration += 1.8f;
                }

                if (_vyherneKombinacie[i]._items.Count == 3)
                {
                    switch (_vyherneKombinacie[i]._symbolType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            longAnimDuration += 0.6f;
                            break;
                        case 5:
                        case 6:
                            longAnimDuration += 0.6f;
                            break;
                        case 7:
                            longAnimDuration += 2.1f;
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
                            longAnimDuration += 1.2f;
                            break;
                        case 5:
                        case 6:
                            longAnimDuration += 1.6f;
                            break;
                        case 7:
                            longAnimDuration += 2.1f;
                            break;
                    }
                }
            }
            _winAnimationSequence.InsertCallback(longAnimDuration, () =>
            {
                ZobrazVyherneKombinacieComplete();
            });
        }

        /// <summary>
        /// Clears the previous highlight, then plays each item of the line with its position and
        /// the line length. While counting, the line's payout is added to the shown win, so the
        /// amount rises line by line to the total.
        /// </summary>
        private void AnimateWinLine(int lineNumber)
        {
            ClearWinlines();
            var winLine = _vyherneKombinacie[lineNumber];
            for (int j = 0; j < winLine._items.Count; j++)
            {
                winLine._items[j].Animate(winLine._symbolType, (int)winLine._jokerMultiplier, j, winLine._items.Count);
            }

            if (_isCountingWin)
            {
                _vyhra += (int)(_sazka * winLine._betWinMultiplier);
                ListaBot.RefreshWin(true, 0.4f);
            }
        }
        
        /// <summary>
        /// Base payouts per bet: symbols 1 to 4 pay 1 for three and 2 for four, 5 and 6 pay 2 and
        /// 4, and 7 pays 5 and 10, each times the joker multiplier. Any other symbol leaves the
        /// multiplier at 1. Example: 7, 8, 7 on three reels gives 5 * 2 = 10.
        /// </summary>
        private void CountBetMultiplierInWinline(Multiplay81WinLineVo winline)
        {
            float win = 1;
            switch (winline._symbolType)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    if (winline._items.Count == 3)
                    {
                        win = 1 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        win = 2 * winline._jokerMultiplier;
                    }
                    break;
                case 5:
                case 6:
                    if (winline._items.Count == 3)
                    {
                        win = 2 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        win = 4 * winline._jokerMultiplier;
                    }
                    break;
                case 7:
                    if (winline._items.Count == 3)
                    {
                        win = 5 * winline._jokerMultiplier;
                    }
                    else if (winline._items.Count == 4)
                    {
                        win = 10 * winline._jokerMultiplier;
                    }
                    break;
                case 8: //joker nema byt tu.
                    break;
            }

            winline._betWinMultiplier = win;
        }

        /// <summary>
        /// Runs after the last line. A pending level up ends autospin and shows its popup. A win
        /// makes the risk button blink with a collect-or-gamble sound. With 100 or less soft
        /// currency, the ads button decides whether to show.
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
                    SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
                    ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
                }

                if (GameModel.Instance._GameState.SoftCurrency <= 100)
                {
                    AdsButtonScript.Instance.DecideShowButton(true);
                }
            }
            
            // _isCountingWin must be false before ClearWinlines, so the rows are re-enabled, and
            // the time scale goes back to 1 after any speed-up. Under autospin the click that
            // follows collects a win or spins.
            _isCountingWin = false;
            Time.timeScale = 1;
            ZobrazVyherneKombinacieFinalClear();
            if (_isAutoSpin)
            {
                SpinButtonClick();
            }
        }

        private void ZobrazVyherneKombinacieFinalClear()
        {
            ClearWinlines();
        }

        /// <summary>
        /// Stops the animation of every stored line's items and hides the highlight line. It also
        /// sets rows 0 to 2 of each reel disabled while counting and enabled otherwise.
        /// </summary>
        private void ClearWinlines()
        {
            foreach (var line in _vyherneKombinacie)
            {
                foreach (var item in line._items)
                {
                    item.StopAnimation();
                }
            }
            foreach (var valec in _valce)
            {
                for (int i = 0; i < 3; i++)
                {
                    valec[i].GetComponent<Multiplay81ValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
            HighlightLine.SetVisible(false);
        }

        /// <summary>
        /// Hands the bet list to ListaBot for the max bet and refreshes the buttons afterwards.
        /// </summary>
        public void SetMaxBet()
        {
            ListaBot.SetMaxBet(_sazkyList);
            RefreshButtons();
        }

        /// <summary>
        /// Only marks a level up; the popup waits until the line display ends.
        /// </summary>
        public void SetLevelUp()
        {
            _isLevelUp = true;
        }

        #region Generator of prototypes

        /// <summary>
        /// Each round fills three fresh rows per reel, scores them exactly as in play and stores
        /// the outcome. The collected prototypes are then written to binary files and logged for
        /// this level.
        /// </summary>
        private void Generuj()
        {
            for (int i = 0; i < 100000; i++)
            {
                NaplnValceDebug();
                _vyherneKombinacie = new List<Multiplay81WinLineVo>();
                SpocitajLines();
                RecountMultipliers();

                VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId("Levels/Multiplay81");
            WinPrototypes.Instance.Logguj("Levels/Multiplay81");
        }

        /// <summary>
        /// An outcome with any all-joker line (symbol 8) is discarded. Otherwise all items of each
        /// reel are stored in reel order, three per reel, matching the layout OsefujVyhry reads
        /// back, index 3r + row.
        /// </summary>
        private void VygenerujPrototype()
        {
            WinPrototypeVo prototypeVo = new WinPrototypeVo();
            prototypeVo.BetWinMultiplier = 0;
            // IsWin is true when any line wins, and BetWinMultiplier sums all line multipliers.
            prototypeVo.IsWin = _vyherneKombinacie.Count >= 1;
            foreach (var win in _vyherneKombinacie)
            {
                prototypeVo.BetWinMultiplier += win._betWinMultiplier;
                if (win._symbolType == 8)
                {
                    return;
                }
            }
            for (int i = 0; i < _valce.Count; i++)
            {
                for (int j = 0; j < _valce[i].Count; j++)
                {
                    prototypeVo.SymbolTypes.Add(_valce[i][j].GetComponent<Multiplay81ValecItemScript>()._type);
                }
            }

            WinPrototypes.Instance.AddPrototype(prototypeVo, "Levels/Multiplay81");
        }

        #endregion
        
        #region TweenRegion
        
        /// <summary>
        /// Every sequence in this engine carries this id, so the lifecycle methods below pause,
        /// resume and kill them together.
        /// </summary>
        public const string TweensId = "MultiplayTweensId";
        /// <summary>
        /// Kills all tweens with TweensId so none of their callbacks run on a destroyed engine,
        /// then ends the slot stats session started in Init.
        /// </summary>
        private void OnDestroy()
        {
            DOTween.Kill(TweensId);
            StatsScript.Instance.SlotPlayEnd();
        }

        /// <summary>
        /// Disabling and enabling both toggle the pause of the engine's tweens, so reels and line
        /// display freeze while the object is inactive; this relies on the two calls alternating.
        /// </summary>
        private void OnDisable()
        {
            DOTween.TogglePause(TweensId);
        }

        private void OnEnable()
        {
            DOTween.TogglePause(TweensId);
        }
        #endregion
    }
}
