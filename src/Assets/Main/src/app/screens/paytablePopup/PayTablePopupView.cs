/*
 * Popup that shows the paytable for whichever level is open. Init destroys any previous paytable,
 * picks a prefab from Resources by the current level ID, instantiates it under Panel and calls its
 * IPayTable.Init to fill in the amounts. FadeIn slides Panel into view, and the back button or
 * NavigationBackClicked slides it away again. Exit then destroys the paytable and closes the popup
 * through ScreenHolder. The PayTable field is the state that Init and Exit share.
 */
using UnityEngine;
using Assets.Main.src.app.screen.levelScreen;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.paytablePopup
{
	public class PayTablePopupView : ScreenView
	{
        public GameObject Panel;
        public Button BackButton;

        /// <summary>
        /// Holds the instance that Init creates. Each Init replaces it, and Exit destroys it.
        /// </summary>
        public GameObject PayTable;

        protected override void Awake()
        {
            base.Awake();
            // Registered in Awake, so the listener is added once for the lifetime of this popup
            // object.
            BackButton.onClick.AddListener(OnBackButtonClicked);
        }

        protected override void Start()
        {
            base.Start();
        }

        private void OnBackButtonClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            Sequence s = DOTween.Sequence();
            // Moves Panel to world Y 800 over 0.8 seconds. Exit is appended after the move, so it
            // runs only once the slide has finished.
            s.Insert(0, Panel.transform.DOMoveY(800f, 0.8f).SetEase(Ease.Linear));
            s.AppendCallback(Exit);

        }

        void Exit()
        {
            // Destroyed before closing, so the next Init starts without a leftover instance.
            Destroy(PayTable);
            ScreenHolder.Instance.CloseLastPopup();
        }

        public void NavigationBackClicked()
        {
            OnBackButtonClicked();
        }

        public override void Init(params object[] initParams)
        {

            // Covers Init being called again while a paytable is still present. Without this,
            // Panel would end up with two paytable instances.
            if (PayTable != null)
            {
                Destroy(PayTable);
            }

            GameObject tempPlayTable;

            // Level IDs are compared as exact strings. Any ID not listed here falls through to the
            // last branch.
            if (LevelScreenView.Instance._currentLevelID == "Levels/Sizzling")
            {
                tempPlayTable = Resources.Load<GameObject>("Paytables/PayTableSizzling");
            }
            else if (LevelScreenView.Instance._currentLevelID == "Levels/Books")
            {
                tempPlayTable = Resources.Load<GameObject>("Paytables/PayTableBooks");
            }
            else if (LevelScreenView.Instance._currentLevelID == "Levels/Multiplay81")
            {
                tempPlayTable = Resources.Load<GameObject>("Paytables/PayTableMultiplay81");
            }
            else if (LevelScreenView.Instance._currentLevelID == "Levels/ChipRunner")
            {
                tempPlayTable = Resources.Load<GameObject>("Paytables/PayTableChipRunner");
            }
            else if (LevelScreenView.Instance._currentLevelID == "Levels/Lucky")
            {
                tempPlayTable = Resources.Load<GameObject>("Paytables/PayTableLuckyLuck");
            }
            else if (LevelScreenView.Instance._currentLevelID == "Levels/JokerPlus2")
            {
                tempPlayTable = Resources.Load<GameObject>("Paytables/PayTableJokerPlus2");
            }
            else if (LevelScreenView.Instance._currentLevelID == "Levels/JokerStrong")
            {
                tempPlayTable = Resources.Load<GameObject>("Paytables/PayTableJokerStrong");
            }
            else
            {
                // An unknown level logs an error and falls back to the Sizzling prefab, so the
                // popup still shows a table.
                Debug.LogError("CHYBA - inicializujem paytable z neznameho levelu");
                tempPlayTable = Resources.Load<GameObject>("Paytables/PayTableSizzling");
            }

            // Resources.Load returns null for a missing path, in which case Instantiate throws and
            // no paytable is shown.
            PayTable = Instantiate(tempPlayTable);

            // SetParent keeps the world position, so the next lines reset local position and scale
            // to place the paytable at Panel's origin at its own size. SetAsFirstSibling makes it
            // Panel's first child, so Panel's later children draw over it.
            PayTable.transform.SetParent(Panel.transform);
            PayTable.transform.SetAsFirstSibling();
            PayTable.transform.localPosition = Vector3.zero;
            PayTable.transform.localScale = Vector3.one;

            // The prefab root must carry a component that implements IPayTable. Otherwise
            // GetComponent returns null and this line throws.
            PayTable.GetComponent<IPayTable>().Init();
        }

        public override void FadeIn()
        {

            // Starts Panel 800 units above its local origin, then moves it to world Y 0 in 0.4
            // seconds. FadeInComplete does nothing.
            Panel.transform.localPosition = new Vector3(0f, 800f, 0f);
            Panel.transform.DOMoveY(0f, 0.4f).SetEase(Ease.Linear).OnComplete(FadeInComplete);
        }

        void FadeInComplete()
        {
        }
    }
}
