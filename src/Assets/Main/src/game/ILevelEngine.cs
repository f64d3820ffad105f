/*
 * Contract for a slot level's engine: set up by Init, it exposes the ListaBot component and the
 * menu and back buttons, reacts to double-up and action-game completion, controls auto-spin, bet
 * and level-up, and shares round state through underscore-named properties.
 */
using Assets.Main.src.game.components;
using UnityEngine.UI;

namespace Assets.Main.src.game
{
    public interface ILevelEngine
    {
        void Init();

        ListaBotScript ListaBot { get; set; }

        Button MenuButton { get; set; }
        Button BackButton { get; set; }

        void DoubleUpComplete();
        void ActionGamesComplete();
        void RecountActionGamesComplete();
        void StartAutoSpin();
        void StopAutoSpin();
        void SetMaxBet();
        void SetLevelUp();
        void MenuButtonClick();
        void BackButtonClick();

        int _vyhra { get; set; }
        int _sazka { get; set; }
        bool _isAutoSpin { get; set; }
        int _totalWin { get; set; }
        float _totalWinMultiplier { get; set; }
    }
}
