/*
 * Serializable list of completed achievement strings; GameModel.Save stores it.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class AchievementStateVO
    {
        public List<String> CompletedAchievemetList = new List<string>();

    }
}
