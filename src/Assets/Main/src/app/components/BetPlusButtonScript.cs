using UnityEngine;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// The bet-plus button on the bottom bar, with a "new bet unlocked" marker that is shown when
    /// a level-up raised the bet and hidden by the next press of the button.
    /// </summary>
    public class BetPlusButtonScript : MonoBehaviour
    {
        public GameObject NewBetUnlocked;

        private void Awake()
        {
            HideNewBetUnlocked();
        }

        public void ShowNewBetUnlocked()
        {
            if (NewBetUnlocked != null)
            {
                NewBetUnlocked.SetActive(true);
            }
        }

        public void HideNewBetUnlocked()
        {
            if (NewBetUnlocked != null)
            {
                NewBetUnlocked.SetActive(false);
            }
        }
    }
}
