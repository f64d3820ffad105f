/*
 * Holds a session's starting currency and keeps the highest balance passed to SetCurrencyBalance.
 */
using UnityEngine;

namespace Assets.Main.src.app.model
{
	public class SessionInfoModel {

		public int _CurrencyOnStart;
		public int _CurrencySessionMax;

		public void SetCurrencyBalance(int currencyBalance)
		{
			if (currencyBalance > _CurrencySessionMax)
			{
				_CurrencySessionMax = currencyBalance;
			}
		}
	}
}
