/*
 * Holds the game's persistent state objects and loads and saves each one through
 * SimpleLocalStorage under its own string key. Awake publishes the static Instance and then calls
 * Init. Init replaces the field initializers with the stored copies or fresh defaults, then takes
 * the session's starting currency from the loaded soft currency. Save writes only the game and
 * achievement state; time manager, special offer and update-check state each have their own save
 * method.
 */
using Assets.External_Assets.Utils.storage;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.specialOffer;
using UnityEngine;

namespace Assets.Main.src.app.model
{
    public class GameModel : MonoBehaviour
    {
        public static GameModel Instance;
        public GameStateVO _GameState = new GameStateVO();
        public AchievementStateVO _AchievmentState = new AchievementStateVO();
        public TimeManagerVO _TimeManagerState = new TimeManagerVO();
        public SpecialOfferStorageVO _SpecialOfferState = new SpecialOfferStorageVO();
        public CheckUpdateVO _CheckUpdateState = new CheckUpdateVO();

        public SessionInfoModel _SessionInfoModel = new SessionInfoModel();

        // API ID
        private const string GameState = "GameState";
        /// <summary>
        /// These are storage keys: changing one means Init no longer finds data saved under the old
        /// key.
        /// </summary>
        private const string AchievementState = "AchievementState";
        private const string TimeManagerId = "TimeManagerId";
        private const string SpecialOfferId = "SpecialOfferId";
        private const string CheckUpdateId = "CheckUpdateId";

        private void Awake()
        {
            Instance = this;
            Init();
        }

        public void Init()
        {
            // A null result yields a new GameStateVO, stamped with the current UTC time as first
            // start and flagged as a new user; nothing is stored until Save.
            _GameState = SimpleLocalStorage.Get<GameStateVO>(GameState);
            if (_GameState == null)
            {
                _GameState = new GameStateVO();
                _GameState.ApplicationFirstTimeStart = System.DateTime.UtcNow;
                _GameState.NewUserTagForBanner = true;                
            }

            // The remaining states fall back to default instances in the same way, with no extra
            // setup.
            _AchievmentState = SimpleLocalStorage.Get<AchievementStateVO>(AchievementState);
            if (_AchievmentState == null)
            {
                _AchievmentState = new AchievementStateVO();
            }


            _TimeManagerState = SimpleLocalStorage.Get<TimeManagerVO>(TimeManagerId);
            if (_TimeManagerState == null)
            {
                _TimeManagerState = new TimeManagerVO();
            }

            _SpecialOfferState = SimpleLocalStorage.Get<SpecialOfferStorageVO>(SpecialOfferId);
            if (_SpecialOfferState == null)
            {
                _SpecialOfferState = new SpecialOfferStorageVO();
            }

            _CheckUpdateState = SimpleLocalStorage.Get<CheckUpdateVO>(CheckUpdateId);
            if (_CheckUpdateState == null)
            {
                _CheckUpdateState = new CheckUpdateVO();
            }

            //session:
            _SessionInfoModel._CurrencyOnStart = _GameState.SoftCurrency;
            // The session maximum starts at the starting currency, which is read after loading so
            // it reflects the saved balance.
            _SessionInfoModel._CurrencySessionMax = _SessionInfoModel._CurrencyOnStart;
        }

        public void SaveCheckUpdate()
        {
            SimpleLocalStorage.Set(CheckUpdateId, _CheckUpdateState);
        }

        public void SaveSpecialOffer()
        {
            SimpleLocalStorage.Set(SpecialOfferId, _SpecialOfferState);
        }

        public void SaveTimeManazer()
        {
            SimpleLocalStorage.Set(TimeManagerId, _TimeManagerState);
        }

        /// <summary>
        /// Writes game and achievement state together; StatsScript.Start calls this after resetting
        /// the session spin counts.
        /// </summary>
        public void Save()
        {
            SimpleLocalStorage.Set(GameState, _GameState);
            SimpleLocalStorage.Set(AchievementState, _AchievmentState);
        }
    }

}
