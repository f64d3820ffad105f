/*
 * Shows the player's level and their progress toward the next level as a fill bar and a
 * percentage. Start draws it once and subscribes to the experience-changed signal, which redraws
 * it through Refresh; OnDestroy unsubscribes. At the max level the bar fills and the text reads
 * max.
 */
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

namespace Assets.Main.src.app.screens.components
{
    public class LevelBarScript : MonoBehaviour
    {
        public Text LevelText;
        public Text ExperienceText;
        public Image ProgressBar;

        private float _progress;

        // Use this for initialization
        void Start () {
            ProfileScript.Instance.SignalExperienceChanged.AddListener(HandlerSignalExperienceChanged);

            LevelText.text = GameModel.Instance._GameState.CurrentLevel.LevelID.ToString();
            if (GameModel.Instance._GameState.CurrentLevel.IsMaxLevel)
            {
                ExperienceText.text = "max";
                ProgressBar.DOFillAmount(1, 0.3f);
            }
            else
            {
                // Progress is the experience earned within this level divided by the experience
                // between this level and the next, clamped to 0–1. With NeedXp 1000 and 1500 and
                // 1200 experience, 200/500 gives 0.4, shown as 40.00%.
                _progress = (float)(
                            GameModel.Instance._GameState.Experience - GameModel.Instance._GameState.CurrentLevel.NeedXp)
                      / (float)(
                            ProfileScript.Instance.NextLevel.NeedXp - GameModel.Instance._GameState.CurrentLevel.NeedXp);
                if (_progress > 1)
                    _progress = 1;
                if (_progress < 0)
                    _progress = 0;
                ProgressBar.DOFillAmount(_progress, 0.3f);

                // F with the invariant culture gives two decimals and a dot as the separator on
                // any device culture.
                ExperienceText.text = (_progress * 100).ToString("F", CultureInfo.InvariantCulture) + "%";
            }
        }

        void HandlerSignalExperienceChanged()
        {
            Refresh();
        }

        public void Refresh()
        {
            LevelText.text = GameModel.Instance._GameState.CurrentLevel.LevelID.ToString();
            if(GameModel.Instance._GameState.CurrentLevel.IsMaxLevel)
            {
                ExperienceText.text = "max";
                ProgressBar.DOFillAmount (1, 0.3f);
            }
            else
            {
                _progress = (float)
                            (GameModel.Instance._GameState.Experience - GameModel.Instance._GameState.CurrentLevel.NeedXp)
                            / (float)
                            (ProfileScript.Instance.NextLevel.NeedXp - GameModel.Instance._GameState.CurrentLevel.NeedXp);
                if (_progress > 1)
                    _progress = 1;
                if (_progress < 0)
                    _progress = 0;
                // Here the text is rewritten on each update of the fill tween, from _progress,
                // which already holds the target value.
                ProgressBar.DOFillAmount(_progress, 0.3f).OnUpdate(SetNumberWithAnimationUpdate) ;
            }
        }

        void SetNumberWithAnimationUpdate()
        {
            ExperienceText.text = (_progress * 100).ToString("F", CultureInfo.InvariantCulture) + "%";
        }

        void OnDestroy()
        {
            // Removes the listener, so the signal no longer calls into a destroyed bar.
            ProfileScript.Instance.SignalExperienceChanged.RemoveListener(HandlerSignalExperienceChanged);
        }
    }
}
