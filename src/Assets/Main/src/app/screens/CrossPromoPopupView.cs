/*
 * Shows a popup that promotes another app along with a reward. Init takes the promo item from its
 * first parameter, fills both reward labels and starts loading the item's picture from its URL.
 * Install marks the item as accepted, saves the game model, logs the event, opens the store page
 * and closes the popup. Later only logs the event and closes the popup.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens
{
    public class CrossPromoPopupView : ScreenView
    {
        public GameObject Panel;
        public Button Install;
        public Button Later;

        public Text RewardTittle;
        public Text RewardText;
        
        public LoadExternalTexture _LoadExternalTexture;

        /// <summary>
        /// Set by Init. InstallAppClick writes to it, so Init must have received an item before
        /// Install is pressed.
        /// </summary>
        private CrossPromoItemVO m_CrossPromoItem;

        protected override void Awake()
        {
            base.Awake();

            Later.onClick.AddListener(LaterClick);
            Install.onClick.AddListener(InstallAppClick);
        }

        private void InstallAppClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            
            m_CrossPromoItem._InstallAccepted = true;
            GameModel.Instance.Save();
            MainContext.Instance.LogEvent("Button - Click", "Install Crosspromo - InstallButton", string.Empty, 0);
            // Opens the Google Play details page built from the item's package name.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + m_CrossPromoItem._PackageName);

            ScreenHolder.Instance.CloseLastPopup();
        }

        public void LaterClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            
            MainContext.Instance.LogEvent("Button - Click", "Install Crosspromo - Later", string.Empty, 0);

            ScreenHolder.Instance.CloseLastPopup();
        }

        public override void Init(params object[] initParams)
        {
            if (initParams.Length > 0)
            {
                m_CrossPromoItem = (CrossPromoItemVO) initParams[0];
                // Both labels show the same reward: with a reward of 50, the title reads "50" and
                // the body reads "50!".
                RewardTittle.text = m_CrossPromoItem._LastServerReward.ToString();
                RewardText.text = m_CrossPromoItem._LastServerReward.ToString() + "!";
                _LoadExternalTexture.SetTextureAsych(m_CrossPromoItem._LastServerPictureURL);
            }

            // base.Init is called with no arguments, whether or not an item was passed.
            base.Init();
        }

        override public void FadeIn()
        {
            Panel.transform.localPosition = new Vector3(0, 0, 0);
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1,1,1),0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);

        }

        private void FadeInComplete()
        {
            
        }
    }
}
