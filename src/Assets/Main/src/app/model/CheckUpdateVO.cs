/*
 * Serializable update-check state that GameModel loads and saves under its own key.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class CheckUpdateVO
    {
        public bool _RewardedUpdate;
        public int _OldVersion;
    }

}
