/*
 * Keeps one shared set of AudioClip references for the game and lets chosen clips be loaded from
 * Resources only when they are needed. In Awake, reflection goes over every public AudioClip
 * field. A field whose clip is not in _IgnoreListOnBuild and whose name appears in
 * m_AudioPropertyName gets a one-sample silent placeholder. That placeholder is mapped to the path
 * at the same index in m_AudioUrl. Inicialize later turns a placeholder back into the real clip
 * and writes it into the same field. Start applies the saved sound and music flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

namespace Assets.Main.src.app.model
{
	public class SoundModel : MonoBehaviour
	{
		public static SoundModel    Instance;    

		public List<AudioClip> _IgnoreListOnBuild;

		public bool                 _Release;
		[SerializeField, HideInInspector]
		private bool m_Release;

		//Music
		public AudioClip 			Soundtrack1;
		public AudioClip 			Soundtrack2;
		public AudioClip			LuckyLuckSoundtrack;
		public AudioClip			FeatureGameSoundtrack;

		//SFX

		public AudioClip 			ButtonClick;
		public AudioClip            ValecSpining;
		public AudioClip            ValecStop;

		public AudioClip 			SizzlingAnimCeresne2;
		public AudioClip 			SizzlingAnimCeresne3;
		public AudioClip 			SizzlingAnimCeresne4;
		public AudioClip 			SizzlingAnimCeresne5;
		public AudioClip 			SizzlingAnimMelon3;
		public AudioClip			SizzlingAnimMelon4;
		public AudioClip			SizzlingAnimMelon5;
		public AudioClip			SizzlingAnimSedma3;
		public AudioClip			SizzlingAnimSedma4;
		public AudioClip			SizzlingAnimSedma5;
		public AudioClip			Books10JQKA3;
		public AudioClip			Books10JQKA4;
		public AudioClip			Books10JQKA5;
		public AudioClip			BooksSfingyChrobaciVtaci2;
		public AudioClip			BooksSfingyChrobaciVtaci3;
		public AudioClip			BooksSfingyChrobaciVtaci4;
		public AudioClip			BooksSfingyChrobaciVtaci5;
		public AudioClip			BooksPajac2;
		public AudioClip			BooksPajac3;
		public AudioClip			BooksPajac4;
		public AudioClip			BooksPajac5;
		public AudioClip			BooksKnihyUniverzal345;
		public AudioClip			BooksAnimLosovanieSymbolu;
		public AudioClip			BooksAnimFeatureDoplnSymbol;
		public AudioClip			BooksAnimFeatureWin2;
		public AudioClip			BooksAnimFeatureWin3;
		public AudioClip			BooksAnimFeatureWin4;
		public AudioClip			BooksAnimFeatureWin5;
		public AudioClip			BooksPadlaKnihaLine1;
		public AudioClip			BooksPadlaKnihaLine2;
		public AudioClip			BooksPadlaKnihaLine3;
		public AudioClip			BooksPadlaKnihaLine4;
		public AudioClip			BooksPadlaKnihaLine5;
		public AudioClip			ChipChanceFeatureGame;
		public AudioClip			ChipChanceCeresneSlivky3;
		public AudioClip			ChipChanceZvonceHrusky3;
		public AudioClip			ChipChanceMelonyBary3;
		public AudioClip			ChipChanceSedma3;
		public AudioClip			ChipChanceChips3;
		public AudioClip			Multiplay81AnimGrid;
		public AudioClip			MultiplaySlivkyPomaranceCitronCeresna3;
		public AudioClip			MultiplaySlivkyPomaranceCitronCeresna4;
		public AudioClip			MultiplayMelonHrozno3;
		public AudioClip			MultiplayMelonHrozno4;
		public AudioClip			MultiplaySedma3;
		public AudioClip			MultiplaySedma4;
		public AudioClip			MultiplayJokerMultipleAnim;
		public AudioClip			MultiplayPadolJokerLine1;
		public AudioClip			MultiplayPadolJokerLine2;
		public AudioClip			MultiplayPadolJokerLine3;
		public AudioClip			MultiplayPadolJokerLine4;
		public AudioClip			LuckyLuckValecDotacanie;
		public AudioClip			LuckyLuckWinCink1;
		public AudioClip			LuckyLuckWinCink2;
		public AudioClip			LuckyLuckWinCink3;
		public AudioClip			LuckyLuckWinCink4;
		public AudioClip			LuckyLuckWinCink5;
		public AudioClip			LuckyLuckWinCink6;
		public AudioClip			LuckyLuckWinCink7;
		public AudioClip			LuckyLuckWinCink8;
		public AudioClip			LuckyLuckWinCink9;
		public AudioClip			LuckyLuckWinCink10;
		public AudioClip			LuckyLuckWinCink11;
		public AudioClip			LuckyLuckWinCink12;
		public AudioClip			LuckyLuckWinCink13;
		public AudioClip			LuckyLuckWinCink14;
		public AudioClip			LuckyLuckWinCink15;
		public AudioClip			LuckyLuckWinCink16;
		public AudioClip			LuckyLuckWinCink17;
		public AudioClip			LuckyLuckWinCink18;
		public AudioClip			LuckyLuckWinCink19;
		public AudioClip			LuckyLuckWinCink20;
		public AudioClip			LuckyLuckScattre;
		public AudioClip			LuckyLuckWinEnd1;
		public AudioClip			LuckyLuckWinEnd2;
		public AudioClip			LuckyLuckWinEnd3;
		public AudioClip			JokerPlus2PadolJoker;
		public AudioClip			JokerPlus2CeresnaSPomarancSlivka;
		public AudioClip			JokerPlus2BarHroznoZvonec;
		public AudioClip			JokerPlus2Sedma;
		public AudioClip			JokerPlus2ZelenyBar;
		public AudioClip			JokerPlus2WinX2;
		public AudioClip			ActionGamesSpin;
		public AudioClip			ActionGamesWin6;
		public AudioClip			ActionGamesWinCoins;
		public AudioClip			ActionGamesWinPika;
		public AudioClip			AG_prepocet;
		public AudioClip			AG_change;
		public AudioClip			Sg_change;
		public AudioClip			Hg_change;
		public AudioClip			Mg_change;
		public AudioClip			AG_puk1;
		public AudioClip			AG_puk2;
		public AudioClip			AG_puk3;
		public AudioClip			AG_puk4;
		public AudioClip			AG_puk5;
		public AudioClip			AG_puk6;
		public AudioClip			CollectOrGamble;
		public AudioClip			DoubleUpCardAdd;
		public AudioClip			DoubleUpCardFlip;
		public AudioClip			DoubleUpCardWin;
		public AudioClip			DoubleUpCardLoose;
		public AudioClip            LevelUpFanfare;
		public AudioClip			CoinsPick;
		public AudioClip			BigWinFanfare;
		public AudioClip			BigWin;
		public AudioClip			MegaWin;

		//Roulette
		public AudioClip			LuckyWheelSpin;
		public AudioClip			HotWheelSpin;
		public AudioClip			LuckyWheelSpinStop;
		public AudioClip			LuckyWheelSpinMultiply;
		public AudioClip			WheelSwitch;

		//lucky hi
		public AudioClip			ChipRunnerClip;

		/// <summary>
		/// Field names of clips to load lazily; it must stay index-aligned with m_AudioUrl, since
		/// the name at index i pairs with the path at index i.
		/// </summary>
		public List<string>         m_AudioPropertyName = new List<string>(  );
		public List<string>         m_AudioUrl = new List<string>(  );

		/// <summary>
		/// Maps each placeholder clip, by reference, to its Resources path; only Awake adds
		/// entries, one per replaced field.
		/// </summary>
		Dictionary<AudioClip, string>   m_EmptyAudioAndUrl = new Dictionary<AudioClip, string>();
		#region Api

		/// <summary>
		/// Mutes sound effects when the flag is false, then stores the flag in the game state and
		/// saves it, so the choice survives a restart.
		/// </summary>
		public void SetIsSoundEnabled( bool isSoundEnabled )
		{
			SoundManager.MuteSFX( !isSoundEnabled );
			GameModel.Instance._GameState.IsSoundEnabled = isSoundEnabled;
			GameModel.Instance.Save();
		}

		/// <summary>
		/// Same pattern as SetIsSoundEnabled, but for music.
		/// </summary>
		public void SetIsMusicEnabled( bool isMusicEnabled )
		{
			SoundManager.MuteMusic( !isMusicEnabled );
			GameModel.Instance._GameState.IsMusicEnabled = isMusicEnabled;
			GameModel.Instance.Save();
		}	

		#endregion

		#region Behavior		

		/// <summary>
		/// Instance is set here, so other code must not use SoundModel.Instance before this Awake
		/// has run.
		/// </summary>
		void Awake()
		{
			Instance = this;

			Type type = GetType();
			// GetFields with no flags returns only public fields, so private clips are never
			// swapped.
			FieldInfo[] fields = type.GetFields();
			foreach (FieldInfo field in fields)
			{
				// The clip is compared against the ignore list before replacement, so a clip on
				// that list keeps its serialized reference even when its name is listed.
				if ( field.FieldType == typeof( AudioClip ) && !_IgnoreListOnBuild.Contains( field.GetValue( this ) as AudioClip ) )
				{
					int i = m_AudioPropertyName.IndexOf( field.Name );
					if (i != -1)
					{
						// The placeholder has 1 sample, 1 channel and frequency 1, and is not
						// streamed; SetData then fills that single sample with 0, so playing it
						// gives silence.
						AudioClip emptyClip = AudioClip.Create("empty", 1, 1, 1, false);
						float[] fakeData = new float[1];
						emptyClip.SetData(fakeData, 0);
						// Example: with "BigWin" at index 0 of m_AudioPropertyName and
						// "sounds/bigwin" at index 0 of m_AudioUrl, BigWin becomes a placeholder
						// mapped to "sounds/bigwin".
						m_EmptyAudioAndUrl[emptyClip] = m_AudioUrl[i];
						field.SetValue(this, emptyClip);
					}
				}
			}
		}

		/// <summary>
		/// The argument must be a placeholder made in Awake; any other clip is not a key in the
		/// dictionary, and the indexer throws KeyNotFoundException. The path is mapped back to its
		/// index and from there to the field name, so the loaded clip replaces the placeholder in
		/// that field. Later reads of the field then get the real clip. If nothing exists at the
		/// path, Resources.Load returns null, and the field and the return value become null.
		/// </summary>
		public AudioClip Inicialize( AudioClip audio )
		{
			string url = m_EmptyAudioAndUrl[audio];
			int index = m_AudioUrl.IndexOf(url);
			Type type = GetType();
			FieldInfo field = type.GetField(m_AudioPropertyName[index]);

			audio = Resources.Load<AudioClip>(url);
			field.SetValue(this, audio);

			return audio;
		}

		/// <summary>
		/// This runs after every Awake, so GameModel's saved state can be read here; each setter
		/// also saves again.
		/// </summary>
		void Start ()
		{
			SetIsSoundEnabled( GameModel.Instance._GameState.IsSoundEnabled );
			SetIsMusicEnabled( GameModel.Instance._GameState.IsMusicEnabled );
		}

		#endregion
	}
}
