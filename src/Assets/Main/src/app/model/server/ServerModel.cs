/*
 * Loads ad-timing and cross-promotion settings and keeps them current. The serializable VO classes
 * define the config shape. ServerModel, a singleton, reads the cached config on Awake and upgrades
 * it to the embedded default when that default has a higher Version. It then fetches a remote,
 * encrypted config in a coroutine. Version acts as a gate: a config replaces the current one only
 * when its Version is strictly higher. Saving also dispatches CurrentServerConfigChanged to
 * listeners.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Assets.External_Assets.Utils.storage;
using Assets.External_Assets.Utils;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using System.Collections;


namespace Assets.Main.src.app.model.server
{
	[Serializable]
	public class ServerAdsConfigVO
	{
		/// <summary>
		/// When JSON omits a property, Newtonsoft keeps these initializer values, because it builds
		/// the object with the default constructor first.
		/// </summary>
		public int 			StartFromSession =  00;
		public int 			StartFromSessionBanner;

		public int			DelayOnStartBanner;
		public int			DelayOnStart = 45;
		public int			InterestialDelay = 105;
		public int			InterestialExitDelay = 60;
		public int			InterestialBackButonDelay = 60;
		public int			InterestialAdmobShare = 50;
		public int			InterestialStartupShare = 50;
		public int 			VideoUnityShare = 50;
		public int 			VideoAdColonyShare = 50;

		public bool			OnlyNewUsertBanner = true;
	}

	[Serializable]
	public class ServerConfingVO
	{
		public int						Version;

		public int						AppVersionRequired;

		public ServerAdsConfigVO 		ServerAdsConfig;

		public List<ServerCrossPromoItemVO>		CrossPromoItems;
	}

	[Serializable] 
	public class ServerCrossPromoItemVO
	{
		public string 	PackageName;

		public int		Reward;

		public string 	UrlPicture;

		public int 		MaxImpressions;
	}

	public class ServerModel : MonoBehaviour
	{
		public const string 			CurrentServerConfigName = "CurrentServerConfig";

		public static ServerModel 		Instance;  
		public ServerConfingVO			CurrentServerConfig;
		public Signal					CurrentServerConfigChanged = new Signal();

		private string ServerURL = "http://config.example/gametest/slots1/serverConfig.php?v=" + SettingsConstats.APP_VERSION;

		void Awake()
		{
			Instance = this;

			Init();
		}

		public void Init()
		{
			// On a first run nothing is cached, so a fresh config with Version 0 is used instead.
			CurrentServerConfig = SimpleLocalStorage.Get<ServerConfingVO>( CurrentServerConfigName );

			if ( CurrentServerConfig == null )
			{
				CurrentServerConfig = new ServerConfingVO ();
			}

			ServerConfingVO demoConfig = JsonConvert.DeserializeObject<ServerConfingVO> 
			(
				"{'Version':6,'AppVersionRequired':15,'ServerAdsConfig':{'StartFromSession':0,'DelayOnStart':45,'InterestialDelay':105,'InterestialExitDelay':60,'InterestialBackButonDelay':60,'InterestialAdmobShare':90,'InterestialStartupShare':10,'VideoUnityShare':20,'VideoAdColonyShare':80,'OnlyNewUsertBanner':true,'StartFromSessionBanner':1,'DelayOnStartBanner':40},'CrossPromoItems':[{'PackageName':'com.example.slot.machines.lucky','Reward':30000,'UrlPicture':'','MaxImpressions':10}]}"
			);

			// Example: a fresh config has Version 0, the embedded one has Version 6, so the
			// embedded one is adopted and saved. A cached Version 7 would keep the embedded one
			// from being used.
			if ( demoConfig.Version > CurrentServerConfig.Version )
			{
				CurrentServerConfig = demoConfig;

				SaveToPlayerPrefs();
			}

			// WWW starts the request on construction; each call to Init starts another request.
			WWW www = new WWW (ServerURL);
			StartCoroutine(WaitForServerRequest(www));
		}

		private IEnumerator WaitForServerRequest(WWW www)
		{
			// The coroutine is suspended until the request finishes; a failed request is only
			// disposed.
			yield return www;
			{
				if (www.error == null)
				{
					DecodeServerResponse (www.text);
				} 
			}
			www.Dispose();
		}

		private void DecodeServerResponse(string value)
		{
			try 
			{	
				if( string.IsNullOrEmpty( value ) )
				{						
					Debug.LogError("DecodeServerResponse string.IsNullOrEmpty(value)");
					return;
				}

				var res = EasyCrypt.Decrypt( value, "" );

				// A decrypted "false" means there is no config, and the method returns before
				// saving.
				if( res == "false" )
				{
					return;
				}

				ServerConfingVO netConfig = JsonConvert.DeserializeObject<ServerConfingVO>
				(
					res
				);

				if ( netConfig.Version > CurrentServerConfig.Version )
				{
					CurrentServerConfig = netConfig;
				}

			} 
			catch ( Exception ) 
			{
			}

			// This is reached after a parse, or after an exception is swallowed, so listeners are
			// notified even when the config did not change.
			SaveToPlayerPrefs ();
		}

		public void SaveToPlayerPrefs()
		{
			SimpleLocalStorage.Set ( CurrentServerConfigName, CurrentServerConfig );

			CurrentServerConfigChanged.Dispatch();
		}

		/// <summary>
		/// Replaces the cross-promo list with a single hard-coded item, then logs the whole config.
		/// </summary>
		private void GenerateServerConfigInJSonString()
		{
			CurrentServerConfig.CrossPromoItems = new List<ServerCrossPromoItemVO>();

			ServerCrossPromoItemVO item = new ServerCrossPromoItemVO ();

			item.PackageName = "slots.casino.slot.machine";
			item.Reward = 30000;
			item.UrlPicture = string.Empty;
			item.MaxImpressions = 10;
			CurrentServerConfig.CrossPromoItems.Add ( item );	

			Log ();
		}

		public void Log()
		{
			// Double quotes become single quotes, giving the same quoting as the literal in Init,
			// which Newtonsoft also parses.
			Debug.Log (
				JsonConvert.SerializeObject( CurrentServerConfig ).Replace("\"", "'")
			);
		}
	}
}
