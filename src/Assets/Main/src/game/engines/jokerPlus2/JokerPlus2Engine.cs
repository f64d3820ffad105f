/*
 * Runs a three-reel, three-row slot level. Init picks the stake, builds 27 paylines, wires the bar
 * buttons and fills the reels. A spin charges the stake, writes a prototype from BrainScript into
 * the reels' final cells and plays a DOTween timeline that starts and stops each reel. It then
 * scores the paylines and a full-grid bonus, sums the multipliers and animates each winning line
 * while ListaBot counts the win. The flags _isSpinning, _isCountingWin, _isWin and _isAutoSpin
 * gate the buttons through RefreshButtons and decide what a spin click does; autospin keeps going
 * by calling SpinButtonClick again after the win display or after CollectWin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.app.components;
using Assets.Main.src.game.components;
using UnityEngine.UI;
using Assets.Main.src.app.model;
using Assets.External_Assets.Utils;
using Assets.Main.src.game.common;
using DG.Tweening;

namespace Assets.Main.src.game.engines.jokerPlus2
{		
	public class JokerPlus2Engine : MonoBehaviour, ILevelEngine
	{
		/// <summary>
		/// Because this is a const false, the Generuj branch in Init is compiled but only taken if
		/// this value is changed.
		/// </summary>
		public const bool IS_GENERATOR_MODE = false;
		
		public ValecScript Valec1;
		public ValecScript Valec2;
		public ValecScript Valec3;
		
		public HighlightLine HighlightLine;
		
		public ListaBotScript ListaBot { get; set; }
		public Button MenuButton { get; set; }
		public Button BackButton { get; set; }
		
		/// <summary>
		/// Stake charged per spin and multiplied by each winning line's multiplier; it is always an
		/// entry of _sazkyList, so its IndexOf position drives bet stepping and the bet button
		/// states.
		/// </summary>
		public int _sazka { get; set; }
		public int _vyhra { get; set; }
		/// <summary>
		/// _totalWin adds the stake times the multiplier, truncated line by line, while
		/// _totalWinMultiplier adds the raw multipliers and is what the big-win threshold compares.
		/// </summary>
		public int _totalWin { get; set; }
		public float _totalWinMultiplier { get; set; }
		/// <summary>
		/// Winning lines of the last evaluation, rebuilt on each spin; highlighting, line animation
		/// and ClearWinlines all read this list.
		/// </summary>
		public List<JokerPlus2WinLineVo> _vyherneKombinacie = new List<JokerPlus2WinLineVo>();
		
		public bool _isAutoSpin { get; set; }
		
		private List<int> _sazkyList;	
		private List<ValecScript> _valce;
		private List<LineDefinitionVo> linesList = new List<LineDefinitionVo>();
		/// <summary>
		/// Replaced only by a prototype holding at least nine symbols; they are ordered reel by
		/// reel (indexes 0-2 for Valec1, 3-5 for Valec2, 6-8 for Valec3), and
		/// SpinValecSequenceComplete depends on that order.
		/// </summary>
		private WinPrototypeVo LastPrototype = new WinPrototypeVo();
		
		private const int _itemWidth = 170;
		/// <summary>
		/// Row height passed to every reel in InitValce and also used as the vertical step when
		/// drawing a payline.
		/// </summary>
		private const int _itemHeight = 106;
		private bool _isSpinning = false;
		/// <summary>
		/// True from the start of scoring until the win display ends; while set, bet, back and risk
		/// clicks are ignored and a spin click only speeds up time.
		/// </summary>
		private bool _isCountingWin = false;
		/// <summary>
		/// Set when a spin wins or bonus games are pending, and cleared in CollectWin; while set, a
		/// spin click collects instead of spinning.
		/// </summary>
		private bool _isWin = false;
		private bool _isLevelUp = false;
		/// <summary>
		/// Last type returned by GetRandomSelectedType, shared across every list it builds, so a
		/// repeat can carry over from one reel's list to the next.
		/// </summary>
		private int _prewRandomType = 1;
		
		private Sequence SpinSequence;
		private Sequence _winAnimationSequence;
		
		/// <summary>
		/// Every sequence is tagged with this id, so OnDestroy, OnDisable and OnEnable can kill or
		/// pause all of them together.
		/// </summary>
		public const string TweensId = "JokerPlus2TweensId";
		

		void Awake()
		{
			
		}
		
		void Start()
		{
			
		}
		
		public void Init()
		{		
			// Stake choice: the saved selected bet if it is in the list, otherwise the level's
			// MaxBet, otherwise the first entry. For example, with list {10,20,50}, a saved 30 and
			// MaxBet 20, the stake becomes 20.
			_sazkyList = ProfileScript.Instance.BetList;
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
			
			// The order Valec1, Valec2, Valec3 sets the symbol order that VygenerujPrototype
			// writes into prototypes.
			_valce = new List<ValecScript>() { Valec1, Valec2, Valec3 };
			
			// Paylines must exist before any evaluation, because SpocitajLines and AnimateWinLine
			// index linesList.
			DefineLines();
			
			//listenery
			ListaBot.SpinButton.onClick.AddListener(SpinButtonClick);
			ListaBot.SazkaPlusButton.onClick.AddListener(SazkaPlusButtonClick);
			ListaBot.SazkaMinusButton.onClick.AddListener(SazkaMinusButtonClick);
			ListaBot.RiskButton.onClick.AddListener(RiskButtonClick);			
			MenuButton.onClick.AddListener(MenuButtonClick);
			BackButton.onClick.AddListener(BackButtonClick);
			
			StatsScript.Instance.SlotPlayStart();
			
			// The win data generator runs when the level starts in generator mode, before the play
			// fill: its five-symbol reels would read past the index that fill leaves.
			if (IS_GENERATOR_MODE) Generuj();
			
			NaplnValce();
			
			InitValce();
						
			// Bonus games left over from a previous session restore the collect state, so the
			// first spin click collects them instead of spinning.
			if (GameModel.Instance._GameState.ActionGames > 0 || GameModel.Instance._GameState.SuperGames > 0 || GameModel.Instance._GameState.HyperGames > 0 || GameModel.Instance._GameState.MegaGames > 0)
			{
				_isWin = true;
				ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);//spin button sa sam kliknutim zmeni na collect
			}
			
			ListaBot.RefreshWin(false, 0.4f);
			ListaBot.RefreshBet();
			RefreshButtons();
		}		

		/// <summary>
		/// StopAutoSpin runs before the interactable check and calls RefreshButtons, so a back
		/// click that only autospin was blocking passes the check once nothing else is pending.
		/// </summary>
		public void BackButtonClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			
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
		/// When the spin button is disabled, only the flag and button state are set; the spin chain
		/// picks up the flag later in ZobrazVyherneKombinacieComplete or CollectWin.
		/// </summary>
		public void StartAutoSpin()
		{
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
		
		/// <summary>
		/// The button returns to collect if a win is still pending, so stopping autospin never
		/// hides an uncollected win.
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
		
		/// <summary>
		/// Acts only on a pending win once counting has finished; spin and risk are disabled until
		/// the gamble popup ends, and DoubleUpComplete turns spin back on.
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
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			
			ScreenHolder.Instance.ShowScreen("OptionsPopup");
		}
		
		/// <summary>
		/// Steps down one entry and wraps from the first entry to MaxBet's entry. For example, with
		/// {10,20,50} and MaxBet 50, 10 goes to 50. The result is saved as the selected bet.
		/// </summary>
		void SazkaMinusButtonClick()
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
				_sazka = _sazkyList[_sazkyList.IndexOf(_sazka) - 1];
			}
			GameModel.Instance._GameState.CurrentSelectedBet = _sazka;
			GameModel.Instance.Save();
			
			ListaBot.RefreshBet();
			RefreshButtons();
		}

		/// <summary>
		/// Steps up one entry and wraps from MaxBet's entry to the first. For example, with
		/// {10,20,50} and MaxBet 20, 20 goes to 10.
		/// </summary>
		void SazkaPlusButtonClick()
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
		/// While spinning, autospinning or holding a win, all four buttons are locked. Otherwise
		/// plus is on only below MaxBet's entry and minus only above the first entry.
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
		
		void DefineLines()
		{
			//prejdem sa zprava doprava	
			for (int i3 = 2; i3 >= 0; i3--)
			{
				for (int i2 = 2; i2 >= 0; i2--)
				{
					for (int i1 = 2; i1 >= 0; i1--)
					{
						linesList.Add(new LineDefinitionVo(ColorHelper.HexToColor("FFFFFF"), new List<int>() {i3, i2, i1 }));
					}
				}
			}
		}
		
		/// <summary>
		/// One button, four meanings depending on state: speed up the win count, speed up the spin,
		/// collect a pending win, or start a new spin.
		/// </summary>
		void SpinButtonClick()
		{
			if (!ListaBot.SpinButton.interactable)
			{
				return;
			}
			
			if (_isCountingWin)
			{
				// 0.21 lies just past the first line callback at 0.2, so speeding up only starts
				// once counting is visible; Time.timeScale is global and is reset to 1 at the end
				// of the spin and of the win display.
				if (_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
				{
					Time.timeScale = 3;
				}
				return;
			}
			
			if (_isSpinning)
			{
				// The spin timeline lasts 2.26 s, so a click speeds it up only before 1.76 s,
				// ahead of the 0.5 s reserve at the end.
				if (SpinSequence.Elapsed(true) < SpinSequence.Duration(true) - 0.5f) 
				{
					Time.timeScale = 3;
				}
				
				return;
			}
			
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
		/// Reached from RecountActionGamesComplete. Pending action, super, hyper or mega games lock
		/// spin and open their popup; otherwise autospin goes straight into the next spin.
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
		/// _isWin is still set here, so the SpinButtonClick that follows takes the collect path.
		/// </summary>
		public void DoubleUpComplete()
		{
			ListaBot.RefreshWin(false, 0.4f);
			ListaBot.SpinButton.interactable = true;
			
			SpinButtonClick();
		}
		
		/// <summary>
		/// If the rate dialog is shown, autospin stops; otherwise a running autospin is restarted
		/// through StartAutoSpin.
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
		/// With too little currency, autospin stops and the no-cash flow runs before anything is
		/// charged.
		/// </summary>
		void Spin()
		{
			if (GameModel.Instance._GameState.SoftCurrency < _sazka)
			{
				StopAutoSpin();			
				BonusControllerScript.Instance.NoCash();
				return;
			}
			
			// Reel contents are decided before the stake is charged and before the reels move.
			OsefujVyhry();
			
			StatsScript.Instance.SpinClicked();
			
			PaymentsScript.Instance.AddSoftCurrency(-_sazka);
			ProfileScript.Instance.AddExperience(ProfileScript.Instance.GetRewardExperienceByBet(_sazka), "Levels/JokerPlus2");
			
			_isSpinning = true;
			RefreshButtons();
			
			SoundManager.PlaySFX(Valec3.gameObject, SoundModel.Instance.ValecSpining);
			
			// Timeline: rotations start at 0, 0.02 and 0.04; the reels stop at 0.86, 1.16 and
			// 1.46; each stop sound plays 0.2 s after its stop (1.06, 1.36, 1.66); OnSpinComplete
			// follows at 2.26.
			float elapsed = 0;
			SpinSequence = DOTween.Sequence();
			SpinSequence.SetId(TweensId);
			
			SpinSequence.InsertCallback(elapsed, () => {
				Valec1.Rotate(15);
			});
			elapsed += 0.02f;
			
			SpinSequence.InsertCallback(elapsed, () => {
				Valec2.Rotate(15);
			});
			elapsed += 0.02f;
			
			SpinSequence.InsertCallback(elapsed, () => {
				Valec3.Rotate(15);
			});
			elapsed += 0.02f;
			
			elapsed += 0.8f;
			
			SpinSequence.InsertCallback(elapsed, () => {
				Valec1.Stop();
			});
			elapsed += 0.2f;
			SpinSequence.InsertCallback(elapsed, () => {
				SpinValecSequenceComplete(Valec1);
			});
			elapsed += 0.1f;
			
			SpinSequence.InsertCallback(elapsed, () => {
				Valec2.Stop();
			});
			elapsed += 0.2f;
			SpinSequence.InsertCallback(elapsed, () => {
				SpinValecSequenceComplete(Valec2);
			});
			elapsed += 0.1f;
			
			SpinSequence.InsertCallback(elapsed, () => {
				Valec3.Stop();
			});
			elapsed += 0.2f;
			SpinSequence.InsertCallback(elapsed, () => {
				SpinValecSequenceComplete(Valec3);
			});
			elapsed += 0.1f;
			
			elapsed += 0.5f; //rezerva
			
			SpinSequence.InsertCallback(elapsed, OnSpinComplete);
		}

		/// <summary>
		/// Also plays the joker sound when any of this reel's three prototype cells holds type 9.
		/// </summary>
		void SpinValecSequenceComplete(ValecScript valec)
		{
			SoundManager.StopSFXObject(valec.gameObject);
			SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.ValecStop);
			
			if (valec == Valec1)
			{
				if (LastPrototype.SymbolTypes[0] == 9 || LastPrototype.SymbolTypes[1] == 9 || LastPrototype.SymbolTypes[2] == 9)
				{
					SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.JokerPlus2PadolJoker);
				}
			}
			if (valec == Valec2)
			{
				if (LastPrototype.SymbolTypes[3] == 9 || LastPrototype.SymbolTypes[4] == 9 || LastPrototype.SymbolTypes[5] == 9)
				{
					SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.JokerPlus2PadolJoker);
				}
			}
			if (valec == Valec3)
			{
				if (LastPrototype.SymbolTypes[6] == 9 || LastPrototype.SymbolTypes[7] == 9 || LastPrototype.SymbolTypes[8] == 9)
				{
					SoundManager.PlaySFX(valec.gameObject, SoundModel.Instance.JokerPlus2PadolJoker);
				}
			}
			
			
		}
		
		/// <summary>
		/// Time scale is reset before scoring. _isSpinning is cleared only after scoring has set
		/// _isWin, so the bet buttons stay locked on a win.
		/// </summary>
		void OnSpinComplete()
		{			
			Time.timeScale = 1;
			
			SpocitajVyhru();
			
			_isSpinning = false;
			RefreshButtons();
		}
		
		void InitValce()
		{
			Valec1.Init("ValecItems/JokerPlus2ValecItem", _itemHeight, 3, false);
			Valec2.Init("ValecItems/JokerPlus2ValecItem", _itemHeight, 3, false);
			Valec3.Init("ValecItems/JokerPlus2ValecItem", _itemHeight, 3, false);
		}
		
		/// <summary>
		/// Each reel gets a 40-symbol rotation list and three final symbols, each drawn with a 90 %
		/// chance of changing type from the previous draw.
		/// </summary>
		void NaplnValce()
		{
			List<int> valecSymbols = new List<int>();
			int itemsInRotate = 40;
			int pravdepodobnostZmeny = 90;
			for (int i = 0; i < itemsInRotate; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec1._rotateItemsTypes = valecSymbols;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < itemsInRotate; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec2._rotateItemsTypes = valecSymbols;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < itemsInRotate; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec3._rotateItemsTypes = valecSymbols;
			
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec1.SetLastItems(valecSymbols);
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec2.SetLastItems(valecSymbols);
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec3.SetLastItems(valecSymbols);
		}
		
		/// <summary>
		/// The random fill is kept only when BrainScript returns no prototype or one with fewer
		/// than nine symbols; otherwise the prototype overwrites each reel's three final symbols.
		/// </summary>
		void OsefujVyhry()
		{
			NaplnValce();
			
	        WinPrototypeVo prot = BrainScript.Instance.GetWinPrototypeVoByBet(_sazka, "Levels/JokerPlus2") as WinPrototypeVo;
			if (prot == null) { Debug.LogError(" OsefujVyhry() prot == null "); }
			
																
			StatsScript.Instance.AddBetWinStatVO(_sazka, prot);

			// prototypy
			if (prot != null && prot.SymbolTypes.Count >= 9)
			{
				Valec1.SetLastItems(prot.SymbolTypes.GetRange(0, 3).ToList());
				Valec2.SetLastItems(prot.SymbolTypes.GetRange(3, 3).ToList());
				Valec3.SetLastItems(prot.SymbolTypes.GetRange(6, 3).ToList());
				LastPrototype = prot;
			}
		}
		
				
		/// <summary>
		/// Keeps the previous type unless a roll of 0-99 falls below pravdepodobnostZmeny. With the
		/// default of 90, a new type from 1-9 is drawn 90 % of the time.
		/// </summary>
		int GetRandomSelectedType(List<int> valecSymbols, int pravdepodobnostZmeny = 90)
		{
			int randomType = _prewRandomType;
			if (UnityEngine.Random.Range(0,100) < pravdepodobnostZmeny)
			{
				randomType = GetRandomType();
			}

            //zabrani tomu aby neprisli 3 jokery za sebou
            bool jokerIsInList = true;
            // A 9 is kept only if the list has no 9 yet; otherwise it is re-rolled once to 1-4,
            // which ends the loop. So a list built only through this method holds at most one 9.
            // For example, {3,9} plus a rolled 9 gets a 1-4 instead.
            while (jokerIsInList && randomType == 9)
            {
                jokerIsInList = false;
                foreach (int i in valecSymbols)
                {
                    if (i == 9)
                    {
                        jokerIsInList = true;
                        randomType = GetRandomLowType();
                    }
                }
            }

            _prewRandomType = randomType;
            return randomType;			
		}
		
		int GetRandomType()
		{
			// The int Range excludes its maximum, so this gives 1-9, GetRandomTypeNonJoker gives
			// 1-8 and GetRandomLowType gives 1-4.
			return UnityEngine.Random.Range(1, 10);
		}
		
		int GetRandomTypeNonJoker()
		{
            return UnityEngine.Random.Range(1, 9);
		}
		
		int GetRandomLowType()
		{
			return UnityEngine.Random.Range(1, 5);
		}
		
		/// <summary>
		/// Scoring order: paylines, then the full grid, then multipliers, then totals. The
		/// multipliers must be set before the totals read them.
		/// </summary>
		void SpocitajVyhru()
		{
			_isCountingWin = true;
			
			_vyherneKombinacie = new List<JokerPlus2WinLineVo>();
			
			SpocitajLines();
			SpocitajWinX2();
			
			FixAndRecountMultipliers();
			
			_totalWin = 0;
			_totalWinMultiplier = 0;
			foreach (JokerPlus2WinLineVo winLine in _vyherneKombinacie)
			{
				// Each line is truncated separately. For example, a stake of 25 with a 1.5
				// multiplier adds 37.
				_totalWin += (int)(_sazka * winLine._betWinMultiplier);
				_totalWinMultiplier += winLine._betWinMultiplier;
			}

			
			if (_totalWin > 0)
			{
				_isWin = true;
				if (!_isAutoSpin)
				{
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(SpinButtonScript.STATE_COLLECT);
				}
				
				ListaBot.RiskButton.gameObject.SetActive(true);
				
				ListaBot.BetPanel.SetActive(false);
				ListaBot.SazkaPlusButton.gameObject.SetActive(false);
				ListaBot.SazkaMinusButton.gameObject.SetActive(false);
			}
			
			// A big win shakes the screen for 1.5 s, drops coins at 0.15 s, opens the popup at 0.3
			// s and starts the line display at 2.6 s.
			if (_totalWinMultiplier >= ProfileScript.BIG_WIN_MULTIPLIER_MIN)
			{
				Sequence seq = DOTween.Sequence();
				seq.SetId(TweensId);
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
		/// Scores all 27 paths and appends a win line for each path where every cell matches the
		/// path's symbol or is a 9.
		/// </summary>
		void SpocitajLines()
		{
			for (int i = 0; i < linesList.Count; i++)
			{
				// _valecItems index 0 sits before the visible rows, so path rows 0-2 map to items
				// 1-3.
				JokerPlus2ValecItemScript item1 = Valec1._valecItems[linesList[i].Path[0]+1].Item.GetComponent<JokerPlus2ValecItemScript>();
				JokerPlus2ValecItemScript item2 = Valec2._valecItems[linesList[i].Path[1]+1].Item.GetComponent<JokerPlus2ValecItemScript>();
				JokerPlus2ValecItemScript item3 = Valec3._valecItems[linesList[i].Path[2]+1].Item.GetComponent<JokerPlus2ValecItemScript>();
				
				// The line's symbol is the first non-9 cell from the left; a 9 acts as a wildcard
				// for it.
				int symbolType = 0;
				if (item1._type != 9)
				{
					symbolType = item1._type;
				}
				else if (item2._type != 9)
				{
					symbolType = item2._type;
				}
				else if (item3._type != 9)
				{
					symbolType = item3._type;
				}
				else
				{
					symbolType = 9;
				}
				
				JokerPlus2WinLineVo symbolWinLine = new JokerPlus2WinLineVo();
				symbolWinLine._symbolType = symbolType;
				
				symbolWinLine._jokerCount = 0;
				if (item1._type == 9) symbolWinLine._jokerCount++;
				if (item2._type == 9) symbolWinLine._jokerCount++;
				if (item3._type == 9) symbolWinLine._jokerCount++;
				
				// Three 9s produce one line for each type 1-8. With the multipliers below this
				// sums to 1.5×4 + 6×2 + 9 + 30 = 57 for that single path.
				if (symbolWinLine._jokerCount == 3)
				{
					//3 jokery, vytvorim winlines so vsetkymi mozne symboli
					for (int type = 1; type < 9; type++)
					{
						symbolWinLine = new JokerPlus2WinLineVo();
						symbolWinLine._symbolType = type;
						symbolWinLine._lineNumber = i;
						symbolWinLine._jokerCount = 3;
						symbolWinLine._items.Add(item1);
						symbolWinLine._items.Add(item2);
						symbolWinLine._items.Add(item3);
						
						_vyherneKombinacie.Add(symbolWinLine);
					}
					
					continue;
				}
				
				// For example, 9,5,9 gives symbol 5 with two jokers and wins 6×. 4,9,2 gives
				// symbol 4 and loses on the third cell.
				if ((item1._type == symbolType || item1._type == 9) &&
					(item2._type == symbolType || item2._type == 9) &&
					(item3._type == symbolType || item3._type == 9))
				{
					symbolWinLine._lineNumber = i;
					
					symbolWinLine._items.Add(item1);
					symbolWinLine._items.Add(item2);
					symbolWinLine._items.Add(item3);
					
					_vyherneKombinacie.Add(symbolWinLine);
				}
			}	
		}
		
		/// <summary>
		/// Adds one extra nine-item line when all nine visible cells share a type from 1-4. A full
		/// grid of 2s scores 27 paths at 1× plus this line at 27×, for a total of 54×.
		/// </summary>
		void SpocitajWinX2()
		{
			JokerPlus2ValecItemScript vi11 = Valec1._valecItems[1].Item.GetComponent<JokerPlus2ValecItemScript>();
			JokerPlus2ValecItemScript vi12 = Valec1._valecItems[2].Item.GetComponent<JokerPlus2ValecItemScript>();
			JokerPlus2ValecItemScript vi13 = Valec1._valecItems[3].Item.GetComponent<JokerPlus2ValecItemScript>();
			
			JokerPlus2ValecItemScript vi21 = Valec2._valecItems[1].Item.GetComponent<JokerPlus2ValecItemScript>();
			JokerPlus2ValecItemScript vi22 = Valec2._valecItems[2].Item.GetComponent<JokerPlus2ValecItemScript>();
			JokerPlus2ValecItemScript vi23 = Valec2._valecItems[3].Item.GetComponent<JokerPlus2ValecItemScript>();
			
			JokerPlus2ValecItemScript vi31 = Valec3._valecItems[1].Item.GetComponent<JokerPlus2ValecItemScript>();
			JokerPlus2ValecItemScript vi32 = Valec3._valecItems[2].Item.GetComponent<JokerPlus2ValecItemScript>();
			JokerPlus2ValecItemScript vi33 = Valec3._valecItems[3].Item.GetComponent<JokerPlus2ValecItemScript>();
			
			JokerPlus2WinLineVo winLine = new JokerPlus2WinLineVo();
			int symbolType = vi11._type;
			
			winLine._symbolType = symbolType;
			
			if (symbolType == 1 || symbolType == 2 || symbolType == 3 || symbolType == 4)
			{
				if (
					vi11._type == symbolType && 
					vi12._type == symbolType && 
					vi13._type == symbolType && 
					
					vi21._type == symbolType && 
					vi22._type == symbolType && 
					vi23._type == symbolType && 

					vi31._type == symbolType && 
					vi32._type == symbolType && 
					vi33._type == symbolType
				)
				{
					winLine._jokerCount = 0;
					// Line number -1 marks the full-grid line; AnimateWinLine then colours it
					// yellow and draws no path, and the win display gives it 1.5 s extra.
					winLine._lineNumber = -1;
					
					winLine._items.Add(vi11);
					winLine._items.Add(vi12);
					winLine._items.Add(vi13);
					
					winLine._items.Add(vi21);
					winLine._items.Add(vi22);
					winLine._items.Add(vi23);
					
					winLine._items.Add(vi31);
					winLine._items.Add(vi32);
					winLine._items.Add(vi33);
					
					_vyherneKombinacie.Add(winLine);
				}
			}
		}
				
		
		void FixAndRecountMultipliers()
		{
			foreach (JokerPlus2WinLineVo winLine in _vyherneKombinacie)
			{
				CountBetMultiplierInWinline(winLine);
			}
		}
		
		/// <summary>
		/// Types 1-4 pay 1×, or 1.5× with a joker, on a three-cell line and 27× on the nine-cell
		/// grid. Types 5 and 6 pay 4× or 6×, type 7 6× or 9×, and type 8 20× or 30×. Any other type
		/// pays 0.
		/// </summary>
		private void CountBetMultiplierInWinline(JokerPlus2WinLineVo winline)
		{
			float multiplier = 0;
			switch (winline._symbolType)
			{
				case 1:
				case 2:
				case 3:
				case 4:
					//klasicna win line, 3x rovnaky symbol
					if (winline._items.Count == 3)
					{
						if (winline._jokerCount > 0)
						{
							multiplier = 1.5f;
						}
						else
						{
							multiplier = 1;
						}
					}
					
					//3x3 win 27
					if (winline._items.Count == 9)
					{
						multiplier = 27;
					}
					
					break;
					
				case 5:
				case 6:
					if (winline._jokerCount > 0)
					{
						multiplier = 6;
					}
					else
					{
						multiplier = 4;
					}
					break;
					
				case 7:
					if (winline._jokerCount > 0)
					{
						multiplier = 9;
					}
					else
					{
						multiplier = 6;
					}
					break;
					
				case 8:
					if (winline._jokerCount > 0)
					{
						multiplier = 30;
					}
					else
					{
						multiplier = 20;
					}
					break;
			}
			
			winline._betWinMultiplier = multiplier;
		}
		
		/// <summary>
		/// Each line's callback fires at the running elapsed time. For example, two plain type-2
		/// lines then a joker type-8 line fire at 0.2, 1.0 and 1.8, and completion runs at 1.8 +
		/// 0.8 + 0.7 + 5 + 0.1 = 8.4.
		/// </summary>
		void ZobrazVyherneKombinacie()
		{
			HighlightWinItems();
			
			_winAnimationSequence = DOTween.Sequence();
			_winAnimationSequence.SetId(TweensId);
			float elapsed = 0.2f;
			for (int j = 0; j < _vyherneKombinacie.Count; j++)
			{
				// j is copied because a for-loop variable is shared by every lambda; without the
				// copy each callback would see the final count.
				var lineOrder = j;
				
				// animTime is the duration passed to ListaBot.RefreshWin for this line and grows
				// the same way as the gap to the next line.
				var animTime = 0.5f;
				if (_vyherneKombinacie[j]._jokerCount > 0) animTime += 0.7f;
				if (_vyherneKombinacie[j]._lineNumber == -1) animTime += 1.5f;
				
				_winAnimationSequence.InsertCallback(elapsed, () => {
					AnimateWinLine(lineOrder, animTime);
				});
				
				elapsed += 0.8f;
				if (_vyherneKombinacie[j]._jokerCount > 0) elapsed += 0.7f;
				if (_vyherneKombinacie[j]._lineNumber == -1) elapsed += 1.5f;
				if (_vyherneKombinacie[j]._symbolType == 5 || _vyherneKombinacie[j]._symbolType == 6 || _vyherneKombinacie[j]._symbolType == 7) elapsed += 1f;
				if (_vyherneKombinacie[j]._symbolType == 8) elapsed += 5f;
			}
			
			elapsed += 0.1f;
			
			_winAnimationSequence.InsertCallback(elapsed, ZobrazVyherneKombinacieComplete);
			
			
		}
		
		/// <summary>
		/// Dims every item on every reel, then re-enables only the items that belong to a winning
		/// line; nothing is dimmed when there is no win.
		/// </summary>
		void HighlightWinItems()
		{
			if (_vyherneKombinacie.Count <= 0)
			{
				return;
			}
			
			foreach (ValecScript valec in _valce)
			{
				foreach (IValecItemScript item in valec._valecItems)
				{
					item.Item.GetComponent<JokerPlus2ValecItemScript>().SetIsDisabled(true);
				}
			}
			
			for (int j = 0; j < _vyherneKombinacie.Count; j++)
			{
				foreach (JokerPlus2ValecItemScript item in _vyherneKombinacie[j]._items)
				{
					item.SetIsDisabled(false);
				}
			}
		}
		
		/// <summary>
		/// Stops the previous line's animations first, so only one line animates at a time.
		/// </summary>
		void AnimateWinLine(int lineOrder, float animTime = 0.4f)
		{
			ClearWinlines();
			
			JokerPlus2WinLineVo winline = _vyherneKombinacie[lineOrder];

			for (int i = 0; i < winline._items.Count; i++)
			{
				Color color = Color.yellow;
				if (winline._lineNumber >= 0)
				{
					color = linesList[winline._lineNumber].Color;
				}
				
				winline._items[i].Animate(winline._symbolType, i, winline._items.Count, color, lineOrder, winline._lineNumber, winline._jokerCount);
			}
			
			
			if (winline._lineNumber != -1)
			{
				//uzkreslim celu linku
				//prve policko sa krajsie ukaze v druhom riadku, na prvom reely sa ukaze uprostred policka
				//analogicky posledne na 2., na 3. riadku sa ukaze uprostred policka
				Vector3 start = new Vector3(-193f, -86f, 0);
				// This local width of 194 hides the 170 field, so the points of a drawn line are
				// 194 apart.
				var _itemWidth = 194;
				
				List<Vector3> path = new List<Vector3>();
				// For line {2,2,1} the points are (-290,126), (-193,126), (1,126), (195,20) and
				// (292,20), with half-width lead-ins at both ends.
				path.Add(start + new Vector3(-_itemWidth / 2f, linesList[winline._lineNumber].Path[0] * _itemHeight, 0));
				
				for (int i = 0; i < linesList[winline._lineNumber].Path.Count; i++)
				{
					path.Add(start + new Vector3(i * _itemWidth, linesList[winline._lineNumber].Path[i] * _itemHeight, 0));
				}
				
				path.Add(start + new Vector3((linesList[winline._lineNumber].Path.Count-1) * _itemWidth + _itemWidth / 2f, linesList[winline._lineNumber].Path[linesList[winline._lineNumber].Path.Count-1] * _itemHeight, 0));
				
				HighlightLine._path = path;
				HighlightLine.DrawLines(linesList[winline._lineNumber].Color, 6);
			}
			
			// The shown win grows only while counting, so an AnimateWinLine call outside counting
			// does not change _vyhra.
			if (_isCountingWin)
			{
				_vyhra += (int)(_sazka * winline._betWinMultiplier);
			}
			
			
			if (_isCountingWin)
			{
				ListaBot.RefreshWin(true, animTime);
			}
		}
		
		/// <summary>
		/// A pending level-up stops autospin and shows its popup, which is consumed here; a win
		/// enables the blinking gamble button with its sound.
		/// </summary>
		void ZobrazVyherneKombinacieComplete()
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
                    ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
				}

                if (GameModel.Instance._GameState.SoftCurrency <= 100)
                {
                    AdsButtonScript.Instance.DecideShowButton(true);
                }
            }
			
			// _isCountingWin is cleared before the final clear, so SetIsDisabled(false) re-enables
			// every item. The autospin click then sees _isWin and collects or spins.
			_isCountingWin = false;
			Time.timeScale = 1;
			
			ZobrazVyherneKombinacieFinalClear();
			
			if (_isAutoSpin)
			{
				SpinButtonClick();
			}
		}
		
		/// <summary>
		/// Resets the first five items of each reel to the current counting state.
		/// </summary>
		void ZobrazVyherneKombinacieFinalClear()
		{
			ClearWinlines();
			
			foreach (ValecScript valec in _valce)
			{
				for (int j = 0; j < 5; j++)
				{
					valec._valecItems[j].Item.GetComponent<JokerPlus2ValecItemScript>().SetIsDisabled(_isCountingWin);
				}
			}
		}
		
		/// <summary>
		/// Stops the animation on every item of every current win line and hides the drawn line.
		/// </summary>
		void ClearWinlines()
		{
			foreach (JokerPlus2WinLineVo winline in _vyherneKombinacie)
			{
				foreach (JokerPlus2ValecItemScript valecItem in winline._items)
				{
	                valecItem.StopAnimation();
				}
			}
			
			HighlightLine.SetVisible(false);
		}
		
		/// <summary>
		/// After ListaBot sets the maximum bet, the button states are re-evaluated against the new
		/// stake.
		/// </summary>
		public void SetMaxBet()
		{
			ListaBot.SetMaxBet(_sazkyList);
			RefreshButtons();
		}

        /// <summary>
        /// The flag is acted on only at the end of the next win display, and only while counting is
        /// still in progress.
        /// </summary>
        public void SetLevelUp()
        {
            _isLevelUp = true;
        }

		
		
//		DEBUG
//		
		void NaplnValceDebug()
		{
			// The previous type is seeded with 1-8 so the first draw cannot start from a 9; a 60 %
			// change chance builds five-symbol rotation lists. All three reels share the same
			// final symbols.
			List<int> valecSymbols = new List<int>();
			_prewRandomType = GetRandomTypeNonJoker();
            int pravdepodobnostZmeny = 60;
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec1._rotateItemsTypes = valecSymbols;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec2._rotateItemsTypes = valecSymbols;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, pravdepodobnostZmeny));
			}
			Valec3._rotateItemsTypes = valecSymbols;
			
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, 90));
			}
			Valec1.SetLastItems(valecSymbols);
			Valec2.SetLastItems(valecSymbols);
			Valec3.SetLastItems(valecSymbols);
		}
		
		void NaplnValcePlnky(int symbolType)
		{
			// Every rotation list is filled with one symbol, and all reels share one random set of
			// final symbols.
			List<int> valecSymbols = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(symbolType);
			}
			Valec1._rotateItemsTypes = valecSymbols;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(symbolType);
			}
			Valec2._rotateItemsTypes = valecSymbols;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(symbolType);
			}
			Valec3._rotateItemsTypes = valecSymbols;
			
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, 90));
			}
			Valec1.SetLastItems(valecSymbols);
			Valec2.SetLastItems(valecSymbols);
			Valec3.SetLastItems(valecSymbols);
		}
		
		void NaplnValceBary()
		{
			List<int> valecSymbols;
			int randomJokerPozicia;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(GetRandomLowType());
			}
			// Range(1,4) picks index 1, 2 or 3, so exactly one 9 lands in the span that
			// SpocitajLines reads as rows 0-2.
			randomJokerPozicia = UnityEngine.Random.Range(1, 4);
			valecSymbols[randomJokerPozicia] = 9;
			Valec1._rotateItemsTypes = valecSymbols;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(GetRandomLowType());
			}
			
			randomJokerPozicia = UnityEngine.Random.Range(1, 4);
			valecSymbols[randomJokerPozicia] = 9;
			Valec2._rotateItemsTypes = valecSymbols;
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				valecSymbols.Add(GetRandomLowType());
			}
			
			randomJokerPozicia = UnityEngine.Random.Range(1, 4);
			valecSymbols[randomJokerPozicia] = 9;
			Valec3._rotateItemsTypes = valecSymbols;
			
			
			valecSymbols = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				valecSymbols.Add(GetRandomSelectedType(valecSymbols, 90));
			}
			Valec1.SetLastItems(valecSymbols);
			Valec2.SetLastItems(valecSymbols);
			Valec3.SetLastItems(valecSymbols);
		}
		
		/// <summary>
		/// Runs 500 random fills, scores each with the same steps as a live spin without animation,
		/// collects the qualifying prototypes, then writes and logs the level's binary files.
		/// </summary>
		void Generuj()
		{				
			for (int i = 0; i < 500; i++)
			{
				NaplnValceBary();
			
				InitValce();
				
				_vyherneKombinacie = new List<JokerPlus2WinLineVo>();
				SpocitajLines();
				SpocitajWinX2();
				FixAndRecountMultipliers();
				
				VygenerujPrototype();
				
			}
			
			WinPrototypes.Instance.GenerateBinaryFilesByLevelId(new string[] { "Levels/JokerPlus2" });//ov prototypes
			WinPrototypes.Instance.Logguj("Levels/JokerPlus2");//ov prototypes
		}
		
		private void VygenerujPrototype()
		{
			WinPrototypeVo prototype = new WinPrototypeVo();

            prototype.BetWinMultiplier = 0;
			// IsWin is set when at least one line won, and BetWinMultiplier is the plain sum of
			// the line multipliers.
			prototype.IsWin = _vyherneKombinacie.Count >= 1;
			foreach (JokerPlus2WinLineVo winline in _vyherneKombinacie)
			{
                prototype.BetWinMultiplier += winline._betWinMultiplier;
			}

            // Only fills whose total multiplier is approximately 66 are stored; every other fill
            // is discarded.
            if (!Mathf.Approximately(prototype.BetWinMultiplier, 66f))
			{
				return;
			}

			for (int i = 0; i < _valce.Count; i++)
			{
				// Items 1 to Count-2 of each reel, taken in _valce order, give the reel-by-reel
				// layout that OsefujVyhry splits back with GetRange.
				for (int j = 1; j < _valce[i]._valecItems.Count - 1; j++)//bez prvej a poslednej
				{
					prototype.SymbolTypes.Add(_valce[i]._valecItems[j]._type);
				}
			}
			
			WinPrototypes.Instance.AddPrototype(prototype, "Levels/JokerPlus2");
		}
		
		void OnDestroy()
		{
			// Killing by id stops pending callbacks from running against this destroyed engine.
			DOTween.Kill(TweensId);
			StatsScript.Instance.SlotPlayEnd();
		}
		
		void OnDisable()
		{
			// TogglePause flips each tagged tween, so disable pauses and enable resumes only while
			// the two calls alternate.
			DOTween.TogglePause(TweensId);
		}
		
		void OnEnable()
		{
			DOTween.TogglePause(TweensId);
		}
	}
}
