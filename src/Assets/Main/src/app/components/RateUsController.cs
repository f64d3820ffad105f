/*
 * Decides when the rate-us popup may appear. A 300-second countdown runs in Update. IsReady needs
 * it at zero, no rating recorded, fewer than four saved refusals and fewer than two answers this
 * session. The popup's buttons report back through the three Clicked methods.
 */
using UnityEngine;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.components
{
    public class RateUsController : MonoBehaviour
    {
        public static RateUsController Instance;

        /// <summary>
        /// Counts Later and Never answers in this run only and is never saved.
        /// </summary>
        private int _currentSessionShowCount = 0;

        /// <summary>
        /// Seconds left before the popup may show; Later and Never restart it at 300.
        /// </summary>
        private float _rateSessionTime = 5.0f * 60.0f;

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            _rateSessionTime = 5.0f * 60.0f;
        }

        public void RateClicked()
        {
            GameModel.Instance._GameState.RateUsDialogRated = true;
            GameModel.Instance.Save();
        }

        public void LaterClicked()
        {
            _rateSessionTime = 5.0f * 60.0f;
            _currentSessionShowCount++;
        }

        /// <summary>
        /// Unlike Later, this also raises the saved count, so after four Never answers the popup
        /// stays blocked across sessions.
        /// </summary>
        public void NeverClicked()
        {
            GameModel.Instance._GameState.RateUsDialogShowCount++;
            _rateSessionTime = 5.0f * 60.0f;
            _currentSessionShowCount++;
            GameModel.Instance.Save();
        }

        public bool IsReady()
        {
            if (_rateSessionTime <= 0
                && !GameModel.Instance._GameState.RateUsDialogRated
                && GameModel.Instance._GameState.RateUsDialogShowCount < 4
                && _currentSessionShowCount < 2
            )
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// Showing the popup does not reset the timer; it stays at zero until an answer restarts
        /// it.
        /// </summary>
        public bool TryShowRateDialog()
        {
            if (IsReady())
            {   
                ScreenHolder.Instance.ShowScreen("RateUsPopup");
                return true;
            }
            return false;
        }

        void Update()
        {
            if (_rateSessionTime > 0.0f)
            {
                _rateSessionTime -= Time.deltaTime;
            }
        }
    }
}
