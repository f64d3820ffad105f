using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.components
{
    /// <summary>
    /// The slots' bottom bar (prefab "Prefabs/ListaBot"): spin, bet -/+ and gamble buttons, the win
    /// and bet displays and the win panel. The level engine wires the buttons; the bar shows the
    /// engine's win and bet and does the collect of a win.
    /// </summary>
    public class ListaBotScript : MonoBehaviour
    {
        /// <summary>
        /// Seconds the win panel's recount animation runs when a win is turned into bonus games.
        /// </summary>
        private const float RECOUNT_ANIMATION_TIME = 1.5f;

        /// <summary>
        /// Seconds into the recount animation at which the win panel's particles start.
        /// </summary>
        private const float RECOUNT_PARTICLES_DELAY = 0.3f;

        public Button SpinButton;
        public Button SazkaPlusButton;
        public Button SazkaMinusButton;
        public Button RiskButton;

        /// <summary>
        /// Shown with the bet buttons; hidden by the engines while a win waits to be collected.
        /// </summary>
        public GameObject BetPanel;

        public Text WinText;
        public Text BetText;

        /// <summary>
        /// Optional: its background follows the bonus-game tier of the bet, and it plays the
        /// recount animation when a win is turned into bonus games.
        /// </summary>
        public WinPanelScript WinPanel;

        /// <summary>
        /// Set by the level screen when it loads a level, before the engine's Init.
        /// </summary>
        public ILevelEngine LevelEngine { get; set; }

        private bool m_IsRecounting;

        private void Awake()
        {
            // The gamble button is only shown while a win waits to be collected.
            RiskButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the engine's win, counted from the shown value over duration seconds when
        /// animate is set.
        /// </summary>
        public void RefreshWin(bool animate = false, float duration = 0.4f)
        {
            TextHelper textHelper = GetTextHelper(WinText);
            if (animate)
            {
                textHelper.SetNumberWithAnimation(LevelEngine._vyhra, duration);
            }
            else
            {
                textHelper.SetNumber(LevelEngine._vyhra);
            }
        }

        /// <summary>
        /// Shows the engine's bet; the win panel takes the bet's bonus-game tier.
        /// </summary>
        public void RefreshBet()
        {
            GetTextHelper(BetText).SetNumber(LevelEngine._sazka);
            if (WinPanel != null)
            {
                WinPanel.SetBgType(GetBonusGamesSign(LevelEngine._sazka));
            }
        }

        /// <summary>
        /// After a level-up: the bet becomes the new level's max bet (saved as the selected bet),
        /// and when that raised it the bet-plus button marks the new bet. A max bet missing from
        /// betList changes nothing.
        /// </summary>
        public void SetMaxBet(List<int> betList)
        {
            int maxBet = GameModel.Instance._GameState.CurrentLevel.MaxBet;
            int maxIndex = betList.IndexOf(maxBet);
            if (maxIndex == -1 || LevelEngine._sazka == maxBet) return;

            bool raised = betList.IndexOf(LevelEngine._sazka) < maxIndex;
            LevelEngine._sazka = maxBet;
            GameModel.Instance._GameState.CurrentSelectedBet = maxBet;
            GameModel.Instance.Save();
            RefreshBet();

            if (raised)
            {
                SazkaPlusButton.GetComponent<BetPlusButtonScript>().ShowNewBetUnlocked();
            }
        }

        /// <summary>
        /// The collect: whole tiers of the win become bonus games of the bet's tier
        /// (ActionGamesHelper.RecountBonusGames), the rest is credited, the win is cleared and the
        /// bar goes back to betting; then LevelEngine.RecountActionGamesComplete. When bonus games
        /// were won the win panel first plays its recount animation, with the spin button locked,
        /// and the engine is told when it ends. A call while that runs is ignored.
        /// </summary>
        public void RecountActionGames()
        {
            if (m_IsRecounting) return;

            int winCredit = LevelEngine._vyhra;
            int winAg = 0, winSg = 0, winHg = 0, winMg = 0;
            ActionGamesHelper.RecountBonusGames(LevelEngine._sazka, ref winCredit, ref winAg, ref winSg, ref winHg, ref winMg);

            if (winAg > 0) PaymentsScript.Instance.AddActionGames(winAg);
            if (winSg > 0) PaymentsScript.Instance.AddSuperGames(winSg);
            if (winHg > 0) PaymentsScript.Instance.AddHyperGames(winHg);
            if (winMg > 0) PaymentsScript.Instance.AddMegaGames(winMg);
            if (winCredit > 0) PaymentsScript.Instance.AddSoftCurrency(winCredit);

            LevelEngine._vyhra = 0;
            RestoreBetLayout();

            if (winAg + winSg + winHg + winMg > 0)
            {
                m_IsRecounting = true;
                SpinButton.interactable = false;
                if (WinPanel != null)
                {
                    WinPanel.ShowAnimationAGCalc(RECOUNT_PARTICLES_DELAY);
                }
                // The shown win runs down to 0 while the panel animates.
                GetTextHelper(WinText).SetNumberWithAnimation(0, RECOUNT_ANIMATION_TIME);

                DOTween.Sequence()
                    .InsertCallback(RECOUNT_ANIMATION_TIME, RecountActionGamesAnimationComplete)
                    .SetTarget(this);
            }
            else
            {
                RefreshWin();
                LevelEngine.RecountActionGamesComplete();
            }
        }

        private void RecountActionGamesAnimationComplete()
        {
            m_IsRecounting = false;
            if (WinPanel != null)
            {
                WinPanel.HideAnimationAGCalc();
            }
            RefreshWin();
            LevelEngine.RecountActionGamesComplete();
        }

        /// <summary>
        /// Undoes the win layout the engines set: bet panel and bet buttons back, the gamble
        /// button hidden and silent, ready for the next win (a gamble left it not interactable).
        /// </summary>
        private void RestoreBetLayout()
        {
            SoundManager.StopSFXObject(RiskButton.gameObject);
            RiskButton.interactable = true;
            RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;
            RiskButton.gameObject.SetActive(false);
            BetPanel.SetActive(true);
            SazkaPlusButton.gameObject.SetActive(true);
            SazkaMinusButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// The tier whose bonus games a win at this bet turns into, with the bet bounds that
        /// ActionGamesHelper.RecountBonusGames uses.
        /// </summary>
        private static string GetBonusGamesSign(int bet)
        {
            if (bet <= ProfileScript.AG_HORNA_HRANICA_STAVKY) return ActionGamesHelper.AG_SIGN;
            if (bet <= ProfileScript.SG_HORNA_HRANICA_STAVKY) return ActionGamesHelper.SG_SIGN;
            if (bet <= ProfileScript.HG_HORNA_HRANICA_STAVKY) return ActionGamesHelper.HG_SIGN;
            return ActionGamesHelper.MG_SIGN;
        }

        /// <summary>
        /// The TextHelper beside the display's Text, added when the prefab has none.
        /// </summary>
        private static TextHelper GetTextHelper(Text text)
        {
            TextHelper textHelper = text.GetComponent<TextHelper>();
            if (textHelper == null)
            {
                textHelper = text.gameObject.AddComponent<TextHelper>();
            }
            return textHelper;
        }
    }
}
