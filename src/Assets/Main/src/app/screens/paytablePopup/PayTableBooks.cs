/*
 * Fills the Books paytable prefab with payout amounts. Init reads the current bet from the active
 * level's ILevelEngine and passes it, with a fixed multiplier, to each PayTableWinText, so every
 * label shows bet times multiplier. PayTablePopupView calls Init once, right after it instantiates
 * the prefab, so the amounts match the bet at the moment the popup opens.
 */
using UnityEngine;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.paytablePopup
{
	public class PayTableBooks : MonoBehaviour, IPayTable
	{
        /// <summary>
        /// Every one of these fields must be assigned in the prefab, because Init calls SetValues
        /// on each of them without a null check.
        /// </summary>
        public PayTableWinText JQDesina1, JQDesina2, JQDesina3, AK1, AK2, AK3, Scarabeus1, Scarabeus2, Scarabeus3, Scarabeus4;
        public PayTableWinText Vtak1, Vtak2, Vtak3, Vtak4, Sfinga1, Sfinga2, Sfinga3, Sfinga4, Typek1, Typek2, Typek3, Typek4;
        public PayTableWinText Kniha1, Kniha2, Kniha3;

        void Awake()
        {

        }

        public virtual void Init()
        {
            // Needs LevelScreenView.Instance and its current level to carry an ILevelEngine. With
            // a bet of 200, JQDesina1 below shows 200 × 0.5 = 100.
            var bet = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._sazka;

            JQDesina1.SetValues(bet, 0.5f);
            JQDesina2.SetValues(bet, 1f);
            JQDesina3.SetValues(bet, 3f);

            AK1.SetValues(bet, 0.5f);
            AK2.SetValues(bet, 2f);
            AK3.SetValues(bet, 5f);

            Scarabeus1.SetValues(bet, 0.5f);
            Scarabeus2.SetValues(bet, 1f);
            Scarabeus3.SetValues(bet, 3f);
            Scarabeus4.SetValues(bet, 10f);

            Vtak1.SetValues(bet, 0.5f);
            Vtak2.SetValues(bet, 1f);
            Vtak3.SetValues(bet, 3f);
            Vtak4.SetValues(bet, 10f);

            Sfinga1.SetValues(bet, 0.5f);
            Sfinga2.SetValues(bet, 2f);
            Sfinga3.SetValues(bet, 5f);
            Sfinga4.SetValues(bet, 15f);

            Typek1.SetValues(bet, 1f);
            Typek2.SetValues(bet, 3f);
            Typek3.SetValues(bet, 10f);
            Typek4.SetValues(bet, 20f);

            // These integer multipliers convert to float for SetValues, so they behave exactly
            // like 2f, 20f and 50f.
            Kniha1.SetValues(bet, 2);
            Kniha2.SetValues(bet, 20);
            Kniha3.SetValues(bet, 50);
        }

	}
}
