/*
 * Declares a MonoBehaviour with no members, so adding it to a GameObject adds no behaviour.
 */
using DorlaVia.Adverts;
using DorlaVia.Adverts.AdMob;
using DorlaVia.Adverts.Managers;
using strange.extensions.signal.impl;
using UnityEngine;

namespace DorlaVia.Adverts.AdsDebug
{
    public class InitializeAdsDebugOptions : MonoBehaviour
    {

    }
}
