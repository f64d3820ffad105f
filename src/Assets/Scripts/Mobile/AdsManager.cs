/*
 * Hooks SoundManager into the priority ad manager: sound is muted for an ad, and on unmute it goes
 * back to whatever mute state it had beforehand.
 */
using DorlaVia.Adverts.Managers;
using UnityEngine;

namespace Assets.Scripts.Mobile
{
    public class AdsManager : PriorityAdsManager	
    {
        private bool _wasMuted;
        public override void MuteSoundsAndMusic()
        {
            _wasMuted = SoundManager.IsMuted();
            if (!_wasMuted)
            {
                SoundManager.Mute(true);
            }
        }

        public override void UnmuteSoundsAndMusic()
        {
            SoundManager.Mute(_wasMuted);
        }

        public override bool IsRewardedVideoTurnedOff {
            get { return false; }
        }
    }
}
