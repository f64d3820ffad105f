/*
 * Runs a five-reel, three-row slot level. Each reel is a strip of pooled symbol objects that
 * DOTween sequences move down. Before each spin, the symbols that will land in view are
 * overwritten from a win prototype chosen by bet. Init picks the bet, wires the bottom-bar buttons
 * and fills the strips; SpinButtonClick then starts Spin, fast-forwards running reels, speeds up
 * the win display, or passes a pending win to ListaBot. When reel 5 stops, OnSpinComplete trims
 * and refills every strip and SpocitajVyhru scores the scatter and five fixed paylines, then shows
 * the winning lines one by one. The flags _isSpinning, _isCountingWin, _isWin and _isAutoSpin gate
 * the handlers, and every tween carries TweensId so the whole set can be paused or killed
 * together.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils.pool.gameObject;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.app.model;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.sizzling
{
    public class SizzlingEngine : MonoBehaviour, ILevelEngine
    {
        /// <summary>
        /// Compile-time switch: when set, Generuj builds the win data as the level starts, so
        /// prototypes are only built when it is switched on.
        /// </summary>
        public const bool IS_GENERATOR_MODE = false;

        /// <summary>
        /// Reel containers; a spin moves these transforms down in local Y while the symbol objects
        /// keep their places inside them.
        /// </summary>
        public GameObject Valec1;
        public GameObject Valec2;
        public GameObject Valec3;
        public GameObject Valec4;
        public GameObject Valec5;

        /// <summary>
        /// Draws the payline polyline for the win being shown; AnimateWinLine sets its _path before
        /// DrawLines, and ClearWinlines hides it.
        /// </summary>
        public HighlightLine HighlightLine;

        public ListaBotScript ListaBot { get; set; }
        public Button MenuButton { get; set; }
        public Button BackButton { get; set; }

        /// <summary>
        /// _sazka is the current bet and is always taken from _sazkyList; _vyhra is raised win by
        /// win in AnimateWinLine; _totalWin and _totalWinMultiplier are the sums SpocitajVyhru
        /// computes for the last spin.
        /// </summary>
        public int _sazka { get; set; }
        public int _vyhra { get; set; }
        public int _totalWin { get; set; }
        public float _totalWinMultiplier { get; set; }
        /// <summary>
        /// When true, a finished win display or a collected win chains straight into the next
        /// SpinButtonClick.
        /// </summary>
        public bool _isAutoSpin { get; set; }

        /// <summary>
        /// Bet ladder from the profile; bet stepping and button state work on indices into it,
        /// bounded by the index of the level's MaxBet.
        /// </summary>
        private List<int> _sazkyList;

        /// <summary>
        /// Local Y for the next symbol added to each reel; it grows by _itemHeight per symbol
        /// across spins, and only VymazValce sets it back to 0.
        /// </summary>
        private int _valec1LastPosition;
        private int _valec2LastPosition;
        private int _valec3LastPosition;
        private int _valec4LastPosition;
        private int _valec5LastPosition;

        /// <summary>
        /// The five strips in reel order, built in Init; used wherever all reels are walked, such
        /// as the row enable pass and the prototype export.
        /// </summary>
        private List<List<GameObject>> _valce;

        /// <summary>
        /// Symbol strips per reel, index 0 at the lowest local Y. After each spin the first three
        /// entries are rows 0 to 2, the cells that paylines and the scatter read.
        /// </summary>
        private List<GameObject> _valec1Items = new List<GameObject>();
        private List<GameObject> _valec2Items = new List<GameObject>();
        private List<GameObject> _valec3Items = new List<GameObject>();
        private List<GameObject> _valec4Items = new List<GameObject>();
        private List<GameObject> _valec5Items = new List<GameObject>();

        /// <summary>
        /// Symbols added per reel on a full fill. Each reel is six longer than the one before, so
        /// it travels further and stops later: reel 1 moves (9-4)*110 = 550 units in 0.45 s, reel 5
        /// moves 29*110 = 3190 units in 1.65 s.
        /// </summary>
        private int _pocetVoValci1 = 9;
        private int _pocetVoValci2 = 15;
        private int _pocetVoValci3 = 21;
        private int _pocetVoValci4 = 27;
        private int _pocetVoValci5 = 33;

        /// <summary>
        /// Cell size in local units; the height is the reel step and payline row spacing, and the
        /// width sets payline column spacing in AnimateWinLine.
        /// </summary>
        private int _itemWidth = 132;
        private int _itemHeight = 110;

        /// <summary>
        /// _isSpinning spans Spin to OnSpinComplete, _isCountingWin spans SpocitajVyhru to the end
        /// of the win display, _isWin lasts until CollectWin, and _isLevelUp is set by SetLevelUp
        /// and consumed after the next win display.
        /// </summary>
        private bool _isSpinning;
        private bool _isCountingWin;
        private bool _isWin;
        private bool _isLevelUp;

        /// <summary>
        /// The reel sequences are kept so SpinButtonClick can fast-forward them;
        /// _winAnimationSequence schedules the winning lines and is checked to decide when the
        /// display may be sped up.
        /// </summary>
        Sequence sequence1, sequence2, sequence3, sequence4, sequence5;
        Sequence _winAnimationSequence;

        /// <summary>
        /// Wins found by the last scoring pass; replaced by a new list in SpocitajVyhru and
        /// Generuj, then read by the display, clear and prototype steps.
        /// </summary>
        public List<SizzlingWinLineVo> _vyherneKombinacie = new List<SizzlingWinLineVo>();
        /// <summary>
        /// Paylines filled by DefineLines; a winline's _lineNumber indexes this list, and the
        /// scatter uses -1.
        /// </summary>
        List<LineDefinitionVo> linesList = new List<LineDefinitionVo>();

        /// <summary>
        /// Last symbol handed out by GetRandomSelectedType; it is shared by all reels, so a run of
        /// one symbol can carry from the end of one reel's fill into the next.
        /// </summary>
        private int _prewRandomType = 7;

        /// <summary>
        /// Set on every sequence this engine creates, so OnDestroy, OnDisable and OnEnable act on
        /// all of them at once.
        /// </summary>
        public const string TweensId = "SizzlingTweensId";

        private void Awake()
        {
            
        }

        private void Start()
        {
        }

        public void Init()
        {
            _sazkyList = ProfileScript.Instance.BetList;

            // Bet choice order: the saved selected bet if the ladder holds it, else the level's
            // max bet, else the first ladder entry.
            if(_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentSelectedBet) != -1)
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
            

            // The strips are grouped before any scoring or clearing, since those walk _valce.
            _valce = new List<List<GameObject>>()
            {
                _valec1Items,
                _valec2Items,
                _valec3Items,
                _valec4Items,
                _valec5Items
            };

            DefineLines();

            ListaBot.SpinButton.onClick.AddListener(SpinButtonClick);
            ListaBot.SazkaPlusButton.onClick.AddListener(SazkaPlusButtonClick);
            ListaBot.SazkaMinusButton.onClick.AddListener(SazkaMinusButtonClick);
            ListaBot.RiskButton.onClick.AddListener(RiskButtonClick);
            MenuButton.onClick.AddListener(MenuButtonClick);
            BackButton.onClick.AddListener(BackButtonClick);

            StatsScript.Instance.SlotPlayStart();

            // Full fill of 9 to 33 symbols per reel. It must come before the first Spin, because
            // OsefujVyhry writes into items counted back from the end of each strip.
            NaplnValce();

            // Bonus games left over from earlier play put the engine straight into the win state,
            // so the first spin press goes to ListaBot.RecountActionGames instead of Spin.
            if(GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 || GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
            {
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
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0, float.MaxValue, float.MaxValue, Vector3.zero, null, SoundDuckingSetting.DoNotDuck);
            // StopAutoSpin refreshes the buttons without autospin first, so the interactable check
            // below reflects only spinning or a pending win; leaving is also refused while a win
            // is being counted.
            StopAutoSpin();
            if (!BackButton.interactable)
            {
                return;
            }
            if (_isCountingWin)
            {
                return;
            }

            ScreenHolder.Instance.ShowScreen("StartScreen");

            MainContext.Instance.LogEvent("Button - Click", "Ingame - Back");
        }

        /// <summary>
        /// If the spin button is locked, only the flag and button look change; the chain then
        /// starts from the next completion step that checks _isAutoSpin, such as CollectWin,
        /// ActionGamesComplete or ZobrazVyherneKombinacieComplete.
        /// </summary>
        public void StartAutoSpin()
        {
            if (!ListaBot.SpinButton.interactable)
            {
                _isAutoSpin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN);
            }
            else
            {
                _isAutoSpin = true;
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN);
                SpinButtonClick();
            }
        }

        /// <summary>
        /// The button returns to spin or collect depending on whether a win is pending;
        /// RefreshButtons then unlocks the others only when nothing is spinning or pending.
        /// </summary>
        public void StopAutoSpin()
        {
            _isAutoSpin = false;
            if (!_isWin)
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_SPIN);
            }
            else
            {
                ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
            }
            RefreshButtons();
        }

        /// <summary>
        /// Gambling needs a pending win whose count has finished. The risk and spin buttons are
        /// locked and the looping collect-or-gamble sound and blinking stopped before the double-up
        /// popup opens; DoubleUpComplete unlocks spin afterwards.
        /// </summary>
        void RiskButtonClick()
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
                ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;

                ScreenHolder.Instance.ShowScreen("DoubleWinCardsPopup");
            }
        }

        public void MenuButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0, float.MaxValue, float.MaxValue, Vector3.zero, null, SoundDuckingSetting.DoNotDuck);
            ScreenHolder.Instance.ShowScreen("OptionsPopup");
        }

        /// <summary>
        /// Ignored during a spin or a win count. At the first bet it wraps to the level's max bet,
        /// whose value must be in the ladder because its index is used directly.
        /// </summary>
        void SazkaMinusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0, float.MaxValue, float.MaxValue, Vector3.zero, null, SoundDuckingSetting.DoNotDuck);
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
                _sazka = _sazkyList[_sazkyList.IndexOf(_sazka) - 1];
            }

            // Saving the choice lets Init restore it later, provided the value is still in the
            // ladder.
            GameModel.Instance._GameState.CurrentSelectedBet = _sazka;
            GameModel.Instance.Save();

            ListaBot.RefreshBet();
            RefreshButtons();
        }

        /// <summary>
        /// At the max bet's index it wraps to the first entry, otherwise it steps up one. Example:
        /// ladder 10, 20, 50, 100 with max 50 and bet 20 gives 50, and one more press gives 10.
        /// </summary>
        void SazkaPlusButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0, float.MaxValue, float.MaxValue, Vector3.zero, null, SoundDuckingSetting.DoNotDuck);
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
        /// While spinning, autospinning or holding a win, bet, back and menu are locked. Otherwise
        /// plus is open only below the max bet's index and minus only above index 0; bet 20 in
        /// ladder 10, 20, 50 with max 50 opens both.
        /// </summary>
        void RefreshButtons()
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
        /// Five paylines; each path gives, for reels 1 to 5, the strip index 0 to 2 to read, so
        /// {2,1,0,1,2} dips to row 0 on reel 3 and climbs back. The list position is the line
        /// number and picks the highlight colour.
        /// </summary>
        void DefineLines()
        {
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("00aeef"), new List<int>() { 1, 1, 1, 1, 1 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("a186be"), new List<int>() { 2, 2, 2, 2, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("69f04c"), new List<int>() { 0, 0, 0, 0, 0 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ffdf00"), new List<int>() { 2, 1, 0, 1, 2 }));
            linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("ed1c24"), new List<int>() { 0, 1, 2, 1, 0 }));
        }

        /// <summary>
        /// One button with four outcomes chosen by the flags: speed up a running win display,
        /// fast-forward spinning reels, pass a pending win to ListaBot, or start a new spin.
        /// </summary>
        private void SpinButtonClick()
        {
            if (_isCountingWin)
            {
                // The first win is scheduled at 0.2 s, so speeding up starts only once lines are
                // showing; timeScale 3 runs all of Unity's scaled time three times faster until
                // ZobrazVyherneKombinacieComplete sets it back to 1.
                if (_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
                {
                    Time.timeScale = 3f;
                }
                return;
            }

            if (_isSpinning)
            {
                // Each reel jumps to a fixed time before its end, 0.3 s for reel 1 up to 0.7 s for
                // reel 5, so the stops stay staggered and reel 5 still ends last. Reel 1 with 0.57
                // s in total jumps to 0.27 s; a reel already past that point runs on unchanged.
                if (sequence1.Elapsed(true) < sequence1.Duration(true) - 0.3f) sequence1.Goto(sequence1.Duration(true) - 0.3f, true);
                if (sequence2.Elapsed(true) < sequence2.Duration(true) - 0.4f) sequence2.Goto(sequence2.Duration(true) - 0.4f, true);
                if (sequence3.Elapsed(true) < sequence3.Duration(true) - 0.5f) sequence3.Goto(sequence3.Duration(true) - 0.5f, true);
                if (sequence4.Elapsed(true) < sequence4.Duration(true) - 0.6f) sequence4.Goto(sequence4.Duration(true) - 0.6f, true);
                if (sequence5.Elapsed(true) < sequence5.Duration(true) - 0.7f) sequence5.Goto(sequence5.Duration(true) - 0.7f, true);
            }
            else
            {
                if (_isWin)
                {                    
                    ListaBot.RecountActionGames();
                }
                else
                {
                    Spin();
                }
            }
        }

        /// <summary>
        /// Completion hook for the win recount; the only follow-up is collecting the win.
        /// </summary>
        public void RecountActionGamesComplete()
        {
            CollectWin();
        }

        /// <summary>
        /// Clears the win state and restores the buttons; the direct interactable sets for bet plus
        /// and minus are then overridden by RefreshButtons. Afterwards either the bonus games popup
        /// opens, when any bonus counter is above zero, or autospin continues.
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

            if (GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 || GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
            {
                // Spin stays locked while the bonus games popup is open; ActionGamesComplete
                // unlocks it.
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
        /// After the double-up popup the spin button is unlocked and the refreshed win goes through
        /// the same recount as a plain collect.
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

            // If the rate dialog appears, autospin is stopped here, so the check below resumes
            // autospin only when no dialog was shown.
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
        /// With too little currency, autospin stops, the no-cash offer is shown and nothing else
        /// changes. Otherwise the visible outcome is written first, then the bet is charged and
        /// experience granted, and only then do the reels move.
        /// </summary>
        void Spin()
        {
            if(GameModel.Instance._GameState.SoftCurrency < _sazka)
            {
                StopAutoSpin();
                BonusControllerScript.Instance.NoCash();
                return;
            }

            // Writes the prototype's symbols into the items this spin will bring into rows 0 to 2.
            OsefujVyhry();

            // Set before RefreshButtons so bet, back and menu lock for the whole spin.
            _isSpinning = true;

            StatsScript.Instance.SpinClicked();
            PaymentsScript.Instance.AddSoftCurrency(-_sazka);
            ProfileScript.Instance.AddExperience(ProfileScript.Instance.GetRewardExperienceByBet(_sazka), "Levels/Sizzling");

            RefreshButtons();


            // The spinning sound is attached to reel 5's object and is stopped by that reel's stop
            // callback.
            SoundManager.PlaySFX(Valec5, SoundModel.Instance.ValecSpining, false, 0, float.MaxValue, float.MaxValue);
            // Overshoot in local units. Each reel first drops that far past its stop and then
            // settles back up in 0.12 s.
            int overshoot = 20;
            
            // Each reel falls (count-4) cells plus the overshoot with an accelerating ease, plays
            // its stop sound, then settles. Reel 1 starting at y 0 falls to -570 in 0.45 s and
            // settles at -550. Targets use the position at the start of this spin, so the offset
            // from earlier spins accumulates.
            sequence1 = DOTween.Sequence();
            sequence1.SetId<Sequence>(TweensId);

            sequence1.Append(Valec1.transform.DOLocalMoveY(Valec1.transform.localPosition.y - (_pocetVoValci1 - 4) * _itemHeight - overshoot, _pocetVoValci1 * 0.05f)
                .SetEase(Ease.InQuad));
            sequence1.AppendCallback(() =>
            {
                SpinValecSequenceComplete(Valec1);
            });

            sequence1.Append(Valec1.transform.DOLocalMoveY(Valec1.transform.localPosition.y - (_pocetVoValci1 - 4) * _itemHeight, 0.12f)
                .SetEase(Ease.OutQuad));

            sequence2 = DOTween.Sequence();
            sequence2.SetId<Sequence>(TweensId);

            sequence2.Append(Valec2.transform.DOLocalMoveY(Valec2.transform.localPosition.y - (_pocetVoValci2 - 4) * _itemHeight - overshoot, _pocetVoValci2 * 0.05f)
                .SetEase(Ease.InQuad));
            sequence2.AppendCallback(() =>
            {
                SpinValecSequenceComplete(Valec2);
            });

            sequence2.Append(Valec2.transform.DOLocalMoveY(Valec2.transform.localPosition.y - (_pocetVoValci2 - 4) * _itemHeight, 0.12f)
                .SetEase(Ease.OutQuad));

            sequence3 = DOTween.Sequence();
            sequence3.SetId<Sequence>(TweensId);

            sequence3.Append(Valec3.transform.DOLocalMoveY(Valec3.transform.localPosition.y - (_pocetVoValci3 - 4) * _itemHeight - overshoot, _pocetVoValci3 * 0.05f)
                .SetEase(Ease.InQuad));
            sequence3.AppendCallback(() =>
            {
                SpinValecSequenceComplete(Valec3);
            });

            sequence3.Append(Valec3.transform.DOLocalMoveY(Valec3.transform.localPosition.y - (_pocetVoValci3 - 4) * _itemHeight, 0.12f)
                .SetEase(Ease.OutQuad));

            sequence4 = DOTween.Sequence();
            sequence4.SetId<Sequence>(TweensId);

            sequence4.Append(Valec4.transform.DOLocalMoveY(Valec4.transform.localPosition.y - (_pocetVoValci4 - 4) * _itemHeight - overshoot, _pocetVoValci4 * 0.05f)
                .SetEase(Ease.InQuad));
            sequence4.AppendCallback(() =>
            {
                SpinValecSequenceComplete(Valec4);
            });

            sequence4.Append(Valec4.transform.DOLocalMoveY(Valec4.transform.localPosition.y - (_pocetVoValci4 - 4) * _itemHeight, 0.12f)
                .SetEase(Ease.OutQuad));

            sequence5 = DOTween.Sequence();
            sequence5.SetId<Sequence>(TweensId);

            sequence5.Append(Valec5.transform.DOLocalMoveY(Valec5.transform.localPosition.y - (_pocetVoValci5 - 4) * _itemHeight - overshoot, _pocetVoValci5 * 0.05f)
                .SetEase(Ease.InQuad));
            sequence5.AppendCallback(() =>
            {
                SpinValecSequenceComplete(Valec5);
            });

            sequence5.Append(Valec5.transform.DOLocalMoveY(Valec5.transform.localPosition.y - (_pocetVoValci5 - 4) * _itemHeight, 0.12f)
                .SetEase(Ease.OutQuad));


            // Only reel 5 has a completion handler; its sequence is the longest at 1.77 s and also
            // ends last after a fast-forward, so every reel has stopped when OnSpinComplete runs.
            sequence5.OnComplete(OnSpinComplete);
        }

        /// <summary>
        /// Runs at the bottom of the overshoot, replacing any sound on that reel with the stop
        /// sound.
        /// </summary>
        private void SpinValecSequenceComplete(GameObject valec)
        {
            SoundManager.StopSFXObject(valec);
            SoundManager.PlaySFX(valec, SoundModel.Instance.ValecStop, false, 0, float.MaxValue, float.MaxValue);
        }

        /// <summary>
        /// Removing from Count-5 down to 0 returns all but the last four symbols to the pool; reel
        /// 1 goes from nine items to four, the three now showing plus one above. Walking backwards
        /// keeps the remaining indices valid while items are removed.
        /// </summary>
        void OnSpinComplete()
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

            // The refill restores each strip to its full count before scoring, so the next spin
            // again finds count-4 fresh cells to travel over.
            NaplnValce(false);
            SpocitajVyhru();

            _isSpinning = false;
            RefreshButtons();
        }

        /// <summary>
        /// Returns every symbol to the pool and resets placement to local Y 0; the reel transforms
        /// themselves are not moved.
        /// </summary>
        void VymazValce()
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
        /// Builds a bare board for the generator: three symbols per reel in rows 0 to 2. One change
        /// chance between 20 and 49 percent is drawn for the whole board, and the symbol run
        /// restarts from 7.
        /// </summary>
        void NaplnValceDebug()
        {
            VymazValce();

            _prewRandomType = 7;

            int cisloDoplnky = 3;
            
            int pocetZmien = UnityEngine.Random.Range(20, 50);

            for (int i = 0; i < cisloDoplnky; i++)
            {
                GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                valecItem.transform.SetParent(Valec1.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                _valec1LastPosition += _itemHeight;

                valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec1Items, pocetZmien));

                _valec1Items.Add(valecItem);
            }
            for (int i = 0; i < cisloDoplnky; i++)
            {
                GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                valecItem.transform.SetParent(Valec2.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                _valec2LastPosition += _itemHeight;

                valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec2Items, pocetZmien));

                _valec2Items.Add(valecItem);
            }
            for (int i = 0; i < cisloDoplnky; i++)
            {
                GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                valecItem.transform.SetParent(Valec3.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                _valec3LastPosition += _itemHeight;

                valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec3Items, pocetZmien));

                _valec3Items.Add(valecItem);
            }
            for (int i = 0; i < cisloDoplnky; i++)
            {
                GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                valecItem.transform.SetParent(Valec4.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                _valec4LastPosition += _itemHeight;

                valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec4Items, pocetZmien));

                _valec4Items.Add(valecItem);
            }
            for (int i = 0; i < cisloDoplnky; i++)
            {
                GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                valecItem.transform.SetParent(Valec5.transform, false);
                valecItem.transform.localPosition = new Vector3(0, _valec5LastPosition, 0);
                _valec5LastPosition += _itemHeight;

                valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec5Items, pocetZmien));

                _valec5Items.Add(valecItem);
            }
        }

        /// <summary>
        /// The full fill adds the whole count per reel and runs at start; the refill runs after
        /// OnSpinComplete has left four. Each new symbol goes at the reel's running last position
        /// and has a 50 percent chance to differ from the previous symbol.
        /// </summary>
        void NaplnValce(bool doplna = true)
        {
            if (doplna)
            {
                for (int i = 0; i < _pocetVoValci1; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec1.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec1LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec1Items, 50));

                    _valec1Items.Add(valecItem);
                }
                for (int i = 0; i < _pocetVoValci2; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec2.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec2LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec2Items, 50));

                    _valec2Items.Add(valecItem);
                }
                for (int i = 0; i < _pocetVoValci3; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec3.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec3LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec3Items, 50));

                    _valec3Items.Add(valecItem);
                }
                for (int i = 0; i < _pocetVoValci4; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec4.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec4LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec4Items, 50));

                    _valec4Items.Add(valecItem);
                }
                for (int i = 0; i < _pocetVoValci5; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec5.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec5LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec5LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec5Items, 50));

                    _valec5Items.Add(valecItem);
                }
            }
            else
            {
                // The refill adds count-4 symbols, the same number of cells the next spin travels:
                // 5 for reel 1 up to 29 for reel 5.
                for (int i = 0; i < _pocetVoValci1 - 4; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec1.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec1LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec1Items, 50));

                    _valec1Items.Add(valecItem);
                }
                for (int i = 0; i < _pocetVoValci2 - 4; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec2.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec2LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec2Items, 50));

                    _valec2Items.Add(valecItem);
                }
                for (int i = 0; i < _pocetVoValci3 - 4; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec3.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec3LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec3Items, 50));

                    _valec3Items.Add(valecItem);
                }
                for (int i = 0; i < _pocetVoValci4 - 4; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec4.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec4LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec4LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec4Items, 50));

                    _valec4Items.Add(valecItem);
                }
                for (int i = 0; i < _pocetVoValci5 - 4; i++)
                {
                    GameObject valecItem = ObjectFactoryGO._getNewObject("ValecItems/SizzlingValecItem").gameObject;
                    valecItem.transform.SetParent(Valec5.transform, false);
                    valecItem.transform.localPosition = new Vector3(0, _valec5LastPosition, 0);
                    valecItem.transform.localScale = new Vector3(1, 1, 1);
                    _valec5LastPosition += _itemHeight;

                    valecItem.GetComponent<SizzlingValecItemScript>().SetType(GetRandomSelectedType(_valec5Items, 50));

                    _valec5Items.Add(valecItem);
                }
            }
        }

        void OsefujVyhry()
        {
            // Gets a prototype for the current bet and records it in the stats before the board
            // shows it.
            WinPrototypeVo winPrototype = BrainScript.Instance.GetWinPrototypeVoByBet(_sazka, "Levels/Sizzling") as WinPrototypeVo;

            StatsScript.Instance.AddBetWinStatVO(_sazka, winPrototype);

            // SymbolTypes is read three per reel in reel order, the order VygenerujPrototype
            // writes it in. Items Count-4 to Count-2 land in rows 0 to 2: reel 2 with 15 items
            // gets entries 3, 4 and 5 at indices 11, 12 and 13.
            _valec1Items[_valec1Items.Count - 4].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[0]);
            _valec1Items[_valec1Items.Count - 3].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[1]);
            _valec1Items[_valec1Items.Count - 2].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[2]);

            _valec2Items[_valec2Items.Count - 4].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[3]);
            _valec2Items[_valec2Items.Count - 3].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[4]);
            _valec2Items[_valec2Items.Count - 2].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[5]);

            _valec3Items[_valec3Items.Count - 4].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[6]);
            _valec3Items[_valec3Items.Count - 3].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[7]);
            _valec3Items[_valec3Items.Count - 2].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[8]);

            _valec4Items[_valec4Items.Count - 4].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[9]);
            _valec4Items[_valec4Items.Count - 3].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[10]);
            _valec4Items[_valec4Items.Count - 2].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[11]);

            _valec5Items[_valec5Items.Count - 4].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[12]);
            _valec5Items[_valec5Items.Count - 3].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[13]);
            _valec5Items[_valec5Items.Count - 2].GetComponent<SizzlingValecItemScript>().SetType(winPrototype.SymbolTypes[14]);
        }

        /// <summary>
        /// Any symbol 1 to 9, since the integer Random.Range excludes its upper bound.
        /// </summary>
        int GetRandomType()
        {
            return UnityEngine.Random.Range(1, 10);
        }

        /// <summary>
        /// Symbols 1 to 7 only, leaving out 8 and 9.
        /// </summary>
        int GetRandomFruitType()
        {
            return UnityEngine.Random.Range(1, 8);
        }

        /// <summary>
        /// Keeps the previous symbol unless a 0 to 99 roll is below pravdepodobnostZmeny, so 50
        /// gives an even chance of a fresh 1 to 9 draw. Symbols 9 and 8 are then held to one per
        /// strip: if the list already holds one, a symbol 1 to 7 is drawn instead. The check covers
        /// every item in the list, not only visible rows.
        /// </summary>
        int GetRandomSelectedType(List<GameObject> valecItems, int pravdepodobnostZmeny = 50)
        {
            int type = _prewRandomType;

            if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny)
            {
                type = GetRandomType();
            }

            bool repeat = true;

            // A replacement is never 8 or 9, so each loop ends after one pass over the list; a 9
            // replaced by 1 to 7 also skips the 8 loop.
            while (repeat && type == 9)
            {
                repeat = false;

                foreach (GameObject go in valecItems)
                {
                    if (go.GetComponent<SizzlingValecItemScript>()._type == 9)
                    {
                        repeat = true;
                        type = GetRandomFruitType();
                    }
                }
            }

            repeat = true;

            while (repeat && type == 8)
            {
                repeat = false;

                foreach (GameObject go in valecItems)
                {
                    if (go.GetComponent<SizzlingValecItemScript>()._type == 8)
                    {
                        repeat = true;
                        type = GetRandomFruitType();
                    }
                }
            }

            _prewRandomType = type;

            return type;
        }

        #region VYHRA

        /// <summary>
        /// Scores the board in a fixed order: scatter first, then paylines, then multipliers, then
        /// sums bet times multiplier. Example: bet 10 with a three-symbol 4 (5x) and a two-symbol 3
        /// (1x) gives _totalWin 60 and _totalWinMultiplier 6.
        /// </summary>
        void SpocitajVyhru()
        {
            _isCountingWin = true;

            _vyherneKombinacie = new List<SizzlingWinLineVo>();

            SpocitajScatter();
            Spocitaj5Lines();
            RecountMultipliers();

            _totalWin = 0;
            _totalWinMultiplier = 0;
            foreach (SizzlingWinLineVo vw in _vyherneKombinacie)
            {
                _totalWin += _sazka * vw._betWinMultiplier;
                _totalWinMultiplier += vw._betWinMultiplier;
            }

            // Any win swaps the bet controls for the risk button and, outside autospin, turns the
            // spin button into collect.
            if(_totalWin > 0)
            {
                _isWin = true;

                if (!_isAutoSpin) ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
                ListaBot.RiskButton.gameObject.SetActive(true);
                ListaBot.BetPanel.SetActive(false);
                ListaBot.SazkaPlusButton.gameObject.SetActive(false);
                ListaBot.SazkaMinusButton.gameObject.SetActive(false);
            }

            // Big wins play a 1.5 s shake with coins and the big-win popup, and start the line
            // display at 2.6 s. Smaller wins, including none at all, go straight to it, which is
            // also what ends the counting state.
            if(_totalWinMultiplier >= ProfileScript.BIG_WIN_MULTIPLIER_MIN)
            {
                Sequence seq = DOTween.Sequence();
                seq.SetId<Sequence>(TweensId);

                // Shakes the engine's own object by up to 3 units on X and Y for 1.5 s.
                seq.Insert(0, gameObject.transform.DOShakePosition(1.5f, new Vector3(3, 3, 0), 16, 90, false));
                seq.InsertCallback(0.15f, () => { EffectHelper.Instance.ShowParticlesCoinsFall(); });

                seq.InsertCallback(0.3f, () => { ScreenHolder.Instance.ShowScreen("BigWinPopup"); });
                seq.InsertCallback(2.6f, ZobrazVyherneKombinacie);
            }
            else
            {
                ZobrazVyherneKombinacie();
            }
        }
        

        /// <summary>
        /// Scatter symbol 9 pays anywhere in rows 0 to 2 of any reel once 3 or more show.
        /// _lineNumber -1 marks it as having no payline, and the collection order sets the index
        /// each item animates with.
        /// </summary>
        void SpocitajScatter()
        {
            SizzlingWinLineVo svv = new SizzlingWinLineVo();
            svv._lineNumber = -1;
            svv._symbolType = 9;

            for(int i = 2; i >= 0; i--)
            {
                // i is the row, so one row is checked across all five reels before moving to the
                // next lower index.
                if(_valec1Items[i].GetComponent<SizzlingValecItemScript>()._type == 9)
                {
                    svv._items.Add(_valec1Items[i].GetComponent<SizzlingValecItemScript>());
                }
                if (_valec2Items[i].GetComponent<SizzlingValecItemScript>()._type == 9)
                {
                    svv._items.Add(_valec2Items[i].GetComponent<SizzlingValecItemScript>());
                }
                if (_valec3Items[i].GetComponent<SizzlingValecItemScript>()._type == 9)
                {
                    svv._items.Add(_valec3Items[i].GetComponent<SizzlingValecItemScript>());
                }
                if (_valec4Items[i].GetComponent<SizzlingValecItemScript>()._type == 9)
                {
                    svv._items.Add(_valec4Items[i].GetComponent<SizzlingValecItemScript>());
                }
                if (_valec5Items[i].GetComponent<SizzlingValecItemScript>()._type == 9)
                {
                    svv._items.Add(_valec5Items[i].GetComponent<SizzlingValecItemScript>());
                }
            }

            if(svv._items.Count >= 3)
            {
                _vyherneKombinacie.Add(svv);
            }
        }

        /// <summary>
        /// For each payline the lead is the first symbol from the left that is not 8; 8 then
        /// matches anything. The line pays for the longest run from reel 1: five, four, three, or
        /// two when symbol 3 leads. Example: 8, 4, 4, 2, 4 leads with 4 and pays three. All five 8
        /// keep lead 0 and record a five-item line with symbol 0.
        /// </summary>
        void Spocitaj5Lines()
        {
            for (int i = 0; i < linesList.Count; i++)
            {
                SizzlingValecItemScript valec1Item = _valec1Items[linesList[i].Path[0]].GetComponent<SizzlingValecItemScript>();
                SizzlingValecItemScript valec2Item = _valec2Items[linesList[i].Path[1]].GetComponent<SizzlingValecItemScript>();
                SizzlingValecItemScript valec3Item = _valec3Items[linesList[i].Path[2]].GetComponent<SizzlingValecItemScript>();
                SizzlingValecItemScript valec4Item = _valec4Items[linesList[i].Path[3]].GetComponent<SizzlingValecItemScript>();
                SizzlingValecItemScript valec5Item = _valec5Items[linesList[i].Path[4]].GetComponent<SizzlingValecItemScript>();

                int type = 0;

                SizzlingWinLineVo vw = new SizzlingWinLineVo();

                if (valec1Item._type != 8)
                {
                    type = valec1Item._type;
                }
                else if(valec2Item._type != 8)
                {
                    type = valec2Item._type;
                }
                else if (valec3Item._type != 8)
                {
                    type = valec3Item._type;
                }
                else if (valec4Item._type != 8)
                {
                    type = valec4Item._type;
                }
                else if (valec5Item._type != 8)
                {
                    type = valec5Item._type;
                }

                // scatter nemôže byť 1. na lajne
                if (type == 9)
                {
                    continue;
                }

                if (
                    (valec1Item._type == type || valec1Item._type == 8) && 
                    (valec2Item._type == type || valec2Item._type == 8) && 
                    (valec3Item._type == type || valec3Item._type == 8) && 
                    (valec4Item._type == type || valec4Item._type == 8) && 
                    (valec5Item._type == type || valec5Item._type == 8)
                   )
                {
                    vw._lineNumber = i;
                    vw._items.Add(valec1Item);
                    vw._items.Add(valec2Item);
                    vw._items.Add(valec3Item);
                    vw._items.Add(valec4Item);
                    vw._items.Add(valec5Item);
                    vw._symbolType = type;

                    _vyherneKombinacie.Add(vw);
                }
                else if (
                    (valec1Item._type == type || valec1Item._type == 8) &&
                    (valec2Item._type == type || valec2Item._type == 8) &&
                    (valec3Item._type == type || valec3Item._type == 8) &&
                    (valec4Item._type == type || valec4Item._type == 8)
                   )
                {
                    vw._lineNumber = i;
                    vw._items.Add(valec1Item);
                    vw._items.Add(valec2Item);
                    vw._items.Add(valec3Item);
                    vw._items.Add(valec4Item);
                    vw._symbolType = type;

                    _vyherneKombinacie.Add(vw);
                }
                else if (
                    (valec1Item._type == type || valec1Item._type == 8) &&
                    (valec2Item._type == type || valec2Item._type == 8) &&
                    (valec3Item._type == type || valec3Item._type == 8)
                   )
                {
                    vw._lineNumber = i;
                    vw._items.Add(valec1Item);
                    vw._items.Add(valec2Item);
                    vw._items.Add(valec3Item);
                    vw._symbolType = type;

                    _vyherneKombinacie.Add(vw);
                }
                else if ((valec1Item._type == type || valec1Item._type == 8) &&
                    (valec2Item._type == type || valec2Item._type == 8)
                    && (valec1Item._type == 3 || valec2Item._type == 3)
                   )
                {
                    vw._lineNumber = i;
                    vw._items.Add(valec1Item);
                    vw._items.Add(valec2Item);
                    vw._symbolType = type;

                    _vyherneKombinacie.Add(vw);
                }
            }
        }

        /// <summary>
        /// Every win gets _jokerMultiplier 1 before the pay table is applied, so the table values
        /// are paid as they stand.
        /// </summary>
        void RecountMultipliers()
        {
            foreach (SizzlingWinLineVo vw in _vyherneKombinacie)
            {
                vw._jokerMultiplier = 1;
                
                CountBetMultiplierInWinline(vw);
            }
        }

        /// <summary>
        /// Schedules one AnimateWinLine per win, the first at 0.2 s. Example: a three-symbol 7 at
        /// 0.2 s pushes the next to 2.5 s; a following five-symbol 1 moves the end to 4.7 s, when
        /// ZobrazVyherneKombinacieComplete runs.
        /// </summary>
        void ZobrazVyherneKombinacie()
        {
            _winAnimationSequence = DOTween.Sequence();
            _winAnimationSequence.SetId<Sequence>(TweensId);

            float k = 0.2f;
            for (int i = 0; i < _vyherneKombinacie.Count; i++)
            {
                // Copied into a local so each callback keeps its own index rather than the shared
                // loop variable's final value.
                int animationIndex = i;

                _winAnimationSequence.InsertCallback(k, () => { AnimateWinLine(animationIndex); });
                k += 1f;

                // Two-symbol wins get 0.8 s in all; longer ones get 1 s plus the extra below. A
                // symbol with no case, such as the lead 0 of an all-8 line, gets no extra.
                if(_vyherneKombinacie[i]._items.Count == 2)
                {
                    k -= 0.2f;
                }
                else if (_vyherneKombinacie[i]._items.Count == 3)
                {
                    switch (_vyherneKombinacie[i]._symbolType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 6:
                        case 9:
                            k += 0.2f;
                            break;
                        case 4:
                        case 5:
                            k += 0.4f;
                            break;
                        case 7:
                            k += 1.3f;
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
                        case 6:
                        case 9:
                            k += 0.4f;
                            break;
                        case 4:
                        case 5:
                            k += 1f;
                            break;
                        case 7:
                            k += 6f;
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
                        case 6:
                        case 9:
                            k += 1.2f;
                            break;
                        case 4:
                        case 5:
                            k += 1.2f;
                            break;
                        case 7:
                            k += 6f;
                            break;
                    }
                }
            }

            // With no wins this still fires at 0.2 s, so the completion logic always runs.
            _winAnimationSequence.InsertCallback(k, ZobrazVyherneKombinacieComplete);
        }

        /// <summary>
        /// Clears the previous win's effects, animates each item with its place and the run length
        /// in the line colour (yellow for the scatter), draws the payline, and adds this win to
        /// _vyhra.
        /// </summary>
        void AnimateWinLine(int lineNumber)
        {
            ClearWinlines();

            SizzlingWinLineVo svl = _vyherneKombinacie[lineNumber];

            for (int i = 0; i < svl._items.Count; i++)
            {
                Color winLineColor = Color.yellow;
                if (svl._lineNumber >= 0) winLineColor = linesList[svl._lineNumber].Color;
                svl._items[i].Animate(svl._symbolType, i, svl._items.Count, winLineColor);
            }

            if (svl._symbolType != 9)
            {
                // The polyline starts half a cell left of reel 1 and ends half a cell right of
                // reel 5, passing each reel's centre at its row. For path 2, 1, 0, 1, 2 with width
                // 131 the points are (-328.5, 128), (-263, 128), (-132, 18), (-1, -92), (130, 18),
                // (261, 128), (326.5, 128).
                Vector3 startPos = new Vector3(-263, -92, 0);
                int itemWidth = _itemWidth - 1;
                int itemHeight = _itemHeight;

                List<Vector3> path = new List<Vector3>();
                path.Add(startPos + new Vector3(-itemWidth / 2f, linesList[svl._lineNumber].Path[0] * itemHeight, 0));

                for (int i = 0; i < linesList[svl._lineNumber].Path.Count; i++)
                {
                    path.Add(startPos + new Vector3(i * itemWidth, linesList[svl._lineNumber].Path[i] * itemHeight, 0));
                }

                path.Add(startPos + new Vector3((linesList[svl._lineNumber].Path.Count - 1) * itemWidth + itemWidth / 2f, linesList[svl._lineNumber].Path[linesList[svl._lineNumber].Path.Count - 1] * itemHeight, 0));

                HighlightLine._path = path;
                HighlightLine.DrawLines(linesList[svl._lineNumber].Color, 6);
            }

            // _vyhra rises one win at a time so the bottom bar can count up as the lines are
            // shown.
            if (_isCountingWin)
            {
                _vyhra += _sazka * svl._betWinMultiplier;
                ListaBot.RefreshWin(true);
            }
        }

        /// <summary>
        /// Pay table per symbol and run length, times _jokerMultiplier; a length with no entry
        /// keeps 1. Symbol 3 pays 1, 2, 5, 10 for 2 to 5; 1, 2 and 6 pay 2, 5, 10 for 3 to 5; 4 and
        /// 5 pay 5, 10, 20; scatter 9 pays 2, 10, 20; 7 pays 10, 40, 100. Symbol 8 and the lead 0
        /// of an all-8 line stay at 1.
        /// </summary>
        void CountBetMultiplierInWinline(SizzlingWinLineVo winline)
        {
            int vyherNasobic = 1;

            switch (winline._symbolType)
            {
                case 3:
                    {
                        if(winline._items.Count == 2)
                        {
                            vyherNasobic = winline._jokerMultiplier * 1;
                        }
                        else if (winline._items.Count == 3)
                        {
                            vyherNasobic = winline._jokerMultiplier * 2;
                        }
                        else if (winline._items.Count == 4)
                        {
                            vyherNasobic = winline._jokerMultiplier * 5;
                        }
                        else if (winline._items.Count == 5)
                        {
                            vyherNasobic = winline._jokerMultiplier * 10;
                        }
                    }
                    break;
                case 1:
                case 2:
                case 6:
                    {
                        if (winline._items.Count == 3)
                        {
                            vyherNasobic = winline._jokerMultiplier * 2;
                        }
                        else if (winline._items.Count == 4)
                        {
                            vyherNasobic = winline._jokerMultiplier * 5;
                        }
                        else if (winline._items.Count == 5)
                        {
                            vyherNasobic = winline._jokerMultiplier * 10;
                        }
                    }
                    break;
                case 4:
                case 5:
                    {
                        if (winline._items.Count == 3)
                        {
                            vyherNasobic = winline._jokerMultiplier * 5;
                        }
                        else if (winline._items.Count == 4)
                        {
                            vyherNasobic = winline._jokerMultiplier * 10;
                        }
                        else if (winline._items.Count == 5)
                        {
                            vyherNasobic = winline._jokerMultiplier * 20;
                        }
                    }
                    break;
                case 9:
                    {
                        if (winline._items.Count == 3)
                        {
                            vyherNasobic = winline._jokerMultiplier * 2;
                        }
                        else if (winline._items.Count == 4)
                        {
                            vyherNasobic = winline._jokerMultiplier * 10;
                        }
                        else if (winline._items.Count == 5)
                        {
                            vyherNasobic = winline._jokerMultiplier * 20;
                        }
                    }
                    break;
                case 7:
                    {
                        if (winline._items.Count == 3)
                        {
                            vyherNasobic = winline._jokerMultiplier * 10;
                        }
                        else if (winline._items.Count == 4)
                        {
                            vyherNasobic = winline._jokerMultiplier * 40;
                        }
                        else if (winline._items.Count == 5)
                        {
                            vyherNasobic = winline._jokerMultiplier * 100;
                        }
                    }
                    break;
                case 8:
                    {
                        
                    }
                    break;
            }

            winline._betWinMultiplier = vyherNasobic;
        }

        void ZobrazVyherneKombinacieComplete()
        {
            // When the display follows a spin: a pending level-up stops autospin and shows its
            // popup, any win starts the looping collect-or-gamble sound and the blinking risk
            // button, and currency of 100 or less asks the ads button whether to show.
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
                    SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true, 0, float.MaxValue, float.MaxValue, null, SoundDuckingSetting.DoNotDuck);
                    ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
                }

                if (GameModel.Instance._GameState.SoftCurrency <= 100)
                {
                    AdsButtonScript.Instance.DecideShowButton(true);
                }
            }
            // Cleared before the final clear so SetIsDisabled re-enables the visible rows.
            _isCountingWin = false;

            Time.timeScale = 1;

            ZobrazVyherneKombinacieFinalClear();
            
            if(_isAutoSpin)
            {
                // Autospin goes through SpinButtonClick, which collects first when a win is
                // pending and only otherwise spins.
                SpinButtonClick();
            }
        }

        void ZobrazVyherneKombinacieFinalClear()
        {
            // ClearWinlines runs with counting already off, so the visible rows end enabled and
            // the payline hidden.
            ClearWinlines();

            foreach (List<GameObject> valec in _valce)
            {
                for (int i = 0; i < 3; i++)
                {
                    valec[i].GetComponent<SizzlingValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }
        }

        /// <summary>
        /// Stops animation on every item of the current wins and sets the visible rows' disabled
        /// state to _isCountingWin, so between lines of a display the rows are disabled; the
        /// payline is hidden.
        /// </summary>
        void ClearWinlines()
        {
            foreach (SizzlingWinLineVo vwl in _vyherneKombinacie)
            {
                foreach (SizzlingValecItemScript it in vwl._items)
                {
                    it.StopAnimation();
                }
            }

            foreach (List<GameObject> valec in _valce)
            {
                for (int i = 0; i < 3; i++)
                {
                    valec[i].GetComponent<SizzlingValecItemScript>().SetIsDisabled(_isCountingWin);
                }
            }

            HighlightLine.SetVisible(false);
        }

        #endregion

        /// <summary>
        /// Passes the bet ladder to ListaBot.SetMaxBet and then recomputes which buttons are open
        /// for the resulting state.
        /// </summary>
        public void SetMaxBet()
        {
            ListaBot.SetMaxBet(_sazkyList);
            RefreshButtons();
        }

        /// <summary>
        /// Only marks the level-up; the popup waits for the end of the next win display.
        /// </summary>
        public void SetLevelUp()
        {
            _isLevelUp = true;
        }

        /// <summary>
        /// Scores 1000 random three-row boards with the normal rules and keeps the ones
        /// VygenerujPrototype accepts, then has WinPrototypes write the binary files and log for
        /// this level. It leaves each strip with three symbols.
        /// </summary>
        void Generuj()
        {
            for (int i = 0; i < 1000; i++)
            {
                NaplnValceDebug();

                _vyherneKombinacie = new List<SizzlingWinLineVo>();

                SpocitajScatter();
                Spocitaj5Lines();
                RecountMultipliers();

                VygenerujPrototype();
            }

            WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] { "Levels/Sizzling" });
            WinPrototypes.Instance.Logguj("Levels/Sizzling");

        }

        /// <summary>
        /// Turns the current board into a prototype unless a filter rejects it. Rejected boards
        /// have more than one win that includes a scatter, 7, 4 or 5 win, or a payline whose first
        /// three cells hold three 8s or two 8s and a 9, or too many 7, 4 or 5 symbols: limits 5, 9,
        /// 9 on wins and 7, 8, 8 otherwise.
        /// </summary>
        void VygenerujPrototype()
        {
            WinPrototypeVo winPrototype = new WinPrototypeVo();

            winPrototype.BetWinMultiplier = 0;
            winPrototype.IsWin = _vyherneKombinacie.Count >= 1;

            foreach (SizzlingWinLineVo vw in _vyherneKombinacie)
            {
                // A rejection returns before AddPrototype, so a partly summed multiplier is never
                // stored.
                winPrototype.BetWinMultiplier += vw._betWinMultiplier;

                if(vw._symbolType == 9 && _vyherneKombinacie.Count > 1) return;

                if(vw._symbolType == 7 && _vyherneKombinacie.Count > 1) return;
                if(vw._symbolType == 4 && _vyherneKombinacie.Count > 1) return;
                if(vw._symbolType == 5 && _vyherneKombinacie.Count > 1) return;
            }

            for (int i = 0; i < linesList.Count; i++)
            {
                SizzlingValecItemScript valec1Item = _valec1Items[linesList[i].Path[0]].GetComponent<SizzlingValecItemScript>();
                SizzlingValecItemScript valec2Item = _valec2Items[linesList[i].Path[1]].GetComponent<SizzlingValecItemScript>();
                SizzlingValecItemScript valec3Item = _valec3Items[linesList[i].Path[2]].GetComponent<SizzlingValecItemScript>();
                    
                // These checks look only at reels 1 to 3 of each payline; a single match drops the
                // whole board.
                if(valec1Item._type == 8 && valec2Item._type == 8 && valec3Item._type == 8)
                {
                    return;
                }
                if(valec1Item._type == 8 && valec2Item._type == 8 && valec3Item._type == 9)
                {
                    return;
                }
                if(valec1Item._type == 8 && valec2Item._type == 9 && valec3Item._type == 8)
                {
                    return;
                }
                if(valec1Item._type == 9 && valec2Item._type == 8 && valec3Item._type == 8)
                {
                    return;
                }
            }

            // Reads each reel's whole strip in reel order; with the three-item strips from
            // NaplnValceDebug this gives the 15 entries in the order OsefujVyhry reads them back.
            for (int i = 0; i < _valce.Count; i++)
            {
                for (int j = 0; j < _valce[i].Count; j++)
                {
                    winPrototype.SymbolTypes.Add(_valce[i][j].GetComponent<SizzlingValecItemScript>()._type);
                }
            }

            if (winPrototype.IsWin)
            {
                if (winPrototype.SymbolTypes.Count(x => x == 7) > 5) return;
                if (winPrototype.SymbolTypes.Count(x => x == 4) > 9) return;
                if (winPrototype.SymbolTypes.Count(x => x == 5) > 9) return;
            }
            else
            {
                if (winPrototype.SymbolTypes.Count(x => x == 7) > 7) return;
                if (winPrototype.SymbolTypes.Count(x => x == 4) > 8) return;
                if (winPrototype.SymbolTypes.Count(x => x == 5) > 8) return;
            }

            WinPrototypes.Instance.AddPrototype(winPrototype, "Levels/Sizzling");
        }

        void OnDestroy()
        {
            // Kills without completing, so pending callbacks such as OnSpinComplete or the end of
            // the win display do not run; then closes the play session opened in Init.
            DOTween.Kill(TweensId, false);

            StatsScript.Instance.SlotPlayEnd();
        }

        void OnDisable()
        {
            // Toggles rather than sets, so pausing and resuming depend on OnDisable and OnEnable
            // alternating.
            DOTween.TogglePause(TweensId);
        }

        void OnEnable()
        {
            DOTween.TogglePause(TweensId);
        }
    }
}
