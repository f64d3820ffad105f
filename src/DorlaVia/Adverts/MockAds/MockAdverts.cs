/*
 * Mock ad source that adds nothing of its own to AAdverts.
 */
using DorlaVia.Adverts.AdMob;
using UnityEngine;

namespace DorlaVia.Adverts.MockAds
{
	public class MockAdverts : AAdverts
	{
	}
}
