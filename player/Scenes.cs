// The scenes, built in code as Unity would load them from the scene files (no scene file here):
// every object is created inactive with its references set, then activated, so Awake sees them.
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.components;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.server;
using Assets.Main.src.app.screens.dailyBonus;
using Assets.Main.src.app.utils.labs;
using Assets.Main.src.game.common;
using Assets.Scripts.Mobile;
using DorlaVia.Adverts;
using DorlaVia.Adverts.AdMob;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scenes
    {
        public static void BuildLoaderScene()
        {
            var root = new GameObject("LoaderScene");
            root.SetActive(false);
            var loader = root.AddComponent<LoaderScene>();
            loader.logo = Child(root, "logo", typeof(MeshRenderer));
            loader.bg = Child(root, "bg", typeof(MeshRenderer));
            loader.loadingText = Child(root, "loadingText", typeof(MeshRenderer));
            loader.logoSmall = Child(root, "logoSmall", typeof(Image));
            root.SetActive(true);
        }

        /// The main scene: the game's singletons, in the order their Awake calls need (GameModel
        /// before ProfileScript), the screen holder with its loading overlay, and MainContext,
        /// whose Start boots the game.
        public static void BuildMainScene()
        {
            var objects = new List<GameObject>();
            GameObject Add(string name, params Type[] components)
            {
                var go = new GameObject(name);
                go.SetActive(false);
                foreach (var c in components) go.AddComponent(c);
                objects.Add(go);
                return go;
            }

            Add("GameModel", typeof(GameModel));
            Add("ProfileScript", typeof(ProfileScript));
            Add("ServerModel", typeof(ServerModel));
            Add("PaymentsScript", typeof(PaymentsScript));
            Add("BrainScript", typeof(BrainScript));
            Add("WinPrototypes", typeof(WinPrototypes));
            Add("SoundModel", typeof(SoundModel));
            Add("StatsScript", typeof(StatsScript));
            Add("EffectHelper", typeof(EffectHelper));
            Add("RateUsController", typeof(RateUsController));
            Add("BonusControllerScript", typeof(BonusControllerScript));
            // The ad networks of the shipped game: AdMob, with its high-floor video first (ads from
            // stubs/GoogleMobileAds). Both initialise their ads; the plain AdMob video waits for
            // PriorityAdsManager to start it as the high floor's fallback, so one video component
            // answers the shared video ad.
            var highFloor = Add("AdmobHFloorAdverts", typeof(AdMobAdverts), typeof(AdMobRewardedVideoAds));
            var admob = Add("AdmobAdverts", typeof(AdMobAdverts), typeof(AdMobBannerAds), typeof(AdMobInterstitialAds), typeof(AdMobRewardedVideoAds));
            highFloor.GetComponent<AdMobAdverts>().InitializeAds = admob.GetComponent<AdMobAdverts>().InitializeAds = true;
            admob.GetComponent<AdMobRewardedVideoAds>().DelayedInit = true;
            var ads = Add("AdsManager", typeof(AdsManager)).GetComponent<AdsManager>();
            ads.FirstPriority = new AAdverts[] { highFloor.GetComponent<AdMobAdverts>() };
            ads.MiddleRoundRobin = new AAdverts[] { admob.GetComponent<AdMobAdverts>() };
            ads.AdmobHFloorAdverts = highFloor.GetComponent<AdMobAdverts>();
            ads.AdmobAdverts = admob.GetComponent<AdMobAdverts>();
            Add("AdsHelper", typeof(AdsHelper));
            Add("BasicContext", typeof(BasicContext));
            var canvas = Add("Canvas", typeof(CanvasScaler), typeof(CanvasScalerAdvanced));
            canvas.GetComponent<CanvasScalerAdvanced>()._ScrollItems = new[] { Child(canvas, "Background") };
            var preloader = Add("PreloaderContailer", typeof(Image));
            Add("ScreenHolder", typeof(ScreenHolder)).GetComponent<ScreenHolder>().PreloaderContailer = preloader;
            Add("MainContext", typeof(MainContext)).GetComponent<MainContext>().CanvasScalerAdvanced =
                canvas.GetComponent<CanvasScalerAdvanced>();

            foreach (var go in objects)
                foreach (var c in go.GetComponents<Component>()) PrefabLoader.Bind(c);
            foreach (var go in objects) go.SetActive(true);
        }

        static GameObject Child(GameObject parent, string name, params System.Type[] components)
        {
            var go = new GameObject(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
