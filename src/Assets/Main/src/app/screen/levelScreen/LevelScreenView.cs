/*
 * Hosts the playable level inside this screen view. Other screens set _currentLevelID and then
 * show the level screen. Init plays the music for that id and calls LoadLevel. LoadLevel builds
 * the level from a Resources prefab, gives its ILevelEngine the MenuButton, BackButton and a
 * ListaBot object, parents it under this view, and only then starts the engine. Popups reach the
 * loaded level through the static Instance. DestroyLevel and FadeOut both destroy the level
 * object, but only DestroyLevel clears the id.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.screens;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;

namespace Assets.Main.src.app.screen.levelScreen
{
    public class LevelScreenView : ScreenView
    {
        /// <summary>
        /// Set in Awake, so it stays null until this view has awoken.
        /// </summary>
        public static LevelScreenView Instance;

        public GameObject _currentLevel;
        public string _currentLevelID;

        public Button MenuButton;
        public Button BackButton;

        public LevelScreenView()
            : base()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            Instance = this;

        }

        protected override void Start()
        {
            base.Start();

        }

        protected override void Update()
        {
            base.Update();



        }


        public override void Init(params object[] initParams)
        {
            base.Init();

            PlaySoundTrack();

            LoadLevel(_currentLevelID);



        }

        /// <summary>
        /// Only the exact id "Levels/Lucky" gets its own track at volume 1; every other id, an
        /// empty one included, gets Soundtrack2 at volume 0.2.
        /// </summary>
        public void PlaySoundTrack()
        {

            if (_currentLevelID == "Levels/Lucky")
            {

                SoundManager.Play(SoundModel.Instance.LuckyLuckSoundtrack, true);
                SoundManager.SetVolumeMusic(1f);
            }
            else
            {
                SoundManager.Play(SoundModel.Instance.Soundtrack2, true);
                SoundManager.SetVolumeMusic(0.2f);
            }
        }

        public void LoadLevel(String levelId)
        {

            if (_currentLevel != null)
            {

                // DestroyLevel blanks _currentLevelID, but the levelId parameter still holds the
                // requested id, so the id is written back below.
                DestroyLevel();

            }
           // Win data for levelId is set up before the level prefab is instantiated.
           Main.src.game.common.WinPrototypes.Instance.InitWinData(levelId);
            _currentLevel = GameObject.Instantiate(Resources.Load<GameObject>(levelId));
           _currentLevel.GetComponent<Main.src.game.ILevelEngine>().MenuButton=MenuButton;
           _currentLevel.GetComponent<Main.src.game.ILevelEngine>().BackButton = BackButton;
           
 

           
            _currentLevelID = levelId;
            if (_currentLevel != null)
            {
                GameObject ListaBot = External_Assets.Utils.LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ListaBot");

                ListaBot.transform.SetParent(_currentLevel.transform);
                // As the last child, the ListaBot is drawn over the level's other UI children.
                ListaBot.transform.SetAsLastSibling();

              // The ListaBot and the engine each get a reference to the other.
              ListaBot.GetComponent<Main.src.game.components.ListaBotScript>().LevelEngine =_currentLevel.GetComponent<Main.src.game.ILevelEngine>();
                _currentLevel.GetComponent<Main.src.game.ILevelEngine>().ListaBot = ListaBot.GetComponent<Main.src.game.components.ListaBotScript>();
               // With worldPositionStays false the prefab keeps its local layout, and zeroing
               // localPosition then centres it in this view.
               _currentLevel.transform.SetParent(transform, false);
                _currentLevel.transform.localPosition = Vector3.zero;
                _currentLevel.transform.SetAsLastSibling();
                
                
                
            }

           // This runs after the buttons and the ListaBot are assigned, so the engine's Init can
           // use them.
           _currentLevel.GetComponent<Main.src.game.ILevelEngine>().Init();
        }

        public void DestroyLevel()
        {

            if (_currentLevel != null)
            {
                GameObject.Destroy(_currentLevel);
            }
            _currentLevelID = string.Empty;

        }

        public override void FadeIn()
        {
            base.FadeIn();

           

            
        }

        private void FadeInComplete()
        {

         

        }

        public override void FadeOut()
        {

            // Unity's Destroy takes effect at the end of the frame. Unlike DestroyLevel, this path
            // keeps _currentLevelID.
            if (_currentLevel != null)
            {
                GameObject.Destroy(_currentLevel);
            }

            base.FadeOut();
        }
       

        
    }
}
