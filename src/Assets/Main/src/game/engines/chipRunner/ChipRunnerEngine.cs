/*
 * Runs a three-reel, five-line slot level: it holds the bet, spins the reels, scores the visible
 * rows and drives the win, gamble, bonus-game and auto-spin flow. Init picks the bet, fills the
 * reels and registers the button handlers. A spin first takes a prepared outcome from BrainScript
 * and writes its nine symbols into the items that will come to rest in view, then tweens the reel
 * containers down. When reel 3 settles, OnSpinComplete trims and refills the reels, SpocitajVyhru
 * scores the lines, and a DOTween sequence shows each winning line before
 * ZobrazVyherneKombinacieComplete enables gamble, starts the feature game or continues auto spin.
 * The flags _isSpinning, _isCountingWin, _isWin and _isAutoSpin are shared by all handlers and
 * decide which buttons respond.
 */
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.pool.gameObject;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.chipRunner {
  public class ChipRunnerEngine : MonoBehaviour, ILevelEngine {
    /// <summary>
    /// Only when this is true does Init end by running Generuj, which rebuilds the reels with three
    /// items each and stores 10000 random boards as win prototypes.
    /// </summary>
    public const bool IS_GENERATOR_MODE = false;

    /// <summary>
    /// Reel containers. Items are children placed by local Y, and a spin moves the container itself
    /// down, not the items.
    /// </summary>
    public GameObject Valec1;
    public GameObject Valec2;
    public GameObject Valec3;

    public HighlightLine HighlightLine;

    public ChipRunnerLineSelector _ChipRunnerLineSelector;

    private List<int> _sazkyList;

    /// <summary>
    /// Items of each reel, with index 0 lowest. Between spins, indices 0 to 2 are the three visible
    /// rows and index 3 sits just above them; scoring, line paths and the disabled state all read
    /// these first indices.
    /// </summary>
    private List<GameObject> _valec1Items = new List<GameObject>();
    private List<GameObject> _valec2Items = new List<GameObject>();
    private List<GameObject> _valec3Items = new List<GameObject>();

    /// <summary>
    /// Local Y at which the next added item is placed. It grows by _itemHeight per item and is
    /// reset only by VymazValce, so it keeps rising across spins while the container moves down.
    /// </summary>
    private int _valec1LastPosition;
    private int _valec2LastPosition;
    private int _valec3LastPosition;

    /// <summary>
    /// The three item lists in reel order, built in Init; ClearWinlines and VygenerujPrototype walk
    /// it, so they need Init to have run first.
    /// </summary>
    private List<List<GameObject>> _valce;

    private bool _isSpinning;
    private bool _isCountingWin;
    private bool _isWin;
    private bool _isLevelUp;
    private bool _isChipChance;


    /// <summary>
    /// Per-reel spin sequences, recreated on each spin and read by SpinButtonClick to skip ahead.
    /// </summary>
    private Sequence sequence1;
    private Sequence sequence2;
    private Sequence sequence3;
    /// <summary>
    /// Line display sequence; its elapsed time gates the 3x speed-up in SpinButtonClick.
    /// </summary>
    private Sequence _winAnimationSequence;

    /// <summary>
    /// Items added per reel on the first fill. After each spin, count minus 4 are added back, so
    /// the reels keep 15, 21 and 27 items. Larger counts give longer drops, which is why the reels
    /// stop in order.
    /// </summary>
    private int _pocetVoValci1 = 15;
    private int _pocetVoValci2 = 21;
    private int _pocetVoValci3 = 27;

    /// <summary>
    /// Item size in local units. Height sets both the item spacing and the spin distance; width
    /// spaces the columns of the highlight path.
    /// </summary>
    private int _itemWidth = 216;
    private int _itemHeight = 106;

    /// <summary>
    /// Winning lines of the last scoring, rebuilt on each count; AnimateWinLine indexes into it by
    /// position.
    /// </summary>
    public List<ChipRunnerWinLineVo> _vyherneKombinacie = new List<ChipRunnerWinLineVo>();

    /// <summary>
    /// Five paylines. Each Path gives, per reel, the item index 0 to 2 of the row the line passes
    /// through.
    /// </summary>
    private List<LineDefinitionVo> linesList = new List<LineDefinitionVo>();

    public ListaBotScript ListaBot { get; set; }

    public Button MenuButton { get; set; }

    public Button BackButton { get; set; }

    /// <summary>
    /// Current bet, taken from _sazkyList by Init and by the bet buttons.
    /// </summary>
    public int _sazka { get; set; }

    public int _vyhra { get; set; }

    /// <summary>
    /// _totalWin sums each line's int(bet * multiplier), while _totalWinMultiplier sums the raw
    /// multipliers and triggers the big-win effect at 16 or more.
    /// </summary>
    public int _totalWin { get; set; }

    public float _totalWinMultiplier { get; set; }

    /// <summary>
    /// CollectWin, ZobrazVyherneKombinacieComplete, FeatureGameComplete and ActionGamesComplete
    /// each check this flag to start the next spin.
    /// </summary>
    public bool _isAutoSpin { get; set; }

    public ChipRunnerFeatureGame ChipRunnerFeatureGameScript;

    /// <summary>
    /// Every sequence here gets this id, so OnDestroy, OnDisable and OnEnable can kill or pause
    /// them together.
    /// </summary>
    public const string TweensId = "ChipRunnerTweensId";

    private void Awake() {
    }

    private void Start() {
    }

    /// <summary>
    /// Must run before any spin. A second call would register each button handler again, so every
    /// click would run it twice.
    /// </summary>
    public void Init() {
      // Making the feature game the last sibling makes Unity UI draw it over its siblings.
      ChipRunnerFeatureGameScript.gameObject.transform.SetAsLastSibling();
      _sazkyList = ProfileScript.Instance.BetList;

      // The bet falls back in order: the saved bet if it is still in the list, then the level max
      // bet, then the first bet. For example, list [10,20,50] with saved 30 and max 20 gives 20.
      if (_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentSelectedBet) != -1) {
        _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentSelectedBet)];
      }
      else if (_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet) != -1) {
        _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)];
      }
      else {
        _sazka = _sazkyList[0];
      }


      _valce = new List<List<GameObject>> {
        _valec1Items,
        _valec2Items,
        _valec3Items
      };

      DefineLines();

      ListaBot.SpinButton.onClick.AddListener(SpinButtonClick);
      ListaBot.SazkaPlusButton.onClick.AddListener(SazkaPlusButtonClick);
      ListaBot.SazkaMinusButton.onClick.AddListener(SazkaMinusButtonClick);
      ListaBot.RiskButton.onClick.AddListener(RiskButtonClick);
      MenuButton.onClick.AddListener(MenuButtonClick);
      BackButton.onClick.AddListener(BackButtonClick);

      StatsScript.Instance.SlotPlayStart();
      // The first fill adds 15, 21 and 27 items, so OsefujVyhry can reach index Count - 4 on the
      // first spin.
      NaplnValce();
      // Pending action, super, hyper or mega games count as an uncollected win, so the first spin
      // click collects and opens the action games popup instead of spinning.
      if (GameModel.Instance._GameState.ActionGames > 0 ||
          GameModel.Instance._GameState.SuperGames > 0 ||
          GameModel.Instance._GameState.HyperGames > 0 ||
          GameModel.Instance._GameState.MegaGames > 0) {
        _isWin = true;
        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT); // Collect
      }

      ListaBot.RefreshWin(false, 0.4f);
      ListaBot.RefreshBet();
      RefreshButtons();
      // The win data generator runs when the level starts in generator mode.
      if (IS_GENERATOR_MODE) Generuj();
    }

    /// <summary>
    /// StopAutoSpin runs before the interactable check, so the check sees button states already
    /// refreshed without auto spin. Navigation is still refused while a win is being counted.
    /// </summary>
    public void BackButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      StopAutoSpin();
      if (!BackButton.interactable) {
        return;
      }

      if (_isCountingWin) {
        return;
      }

      ScreenHolder.Instance.ShowScreen("StartScreen");

      MainContext.Instance.LogEvent("Button - Click", "Ingame - Back", "", 0);
    }

    /// <summary>
    /// Sets auto spin either way. It spins at once only if the spin button is active; otherwise the
    /// flag is picked up when the current step ends.
    /// </summary>
    public void StartAutoSpin() {
      if (ListaBot.SpinButton.interactable) {
        _isAutoSpin = true;
        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN); // Auto Spin On
        SpinButtonClick();
      }
      else {
        _isAutoSpin = true;
        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN); // Auto Spin On
      }
    }

    /// <summary>
    /// The button returns to collect if a win is pending, so stopping auto spin does not hide an
    /// uncollected win.
    /// </summary>
    public void StopAutoSpin() {
      _isAutoSpin = false;
      if (_isWin) {
        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
      }
      else {
        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_SPIN); // Auto Spin Off
      }

      RefreshButtons();
    }

    /// <summary>
    /// Gambling is offered only for an uncollected win after counting. Spin stays locked until
    /// DoubleUpComplete, which collects through RecountActionGames.
    /// </summary>
    private void RiskButtonClick() {
      StopAutoSpin();
      if (_isCountingWin) {
        return;
      }

      if (_isWin) {
        SoundManager.StopSFXObject(ListaBot.RiskButton.gameObject);
        ListaBot.RiskButton.interactable = false;
        ListaBot.SpinButton.interactable = false;
        ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;
        ScreenHolder.Instance.ShowScreen("DoubleWinCardsPopup");
      }
    }

    public void MenuButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      ScreenHolder.Instance.ShowScreen("OptionsPopup");
    }

    /// <summary>
    /// Steps the bet down and wraps from the first bet to the level max. With list [10,20,50,100]
    /// and max 50, 20 goes to 10 and 10 goes to 50. The chosen bet is saved at once.
    /// </summary>
    private void SazkaMinusButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      StopAutoSpin();
      if (_isCountingWin || _isSpinning) {
        return;
      }

      if (_sazkyList.IndexOf(_sazka) == 0) {
        _sazka = _sazkyList[_sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)];
      }
      else {
        _sazka = _sazkyList[(_sazkyList.IndexOf(_sazka) - 1)];
      }
      GameModel.Instance._GameState.CurrentSelectedBet = _sazka;
      GameModel.Instance.Save();

      ListaBot.RefreshBet();

      RefreshButtons();
    }

    /// <summary>
    /// Steps the bet up and wraps from the level max back to the first bet; with the same list, 50
    /// goes to 10.
    /// </summary>
    private void SazkaPlusButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      ListaBot.SazkaPlusButton.GetComponent<BetPlusButtonScript>().HideNewBetUnlocked();
      StopAutoSpin();
      if (_isCountingWin || _isSpinning) {
        return;
      }

      if (_sazkyList.IndexOf(_sazka) == _sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet)) {
        _sazka = _sazkyList[0];
      }
      else {
        _sazka = _sazkyList[(_sazkyList.IndexOf(_sazka) + 1)];
      }
      GameModel.Instance._GameState.CurrentSelectedBet = _sazka;
      GameModel.Instance.Save();

      ListaBot.RefreshBet();

      RefreshButtons();
    }

    /// <summary>
    /// While spinning, auto spinning or holding a win, the bet and navigation buttons are locked.
    /// Otherwise plus works below the level max and minus above the first bet, comparing list
    /// positions.
    /// </summary>
    private void RefreshButtons() {
      if (_isSpinning || _isAutoSpin || _isWin) {
        ListaBot.SazkaPlusButton.interactable = false;
        ListaBot.SazkaMinusButton.interactable = false;
        BackButton.interactable = false;
        MenuButton.interactable = false;
      }
      else {
        ListaBot.SazkaPlusButton.interactable = _sazkyList.IndexOf(_sazka) < _sazkyList.IndexOf(GameModel.Instance._GameState.CurrentLevel.MaxBet);
        ListaBot.SazkaMinusButton.interactable = _sazkyList.IndexOf(_sazka) > 0;
        BackButton.interactable = true;
        MenuButton.interactable = true;
      }
    }

    /// <summary>
    /// Line index 0 is the middle row {1,1,1}, and that index is the bonus line checked in
    /// Spocitaj5Lines, ZobrazVyherneKombinacie and AnimateWinLine. All five lines share one color.
    /// </summary>
    private void DefineLines() {
      linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int>() { 1, 1, 1 }));
      linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int>() { 2, 2, 2 }));
      linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int>() { 0, 0, 0 }));
      linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int>() { 2, 1, 0 }));
      linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("520169"), new List<int>() { 0, 1, 2 }));
    }

    /// <summary>
    /// One button with three roles chosen by state: speed up the line display, skip the spin ahead,
    /// or collect or spin.
    /// </summary>
    private void SpinButtonClick() {
      if (_isCountingWin) {
        // The speed-up applies only after 0.21 s, that is, once the first line scheduled at 0.2 s
        // has been shown. ZobrazVyherneKombinacieComplete sets the scale back to 1.
        if (_winAnimationSequence != null && _winAnimationSequence.Elapsed() >= 0.21f) {
          Time.timeScale = 3;
        }
        return;
      }

      if (_isSpinning) {
        // Jumps each reel to a fixed time before its end (0.3, 0.4 and 0.5 s), so the stop still
        // plays in order. For example, reel 1 lasts 0.75 + 0.12 = 0.87 s and jumps to 0.57 s. Reel
        // 3 keeps the most time left, so its OnComplete still fires last.
        if (sequence1.Elapsed() < sequence1.Duration() - 0.3f) {
          sequence1.Goto(sequence1.Duration() - 0.3f, true);
        }
        if (sequence2.Elapsed() < sequence2.Duration() - 0.4f) {
          sequence2.Goto(sequence2.Duration() - 0.4f, true);
        }
        if (sequence3.Elapsed() < sequence3.Duration() - 0.5f) {
          sequence3.Goto(sequence3.Duration() - 0.5f, true);
        }
        return;
      }

      // A pending win is collected through ListaBot, which calls back RecountActionGamesComplete.
      if (_isWin) {
        ListaBot.RecountActionGames(); // -> RecountActionGamesComplete
      }
      else {
        Spin();
      }
    }

    public void RecountActionGamesComplete() {
      CollectWin();
    }

    /// <summary>
    /// Clears the win and restores the buttons. Pending bonus games open their popup, which ends in
    /// ActionGamesComplete; otherwise auto spin continues at once.
    /// </summary>
    public void CollectWin() {
      _isWin = false;

      ListaBot.SazkaPlusButton.interactable = true;
      ListaBot.SazkaMinusButton.interactable = true;
      ListaBot.SpinButton.interactable = true;

      RefreshButtons();

      if (_isAutoSpin) {
        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_AUTOSPIN); // Auto Spin On
      }
      else {
        ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_SPIN); // Auto Spin Off
      }

      if (GameModel.Instance._GameState.ActionGames > 0 ||
        GameModel.Instance._GameState.SuperGames > 0 ||
        GameModel.Instance._GameState.HyperGames > 0 ||
        GameModel.Instance._GameState.MegaGames > 0) {
        // Spin stays locked until ActionGamesComplete re-enables it.
        ListaBot.SpinButton.interactable = false;
        ScreenHolder.Instance.ShowScreen("ActionGamesPopup"); // -> ActionGamesComplete
      }
      else {
        if (_isAutoSpin) {
          SpinButtonClick();
        }
      }

    }

    /// <summary>
    /// Called after the gamble popup; the refreshed win goes through the same collect path as the
    /// spin button.
    /// </summary>
    public void DoubleUpComplete() {
      ListaBot.RefreshWin(false, 0.4f);
      ListaBot.SpinButton.interactable = true;
      ListaBot.RecountActionGames(); // -> RecountActionGamesComplete
    }

    /// <summary>
    /// A shown rate dialog stops auto spin. Otherwise auto spin restarts and spins at once, since
    /// the button was just enabled.
    /// </summary>
    public void ActionGamesComplete() {
      ListaBot.RefreshWin(false, 0.4f);
      ListaBot.SpinButton.interactable = true;
      if (RateUsController.Instance.TryShowRateDialog()) {
        StopAutoSpin();
      }
      if (_isAutoSpin) {
        StartAutoSpin();
      }
    }


    /// <summary>
    /// Order matters: the outcome is written into the reels before the tweens start, and the bet is
    /// charged here, not when the outcome is scored.
    /// </summary>
    private void Spin() {
      // Without enough soft currency for the bet, the spin is refused and auto spin stops.
      if (GameModel.Instance._GameState.SoftCurrency < _sazka) {
        StopAutoSpin();
        BonusControllerScript.Instance.NoCash();
        return;
      }

      _isSpinning = true;

      // Sets the symbols that will land in view before the reels move.
      OsefujVyhry();

      StatsScript.Instance.SpinClicked();
      PaymentsScript.Instance.AddSoftCurrency(-_sazka, null);
      ProfileScript.Instance.AddExperience(ProfileScript.Instance.GetRewardExperienceByBet(_sazka), "Levels/ChipRunner");


      RefreshButtons();

      // The spinning sound starts on reel 3 only; each reel's stop callback stops the sound on its
      // own object.
      SoundManager.PlaySFX(Valec3, SoundModel.Instance.ValecSpining);

      int overshoot = 20;

      // Each reel first drops by all of its freshly added items, (count - 4) * _itemHeight, plus
      // an overshoot of 20, and then settles back by those 20 px. Reel 1 moves 11 * 106 + 20 =
      // 1186 px in 0.75 s, reel 2 moves 1802 px in 1.05 s and reel 3 moves 2438 px in 1.35 s. This
      // is why the reels stop left to right.
      sequence1 = DOTween.Sequence();
      sequence1.SetId(TweensId);
      sequence1.Append(Valec1.transform.DOLocalMoveY(Valec1.transform.localPosition.y - (_pocetVoValci1 - 4) * _itemHeight - overshoot, _pocetVoValci1 * 0.05f).SetEase(Ease.InCirc));
      sequence1.AppendCallback(() => {
        SpinValecSequenceComplete(Valec1);
      });
      // Both tweens are computed from the start Y, so the settle lands exactly (count - 4) *
      // _itemHeight below it regardless of the overshoot.
      sequence1.Append(Valec1.transform.DOLocalMoveY(Valec1.transform.localPosition.y - (_pocetVoValci1 - 4) * _itemHeight, 0.12f).SetEase(Ease.Linear));

      sequence2 = DOTween.Sequence();
      sequence2.SetId(TweensId);
      sequence2.Append(Valec2.transform.DOLocalMoveY(Valec2.transform.localPosition.y - (_pocetVoValci2 - 4) * _itemHeight - overshoot, _pocetVoValci2 * 0.05f).SetEase(Ease.InCirc));
      sequence2.AppendCallback(() => {
        SpinValecSequenceComplete(Valec2);
      });
      sequence2.Append(Valec2.transform.DOLocalMoveY(Valec2.transform.localPosition.y - (_pocetVoValci2 - 4) * _itemHeight, 0.12f).SetEase(Ease.Linear));

      sequence3 = DOTween.Sequence();
      sequence3.SetId(TweensId);
      sequence3.Append(Valec3.transform.DOLocalMoveY(Valec3.transform.localPosition.y - (_pocetVoValci3 - 4) * _itemHeight - overshoot, _pocetVoValci3 * 0.05f).SetEase(Ease.InCirc));
      sequence3.AppendCallback(() => {
        SpinValecSequenceComplete(Valec3);
      });
      sequence3.Append(Valec3.transform.DOLocalMoveY(Valec3.transform.localPosition.y - (_pocetVoValci3 - 4) * _itemHeight, 0.12f).SetEase(Ease.Linear));
      // Only reel 3 reports completion; its sequence is the longest, so the other reels have
      // settled by then.
      sequence3.OnComplete(OnSpinComplete);

    }
    
    /// <summary>
    /// Runs between the drop tween and the settle-back tween of one reel.
    /// </summary>
    private void SpinValecSequenceComplete(GameObject valec) {
      SoundManager.StopSFXObject(valec);
      SoundManager.PlaySFX(valec, SoundModel.Instance.ValecStop);
    }


    /// <summary>
    /// Drops everything below the last four items of each reel. With 15 items, indices 0 to 10 go
    /// and the old 11 to 14 become 0 to 3, so the prototype symbols sit at 0 to 2. The loops walk
    /// from the end so RemoveAt does not shift indices still to be visited.
    /// </summary>
    private void OnSpinComplete() {

      for (int i = _valec1Items.Count - 1 - 4; i >= 0; i--) {
        _valec1Items[i].GetComponent<PoolableItemGO>()._destroy();
        _valec1Items.RemoveAt(i);
      }

      for (int i = _valec2Items.Count - 1 - 4; i >= 0; i--) {
        _valec2Items[i].GetComponent<PoolableItemGO>()._destroy();
        _valec2Items.RemoveAt(i);
      }

      for (int i = _valec3Items.Count - 1 - 4; i >= 0; i--) {
        _valec3Items[i].GetComponent<PoolableItemGO>()._destroy();
        _valec3Items.RemoveAt(i);
      }

      // The refill must happen before the next spin so that Count - 4 points at fresh items again;
      // scoring reads only indices 0 to 2 and is unaffected by it.
      NaplnValce(false);
      SpocitajVyhru();
      _isSpinning = false;
      RefreshButtons();
    }

    /// <summary>
    /// Returns every item to the pool and resets the placement Y to 0; only NaplnValceDebug calls
    /// it.
    /// </summary>
    private void VymazValce() {
      _valec1LastPosition = 0;
      _valec2LastPosition = 0;
      _valec3LastPosition = 0;
      for (int i = _valec1Items.Count - 1; i >= 0; i--) {
        _valec1Items[i].GetComponent<PoolableItemGO>()._destroy();
        _valec1Items.RemoveAt(i);
      }

      for (int i = _valec2Items.Count - 1; i >= 0; i--) {
        _valec2Items[i].GetComponent<PoolableItemGO>()._destroy();
        _valec2Items.RemoveAt(i);
      }

      for (int i = _valec3Items.Count - 1; i >= 0; i--) {
        _valec3Items[i].GetComponent<PoolableItemGO>()._destroy();
        _valec3Items.RemoveAt(i);
      }

    }

    /// <summary>
    /// Last chosen symbol, shared by all reels and calls, so runs of the same symbol can continue
    /// across reel boundaries.
    /// </summary>
    int _prewRandomType = 1;

    /// <summary>
    /// Builds a bare 3x3 board: each reel gets exactly three items at Y 0, 106 and 212, so indices
    /// 0 to 2 are the scored rows and VygenerujPrototype reads nine symbols.
    /// </summary>
    private void NaplnValceDebug() {
      VymazValce();
      _prewRandomType = 1;

      int pocetTypovPrePatvrokup = 3;
      // The change chance is 30 to 39 percent, drawn once per board, so generated boards repeat
      // symbols more than play fills do at 50 percent.
      int pravdepodobnostZmeny = UnityEngine.Random.Range(30, 40);

      for (int i = 0; i < pocetTypovPrePatvrokup; i++) {
        GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
        item.transform.SetParent(Valec1.transform, false);
        item.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
        _valec1LastPosition += _itemHeight;
        item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec1Items, pravdepodobnostZmeny));
        _valec1Items.Add(item);
      }

      for (int i = 0; i < pocetTypovPrePatvrokup; i++) {
        GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
        item.transform.SetParent(Valec2.transform, false);
        item.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
        _valec2LastPosition += _itemHeight;
        item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec2Items, pravdepodobnostZmeny));
        _valec2Items.Add(item);
      }

      for (int i = 0; i < pocetTypovPrePatvrokup; i++) {
        GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
        item.transform.SetParent(Valec3.transform, false);
        item.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
        _valec3LastPosition += _itemHeight;
        item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec3Items, pravdepodobnostZmeny));
        _valec3Items.Add(item);
      }
    }

    /// <summary>
    /// With doplna true, the full count is added, used on the empty reels in Init. With false,
    /// count - 4 are added on top of the four kept items, restoring 15, 21 and 27.
    /// </summary>
    private void NaplnValce(bool doplna = true) {
      if (doplna) {
        for (int i = 0; i < _pocetVoValci1; i++) {
          GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
          item.transform.SetParent(Valec1.transform, false);
          item.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
          item.transform.localScale = new Vector3(1, 1, 1);
          _valec1LastPosition += _itemHeight;
          item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec1Items));
          _valec1Items.Add(item);
        }

        for (int i = 0; i < _pocetVoValci2; i++) {
          GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
          item.transform.SetParent(Valec2.transform, false);
          item.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
          item.transform.localScale = new Vector3(1, 1, 1);
          _valec2LastPosition += _itemHeight;
          item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec2Items));
          _valec2Items.Add(item);
        }

        for (int i = 0; i < _pocetVoValci3; i++) {
          GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
          item.transform.SetParent(Valec3.transform, false);
          item.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
          item.transform.localScale = new Vector3(1, 1, 1);
          _valec3LastPosition += _itemHeight;
          item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec3Items));
          _valec3Items.Add(item);
        }
      }
      else {
        for (int i = 0; i < _pocetVoValci1 - 4; i++) {
          GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
          item.transform.SetParent(Valec1.transform, false);
          item.transform.localPosition = new Vector3(0, _valec1LastPosition, 0);
          item.transform.localScale = new Vector3(1, 1, 1);
          _valec1LastPosition += _itemHeight;
          item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec1Items));
          _valec1Items.Add(item);
        }

        for (int i = 0; i < _pocetVoValci2 - 4; i++) {
          GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
          item.transform.SetParent(Valec2.transform, false);
          item.transform.localPosition = new Vector3(0, _valec2LastPosition, 0);
          item.transform.localScale = new Vector3(1, 1, 1);
          _valec2LastPosition += _itemHeight;
          item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec2Items));
          _valec2Items.Add(item);
        }

        for (int i = 0; i < _pocetVoValci3 - 4; i++) {
          GameObject item = ObjectFactoryGO._getNewObject("ValecItems/ChipRunnerValecItem").gameObject;
          item.transform.SetParent(Valec3.transform, false);
          item.transform.localPosition = new Vector3(0, _valec3LastPosition, 0);
          item.transform.localScale = new Vector3(1, 1, 1);
          _valec3LastPosition += _itemHeight;
          item.GetComponent<ChipRunnerValecItemScript>().SetType(GetRandomSelectedType(_valec3Items));
          _valec3Items.Add(item);
        }
      }
    }

    /// <summary>
    /// Writes the prototype's nine symbols, reel by reel, into items Count - 4 to Count - 2,
    /// matching the order VygenerujPrototype stores them in. The spin drops each reel by count - 4
    /// items, so these land on rows 0 to 2 and the scored result is the prototype's. Item Count - 1
    /// keeps its random symbol and ends just above view.
    /// </summary>
    private void OsefujVyhry() {

      ChipRunnerWinPrototypeVo prototype = BrainScript.Instance.GetWinPrototypeVoByBet(_sazka, "Levels/ChipRunner") as ChipRunnerWinPrototypeVo;
      StatsScript.Instance.AddBetWinStatVO(_sazka, prototype);

      _valec1Items[_valec1Items.Count - 4].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[0]);
      _valec1Items[_valec1Items.Count - 3].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[1]);
      _valec1Items[_valec1Items.Count - 2].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[2]);

      _valec2Items[_valec2Items.Count - 4].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[3]);
      _valec2Items[_valec2Items.Count - 3].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[4]);
      _valec2Items[_valec2Items.Count - 2].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[5]);

      _valec3Items[_valec3Items.Count - 4].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[6]);
      _valec3Items[_valec3Items.Count - 3].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[7]);
      _valec3Items[_valec3Items.Count - 2].GetComponent<ChipRunnerValecItemScript>().SetType(prototype.SymbolTypes[8]);
    }

    /// <summary>
    /// The int overload of Range excludes its maximum, so types run from 1 to 9.
    /// </summary>
    private int GetRandomType() {
      return UnityEngine.Random.Range(1, 10);
    }

    /// <summary>
    /// Keeps the previous symbol unless a draw from 0 to 99 falls below the change chance. At 50, a
    /// new type from 1 to 9 is drawn half the time, and it can still equal the old one.
    /// </summary>
    private int GetRandomSelectedType(List<GameObject> valecItems, int pravdepodobnostZmeny = 50) {
      int type = _prewRandomType;
      if (UnityEngine.Random.Range(0, 100) < pravdepodobnostZmeny) {
        type = GetRandomType();
      }

      _prewRandomType = type;

      return type;
    }

    /// <summary>
    /// Sums are per line: bet 10 with a type 3 line (12) and a type 8 line (2) gives 120 + 20 = 140
    /// and a multiplier of 14.
    /// </summary>
    private void SpocitajVyhru() {
      _isCountingWin = true;
      _vyherneKombinacie = new List<ChipRunnerWinLineVo>();
      Spocitaj5Lines();
      RecountMultipliers();

      _totalWin = 0;
      _totalWinMultiplier = 0;
      foreach (var vyherneKombinacia in _vyherneKombinacie) {
        _totalWin += (int)(_sazka * vyherneKombinacia._betWinMultiplier);
        _totalWinMultiplier += vyherneKombinacia._betWinMultiplier;
      }
      
      // A win hides the bet controls and shows the gamble button; with a bonus line, gamble and
      // spin stay locked until FeatureGameComplete.
      if (_totalWin > 0) {
        _isWin = true;
        if (!_isAutoSpin) {
          ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT); // Collect
        }

        ListaBot.RiskButton.gameObject.SetActive(true);
        if (_isChipChance) {
          ListaBot.RiskButton.interactable = false;
          ListaBot.SpinButton.interactable = false;
        }
        ListaBot.BetPanel.SetActive(false);
        ListaBot.SazkaPlusButton.gameObject.SetActive(false);
        ListaBot.SazkaMinusButton.gameObject.SetActive(false);
      }

      // A multiplier of 16 or more, such as one type 4 line, plays the shake, coins and
      // BigWinPopup first. The line display starts at 2.6 s, after the 1.5 s shake.
      if (_totalWinMultiplier >= 16) {
        var seqSkakanie = DOTween.Sequence();
        seqSkakanie.SetId(TweensId);

        seqSkakanie.Insert(
          0f,
          gameObject.transform.DOShakePosition(
            duration: 1.5f, strength: new Vector3(3, 3, 0), vibrato: 16, randomness: 90, fadeOut: false));
        seqSkakanie.InsertCallback(0.15f, () => {
          EffectHelper.Instance.ShowParticlesCoinsFall();
        });
        seqSkakanie.InsertCallback(0.3f, () => {
          ScreenHolder.Instance.ShowScreen("BigWinPopup");
        });
        seqSkakanie.InsertCallback(2.6f, ZobrazVyherneKombinacie);
      }
      else {
        ZobrazVyherneKombinacie();
      }

    }

    private void Spocitaj5Lines() {
      _isChipChance = false;
      for (int i = 0; i < linesList.Count; i++) {
        ChipRunnerValecItemScript valec1Item = _valec1Items[linesList[i].Path[0]].GetComponent<ChipRunnerValecItemScript>();
        ChipRunnerValecItemScript valec2Item = _valec2Items[linesList[i].Path[1]].GetComponent<ChipRunnerValecItemScript>();
        ChipRunnerValecItemScript valec3Item = _valec3Items[linesList[i].Path[2]].GetComponent<ChipRunnerValecItemScript>();

        int type = valec1Item._type;
        ChipRunnerWinLineVo winline = new ChipRunnerWinLineVo();

        if (valec2Item._type == type
            && valec3Item._type == type
            ) {
          winline._lineNumber = i;

          winline._items.Add(valec1Item);
          winline._items.Add(valec2Item);
          winline._items.Add(valec3Item);

          winline._symbolType = type;
          _vyherneKombinacie.Add(winline);

          if (i == 0) {
            if (type == 8 || type == 9) {
              _isChipChance = true;
            }
          }
        }
      }
    }

    private void RecountMultipliers() {
      foreach (ChipRunnerWinLineVo winline in _vyherneKombinacie) {
        CountBetMultiplierInWinline(winline);
      }
    }

    /// <summary>
    /// Schedules one line every 1 s plus an extra delay by symbol type. For lines of type 1 then 7:
    /// the first shows at 0.2 s, the second at 1.4 s, and completion comes at 8.4 s. Types without
    /// a case add no extra delay.
    /// </summary>
    private void ZobrazVyherneKombinacie() {
      _winAnimationSequence = DOTween.Sequence();
      _winAnimationSequence.SetId(TweensId);

      float timeToAdd = 0.2f;
      for (int i = 0; i < _vyherneKombinacie.Count; i++) {
        // Copy of i so each callback keeps its own index; this is the position in
        // _vyherneKombinacie, not in linesList.
        int lineNumber = i;
        _winAnimationSequence.InsertCallback(timeToAdd, () => AnimateWinLine(lineNumber));
        timeToAdd += 1f;
        switch (_vyherneKombinacie[i]._symbolType) {
          case 1:
          case 2:
            timeToAdd += 0.2f;
            break;
          case 3:
          case 4:
            timeToAdd += 0.8f;
            break;
          case 5:
          case 6:
            timeToAdd += 1.3f;
            break;
          case 8:
          case 9:
            if (_vyherneKombinacie[i]._lineNumber == 0) {
              timeToAdd += 5f; //bonus line
            }
            else {
              timeToAdd += 0.4f;
            }
            break;
          case 7:
            timeToAdd += 6f;
            break;
        }
      }

      _winAnimationSequence.InsertCallback(timeToAdd, ZobrazVyherneKombinacieComplete);
    }

    /// <summary>
    /// Shows one winning line: it animates the line's items, draws its path and, while counting,
    /// adds its win to the running total.
    /// </summary>
    private void AnimateWinLine(int lineNumber) {

      ClearWinlines();

      ChipRunnerWinLineVo winline = _vyherneKombinacie[lineNumber];

      if (winline._lineNumber == 0) {
        if (winline._symbolType == 9 || winline._symbolType == 8) {
          _ChipRunnerLineSelector.ShowAnimation();
        }
      }

      for (int i = 0; i < winline._items.Count; i++) {
        winline._items[i].Animate(winline._symbolType, i, winline._items.Count);
      }

      // The path runs half an item past both ends. For line {2,1,0}, with width 215 and height
      // 106, the points are (-322.5,120), (-215,120), (0,14), (215,-92) and (322.5,-92).
      Vector3 zeroPosition = new Vector3(-215, -92, 0);

      int width = _itemWidth - 1;
      int height = _itemHeight;

      List<Vector3> path = new List<Vector3>();

      path.Add(zeroPosition + new Vector3(-width / 2f, linesList[winline._lineNumber].Path[0] * height, 0));

      for (int i = 0; i < linesList[winline._lineNumber].Path.Count; i++) {
        path.Add(zeroPosition + new Vector3(i * width, linesList[winline._lineNumber].Path[i] * height, 0));
      }
      path.Add(zeroPosition + new Vector3((linesList[winline._lineNumber].Path.Count - 1) * width + width / 2f, linesList[winline._lineNumber].Path[linesList[winline._lineNumber].Path.Count - 1] * height, 0));

      HighlightLine._path = path;

      HighlightLine.DrawLines(linesList[winline._lineNumber].Color, 4);

      // The shown win grows line by line and reaches the sum of all lines after the last one.
      if (_isCountingWin) {
        _vyhra += (int)(_sazka * winline._betWinMultiplier);
        ListaBot.RefreshWin(true, 0.4f);
      }
    }

    /// <summary>
    /// Types outside 1 to 9 keep 0; the bonus symbols 8 and 9 pay only 2.
    /// </summary>
    private void CountBetMultiplierInWinline(ChipRunnerWinLineVo winline) {
      int vyhraNasobitel = 0;

      switch (winline._symbolType) {
        case 1:
        case 2:
          vyhraNasobitel = 8;
          break;
        case 3:
          vyhraNasobitel = 12;
          break;
        case 4:
          vyhraNasobitel = 16;
          break;
        case 5:
          vyhraNasobitel = 20;
          break;
        case 6:
          vyhraNasobitel = 40;
          break;
        case 7:
          vyhraNasobitel = 60;
          break;
        case 8:
        case 9:
          vyhraNasobitel = 2;
          break;
      }

      winline._betWinMultiplier = vyhraNasobitel;
    }


    /// <summary>
    /// The counting part runs only if the count is still marked as running. Afterwards the flag
    /// clears, the time scale returns to 1 and the items are re-enabled.
    /// </summary>
    private void ZobrazVyherneKombinacieComplete() {
      if (_isCountingWin) {
        if (_isLevelUp) {
          StopAutoSpin();
          ScreenHolder.Instance.ShowScreen("LevelUpPopup");
          _isLevelUp = false;
        }
        if (_totalWin > 0 && !_isChipChance) {
          SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
          ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
        }

        // Soft currency at or below 100 lets the ads button show.
        if (GameModel.Instance._GameState.SoftCurrency <= 100) {
          AdsButtonScript.Instance.DecideShowButton(true);
        }

        if (_isChipChance) {
          ChipRunnerFeatureGameScript.StartFeatureGame();
        }
      }

      _isCountingWin = false;
      Time.timeScale = 1;
      ZobrazVyherneKombinacieFinalClear();
      // With a bonus line, auto spin waits for FeatureGameComplete. Otherwise the click collects a
      // pending win and CollectWin starts the next spin; without a win it spins directly.
      if (_isAutoSpin && !_isChipChance) {
        SpinButtonClick();
      }
    }

    /// <summary>
    /// Runs after _isCountingWin is false, so the visible items are marked not disabled.
    /// </summary>
    private void ZobrazVyherneKombinacieFinalClear() {
      ClearWinlines();
      foreach (List<GameObject> valec in _valce) {
        for (int i = 0; i < 3; i++) {
          valec[i].GetComponent<ChipRunnerValecItemScript>().SetIsDisabled(_isCountingWin);
        }
      }
    }

    /// <summary>
    /// During counting, the visible rows, which are exactly the first three items of each reel, get
    /// the disabled state set to true.
    /// </summary>
    private void ClearWinlines() {
      foreach (ChipRunnerWinLineVo winline in _vyherneKombinacie) {
        foreach (ChipRunnerValecItemScript item in winline._items) {
          item.StopAnimation();
        }
      }
      foreach (List<GameObject> valec in _valce) {
        for (int i = 0; i < 3; i++) {
          valec[i].GetComponent<ChipRunnerValecItemScript>().SetIsDisabled(_isCountingWin);
        }
      }

      HighlightLine.SetVisible(false);
    }

    /// <summary>
    /// Resumes after the feature game: it unlocks gamble and spin, and continued auto spin then
    /// collects the win.
    /// </summary>
    public void FeatureGameComplete() {
      _isChipChance = false;
      ListaBot.RefreshWin(true, 0.4f);
      ListaBot.RiskButton.interactable = true;
      ListaBot.SpinButton.interactable = true;
      if (_totalWin > 0) {
        SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true);
        ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
      }

      if (_isAutoSpin) {
        SpinButtonClick();
      }
    }

    public void SetMaxBet() {
      ListaBot.SetMaxBet(_sazkyList);

      RefreshButtons();
    }

    /// <summary>
    /// Only sets the flag; the popup shows at the end of the next line display.
    /// </summary>
    public void SetLevelUp() {
      _isLevelUp = true;
    }

    /// <summary>
    /// Runs 10000 random boards through the normal scorer, stores each as a prototype, then writes
    /// the level's binary files. The reels are left holding three items each.
    /// </summary>
    private void Generuj() {
      for (int k = 0; k < 10000; k++) {
        NaplnValceDebug();
        _vyherneKombinacie = new List<ChipRunnerWinLineVo>();
        Spocitaj5Lines();
        RecountMultipliers();
        VygenerujPrototype();
      }

      WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] { "Levels/ChipRunner" });
      WinPrototypes.Instance.Logguj("Levels/ChipRunner");
    }

    private void VygenerujPrototype() {
      // IsWin is true when any line wins, and BetWinMultiplier is the sum of the line multipliers.
      ChipRunnerWinPrototypeVo prototype = new ChipRunnerWinPrototypeVo {BetWinMultiplier = 0, IsWin = _vyherneKombinacie.Count >= 1, IsChipChance = _isChipChance};
      foreach (ChipRunnerWinLineVo vo in _vyherneKombinacie) {
        prototype.BetWinMultiplier += vo._betWinMultiplier;
      }

      for (int i = 0; i < _valce.Count; i++) {
        for (int j = 0; j < _valce[i].Count; j++) {
          prototype.SymbolTypes.Add(_valce[i][j].GetComponent<ChipRunnerValecItemScript>()._type);
        }
      }

      WinPrototypes.Instance.AddPrototype(prototype, "Levels/ChipRunner");
    }

    /// <summary>
    /// Kills every tagged tween so that no callback reaches a destroyed engine.
    /// </summary>
    private void OnDestroy() {
      DOTween.Kill(TweensId);
      StatsScript.Instance.SlotPlayEnd();
    }

    /// <summary>
    /// TogglePause flips the pause state rather than setting it, so this relies on disable and
    /// enable alternating: tweens pause on disable and resume on enable.
    /// </summary>
    private void OnDisable() {
      DOTween.TogglePause(TweensId);
    }

    private void OnEnable() {
      DOTween.TogglePause(TweensId);
    }
  }
}
