/*
 * Serializable persisted state for special offers: the current offer, the queue of offer ids,
 * disabled ids, session thresholds, and how many refills each offer id has joined.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Main.src.app.specialOffer
{
	[Serializable]
	public class SpecialOfferStorageVO
	{
		public SpecialOfferVO _CurrentOffer;
		public List<String> _AvaibaleIdOffers  = new List<String>();
		public List<String> _DisabledOffers = new List<String>();
		public int _MinNextSessionShow;
		public int _MaxNextSessionShow;
		public Dictionary<string, int> m_CreatedOfferTimes = new Dictionary<string, int>();

		public SpecialOfferStorageVO ()
		{
		}

		/// <summary>
		/// A missing key counts as 0, so the first call stores 1.
		/// </summary>
		public void IncrementCreatedTimes(String idOffer)
		{
			if (!m_CreatedOfferTimes.ContainsKey(idOffer))
			{
				m_CreatedOfferTimes[idOffer]=0;
			}
			m_CreatedOfferTimes[idOffer] = m_CreatedOfferTimes[idOffer]+1;
		}
		
		/// <summary>
		/// Returns 0 for ids never counted, without adding a key.
		/// </summary>
		public int GetCreatedTimes(String idOffer)
		{
			if (!m_CreatedOfferTimes.ContainsKey(idOffer))
			{
				return 0;
			}
			return m_CreatedOfferTimes[idOffer];
		}
	}
}
