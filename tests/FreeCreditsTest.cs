/*
 * Drives the free-credits chest popup, the cross promotion and the ads manager through UI
 * commands, then checks the saved state's chest index, the soft currency and the game's log. Most
 * tests start fresh and wait 12 s for the lobby. The cross-promo test keeps the returned data
 * folder for a second start and sets GAME_INSTALLED_APPS only around that start, clearing it in
 * finally so later tests never see the install. The ads tests cast the live manager to
 * PriorityAdsManager and change its networks or flags before checking what is shown or loaded.
 */
using System;
using System.Linq;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DorlaVia.Adverts;
using DorlaVia.Adverts.AdMob;
using DorlaVia.Adverts.Managers;
using DorlaVia.Utils;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FreeCreditsTest
    {
        /// <summary>
        /// Four seconds covers the first chest's video, which plays as the popup opens.
        /// </summary>
        static void OpenAndClose() => Game.Do("click FreeCreditsButton", "wait 4", "click CloseButton", "wait 1");

        [Fact]
        public void WatchedVideosOpenTheChestsInTurnAndTheFifthOpensTheMysteryChest()
        {
            Game.Start();
            // The popup plays the first chest's video as it opens.
            Game.Do("wait 12", "click FreeCreditsButton", "wait 4");
            var state = GameModel.Instance._GameState;
            // Opening the popup already pays the first chest: index 1 and 200 credits.
            Assert.Equal(1, state.AdsMetagameIndex);
            Assert.Equal(200, state.SoftCurrency);
            // Each pair is a chest and the running total after it; the chests add 250, 300, 350
            // and 400.
            foreach (var (chest, credit) in new[] { (2, 450), (3, 750), (4, 1100), (5, 1500) })
            {
                Game.Do($"click Truhla{chest}/CollectButton", "wait 4");
                Assert.Equal(chest, state.AdsMetagameIndex);
                Assert.Equal(credit, state.SoftCurrency);
            }
            // One rewarded video is logged per chest, five in all.
            Assert.Equal(5, Game.Log.Count(l => l.StartsWith("[ads stand-in] rewarded video")));

            // Twelve seconds later the popup has closed by itself and the mystery chest has paid
            // between 500 and 790 in steps of 10, on top of the 1500.
            Game.Do("wait 12");
            Assert.Null(Game.TopPopup());
            int mystery = state.SoftCurrency - 1500;
            Assert.InRange(mystery, 500, 790);
            Assert.Equal(0, mystery % 10);
        }

        [Fact]
        public void ClosedWhileTheFifthChestOpensTheMysteryChestStillPaysAndLeavesTheNextPopupOpen()
        {
            Game.Start();
            Game.Do("wait 12");
            // With index 4, opening the popup pays the fifth chest's 400; the popup is closed and
            // the shop opened while the mystery chest is still running.
            GameModel.Instance._GameState.AdsMetagameIndex = 4;
            Game.Do("click FreeCreditsButton", "wait 1", "click CloseButton", "wait 1", "click BuyCreditsButton", "wait 14");
            Assert.Equal("ShopPopup", Game.TopPopup());
            // The 400 from the fifth chest plus a mystery payout of 500 to 790 must arrive even
            // though the chest popup was closed.
            Assert.InRange(GameModel.Instance._GameState.SoftCurrency, 400 + 500, 400 + 790);
        }

        [Fact]
        public void OfflineTheChestsAskForTheInternetAndPayNothing()
        {
            Game.Start();
            // This is set after Start, because Start resets reachability to the local network.
            Application.internetReachability = NetworkReachability.NotReachable;
            Game.Do("wait 12", "click FreeCreditsButton", "wait 1");
            // The chest popup stays open beneath the NoInternet popup, which is on top.
            Assert.Equal(new[] { "AdsMetaGamePopup", "NoInternetPopup" }, ScreenHolder.Instance._openedPopups.Select(p => p.ScreenId));

            Game.Do("click OkButton", "wait 1");
            Assert.Equal("AdsMetaGamePopup", Game.TopPopup());
            var panel = ScreenHolder.Instance._openedPopups.Last().Screen.transform.Find("Panel");
            Assert.True(panel.Find("Truhla1/CollectButton").gameObject.activeSelf);
            // Only the first chest can be collected, since no chest has been paid.
            Assert.False(panel.Find("Truhla2/CollectButton").gameObject.activeSelf);
            Game.Do("click Truhla1/CollectButton", "wait 1");
            Assert.Equal("NoInternetPopup", Game.TopPopup());

            // Back closes NoInternet and Close closes the chest popup; nothing was paid and the
            // index stays 0.
            Game.Do("back", "wait 1", "click CloseButton", "wait 1");
            Assert.Empty(ScreenHolder.Instance._openedPopups);
            Assert.Equal(0, GameModel.Instance._GameState.AdsMetagameIndex);
            Assert.Equal(0, GameModel.Instance._GameState.SoftCurrency);
        }

        [Fact]
        public void TheCrossPromoWaitsOutAFirstSessionsStartAndItsInstallPaysOnceOnTheNextStart()
        {
            var dir = Game.Start();
            Game.Do("wait 12");
            // Right after the first session starts, closing the chests shows no promo; after 180 s
            // of game time the same close shows it.
            OpenAndClose();
            Assert.Null(Game.TopPopup());
            Game.Do("wait 180");
            OpenAndClose();
            Assert.Equal("CrossPromoPopUp", Game.TopPopup());
            Assert.Contains("RewardTittle  \"30000\"", Game.Do("show"));
            Game.Do("click Install", "wait 1");
            Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.example.slot.machines.lucky", Game.Log);

            // The promoted package is listed as installed for the next start to read.
            Environment.SetEnvironmentVariable("GAME_INSTALLED_APPS", "com.example.slot.machines.lucky");
            try
            {
                // The same data folder keeps the record of the Install tap from the first session.
                Game.Start(dataDir: dir);
                Game.Do("wait 12", "click FreeCreditsButton", "wait 4");
                var state = GameModel.Instance._GameState;
                int before = state.SoftCurrency;
                Game.Do("click CloseButton", "wait 1");
                Assert.Equal("PurchaseRewardPopup", Game.TopPopup());
                // Closing the chests pays the 30000 install reward once, shown in a reward popup.
                Assert.Equal(before + 30000, state.SoftCurrency);

                Game.Do("wait 3", "click ClaimButton", "wait 1", "click FreeCreditsButton", "wait 4");
                before = state.SoftCurrency;
                Game.Do("click CloseButton", "wait 1");
                Assert.Null(Game.TopPopup());
                // A second close pays nothing and opens no popup.
                Assert.Equal(before, state.SoftCurrency);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_INSTALLED_APPS", null);
            }
        }

        [Fact]
        public void AVideoAskedForBeforeItsPreloadStartsLoading()
        {
            Game.Start();
            Game.Do("wait 4");
            var manager = (PriorityAdsManager)Singleton<AAdsManager>.Instance;
            ((AdMobRewardedVideoAds)manager.AdmobHFloorAdverts.RewardedVideo).TryLoadOnFalseLoadedCheck = true;
            Assert.False(AdsHelper.Instance.IsUnityVideoReady());
            Assert.True(AdsHelper.Instance.IsUnityVideoReady());
        }

        [Fact]
        public void TheExitPopupsInterstitialIsReloadedAfterItCloses()
        {
            Game.Start();
            Game.Do("wait 50", "back", "wait 1");
            Assert.Equal("ExitGamePopup", Game.TopPopup());
            Assert.Contains("[ads stand-in] interstitial shown", Game.Log);
            // Two OnLoaded lines are expected, one from the first load and one from the reload
            // after the exit popup's interstitial closes.
            Assert.Equal(2, Game.Log.Count(l => l == "[AdMobAds] Interstitial OnLoaded (True)"));
        }

        [Fact]
        public void InterstitialsOfTwoMiddleTierNetworksAreShownInTurn()
        {
            Game.Start();
            Game.Do("wait 4");
            var manager = (PriorityAdsManager)Singleton<AAdsManager>.Instance;
            var second = new GameObject("SecondAdverts", typeof(AdMobInterstitialAds), typeof(AdMobAdverts));
            // The round robin keeps its first network and adds the new one as the second.
            manager.MiddleRoundRobin = new AAdverts[] { manager.MiddleRoundRobin[0], second.GetComponent<AdMobAdverts>() };
            manager.MuteOnInterstitial = false; // nothing hears the added network's close to unmute
            Game.Do("wait 6");
            Assert.True(manager.ShowInterstitialIfReady(null));
            Game.Do("wait 1");
            Assert.True(manager.ShowInterstitialIfReady(null));
            // The second call shows the added network's interstitial, which then reports not
            // loaded.
            Assert.False(second.GetComponent<AdMobInterstitialAds>().IsLoaded());
        }

        [Fact]
        public void AnAdsManagerAwakingBesideTheLiveOneStaysTheInstance()
        {
            Game.Start();
            Game.Do("wait 4");
            var copy = UnityEngine.Object.Instantiate(Singleton<AAdsManager>.Instance.gameObject);
            Game.Do("wait 1");
            // A second after the copy wakes, GetInstance must return the copy's manager.
            Assert.Same(copy.GetComponent<AAdsManager>(), Singleton<AAdsManager>.GetInstance());
        }
    }
}
