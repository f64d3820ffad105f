/*
 * Shows an update prompt when the server requires a newer app version. It later pays a fixed 1000
 * soft-currency reward once the running version is higher than the one recorded at prompt time.
 * State lives in a CheckUpdateVO saved through GameModel.SaveCheckUpdate, and a TimeManager timer
 * paces the prompt. Init must run once before Instance is read: Instance throws before Init, and a
 * second Init throws.
 */
using System;
using Assets.Main.src.app.model;
using Assets.External_Assets.Utils.time.timeManager;


namespace Assets.Main.src.app.checkUpdate
{
	public class CheckUpdateMediator
	{
		public const string CHECK_UPDATE_ID = "CheckUpdateId";
		public const float CHECK_UPDATE_TIME = 60 * 60 * 2; //number of seconds in two hour

		private CheckUpdateVO m_CheckUpdateVO;
		private static CheckUpdateMediator m_Instance; 

		public CheckUpdateMediator(CheckUpdateVO checkUpdateVO)
		{
			m_CheckUpdateVO = checkUpdateVO;


		}

		/// <summary>
		/// Shows only if appVersionRequired exceeds SettingsConstats.APP_VERSION and no timer with
		/// CHECK_UPDATE_ID is running; the new two-hour timer then holds back repeats. It also
		/// stores the current version as _OldVersion and marks a reward as pending.
		/// </summary>
		public bool TryToShowUpdateUpdateVersionWindow(int appVersionRequired)
		{

			if (appVersionRequired > SettingsConstats.APP_VERSION &&  TimeManager.Instance.IsRunning(CHECK_UPDATE_ID) == false)
			{
				ScreenHolder.Instance.ShowScreen("UpdateVersionPopup");
				MainContext.Instance.LogEvent("UpdateVersion", "Impresion", string.Empty, 0);

				m_CheckUpdateVO._RewardedUpdate = true;
				m_CheckUpdateVO._OldVersion = SettingsConstats.APP_VERSION;
				TimeManager.Instance.CreateTimer(CHECK_UPDATE_ID, CHECK_UPDATE_TIME);

				GameModel.Instance.SaveCheckUpdate();



				return true;
			}

			return false;

		}

		/// <summary>
		/// Pays only when a reward is pending and the running version is higher than _OldVersion,
		/// for example prompted at version 5 and now running 6. Clearing _RewardedUpdate and saving
		/// keeps the 1000 credits from being paid twice, and removing the timer lets a later prompt
		/// show at once.
		/// </summary>
		public bool TryToShoRewardFromUpdate()
		{

			if(m_CheckUpdateVO._RewardedUpdate == true && SettingsConstats.APP_VERSION > m_CheckUpdateVO._OldVersion){
				MainContext.Instance.LogEvent("UpdateVersion", "Installed", string.Empty, 0);
				ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", 1000, 0, "Thank you for update!\nHere is your reward!");
				PaymentsScript.Instance.AddSoftCurrency(1000);
				TimeManager.Instance.RemoveTimer(CHECK_UPDATE_ID);
				m_CheckUpdateVO._RewardedUpdate = false;
				GameModel.Instance.SaveCheckUpdate();
				return true;
			}

			return false;

		}


		public static void Init(CheckUpdateVO updateVO)
		{
			if (m_Instance == null)
				m_Instance = new CheckUpdateMediator(updateVO);
			else
				throw new NotImplementedException("Instancia uz bola z inicializovana");

		}


		public static CheckUpdateMediator Instance
		{
			get
			{
				if (m_Instance == null)
					throw new NotImplementedException("aplikacia nieje z inicializovana");


				return m_Instance;
			}
		}

	}
}
