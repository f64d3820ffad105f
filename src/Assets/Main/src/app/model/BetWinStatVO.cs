/*
 * Serializable record of one spin: the bet, the win multiplier, the credits won and the net credit
 * change. StatsScript.AddBetWinStatVO fills it and SendStats sums it.
 */
using System;
using UnityEngine;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class BetWinStatVO
    {
        public int Bet;
        public float WinMultiplier;
        public int CreditsWin;
        public int CreditsBallanceChange;

        public BetWinStatVO(int bet, float winMultiplier, int creditsWin, int creditsBallanceChange)
        {
            Bet = bet;
            WinMultiplier = winMultiplier;
            CreditsWin = creditsWin;
            CreditsBallanceChange = creditsBallanceChange;
        }
    }
}
