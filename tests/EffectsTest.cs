using System.Collections.Generic;
using System.Linq;
using Assets.DORDELIX;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class EffectsTest
    {
        static Transform Popup(string path) => ScreenHolder.Instance._openedPopups.Last().Screen.transform.Find(path);

        [Fact]
        public void TheViewsEffectsChangeWhatTheyDraw()
        {
            Game.Start();
            Game.Do("wait 12", "click FreeCreditsButton", "wait 0.5");
            // The chests, the progress bar and the treasure flash once as the popup opens.
            foreach (var path in new[] { "Panel/Truhla1/Truhla1Image", "Panel/ProgressBarLine", "Panel/PokladTransforme" })
                Assert.True(Popup(path).GetComponent<Highlight>().Light > 0, path);
            // Without its auto animation, a highlight shows the light it is given.
            var bar = Popup("Panel/ProgressBarLine").GetComponent<Highlight>();
            bar._autoAnimationHighlight = false;
            bar.Light = 0.5f;
            Game.Do("wait 0.1");
            Assert.Equal(0.5f * bar.HighLightStrong, Game.Private<Dictionary<string, float>>(bar.GetComponent<Image>().material, "m_floats")["_Light"]);
            Game.Do("wait 1", "click CloseButton", "wait 1", "click BuyCreditsButton", "wait 0.1");

            // The shop reveals its coins one at a time, and the selected pack's colour pulses.
            var coin = Popup("Panel/CurrencyPack1ShopItem/Coins1/Coins1Coin3").GetComponent<SpriteRenderer>();
            var selected = Popup("Panel/CurrencyPack3ShopItem/View3").GetComponent<ColorOverride>();
            Assert.False(coin.enabled);
            Game.Do("wait 2");
            Assert.True(coin.enabled);
            float light = selected.Light;
            Game.Do("wait 1");
            Assert.True(selected.Light > light);

            // Closing the shop starts the first-time deal: the offer button's text scrolls.
            Game.Do("click CloseButton", "wait 1", "click CloseButton", "wait 1");
            var text = ScreenHolder.Instance._currentScreenItem.Screen.transform.Find("SoftCurrencyPanel/SpecialOfferView/SpecialOffer/textInfo");
            Game.Do("wait 3");
            Assert.True(text.localPosition.x < -100);

            // With ten spins the hot wheel's switch burns: its rotator turns, its fire sheet plays.
            PaymentsScript.Instance.AddLuckSpins(10);
            Game.Do("click LuckyButton", "wait 1");
            var rotator = Popup("Panel/SwitchToHotWheelButton/Rotator");
            var fire = Popup("Panel/SwitchToHotWheelButton/FireSheet").GetComponent<Image>();
            float angle = rotator.localEulerAngles.z;
            string frame = fire.sprite.name;
            rotator.GetComponent<ScaleComponent>().animateScale = true;
            Game.Do("wait 0.2");
            Assert.NotEqual(angle, rotator.localEulerAngles.z);
            Assert.Equal(1, rotator.localScale.z);
            Assert.NotEqual(frame, fire.sprite.name);
            Game.Do("click CloseButton", "wait 1");

            // In a machine the bottom bar's particles run round the win panel.
            PaymentsScript.Instance.AddSoftCurrency(1000);
            PaymentsScript.Instance.AddActionGames(1);
            Game.Do("click PlayButton", "wait 1");
            var engine = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>();
            var particle = LevelScreenView.Instance._currentLevel.GetComponentInChildren<PointsMove>().transform;
            var from = particle.position;
            Game.Do("wait 0.2");
            Assert.NotEqual(from, particle.position);
            // A particle may start at the last point: it jumps there.
            var points = particle.GetComponent<PointsMove>();
            points._IndexStart = points._Positions.Length - 1;
            points.Reset();
            Assert.Equal(points._Positions.Last().transform.position, particle.position);

            // The bonus games wheel opens with only its current field lit.
            Game.Do("click SpinButton");
            Game.WaitUntilCounted(engine);
            Assert.Equal("ActionGamesPopup", Game.TopPopup());
            Assert.Single(Popup("Panel/ItemHolder").GetComponentsInChildren<Image>(), i => i.name == "Background");
            Game.Do("click CollectButton", "wait 5");

            // The gamble's stars pulse.
            for (int i = 0; i < 40 && engine._vyhra == 0; i++)
            {
                Game.Do("click SpinButton");
                Game.WaitUntilCounted(engine);
            }
            Game.Do("click RiskButton", "wait 1.2");
            Assert.Equal("DoubleWinCardsPopup", Game.TopPopup());
            Assert.True(Popup("Panel/Stars/Star1").localScale.x > 1);
            // Each pulse also flashes the star's brightness.
            Assert.True(Game.Private<float>(Popup("Panel/Stars/Star1").GetComponent<DynamicMaterialAnimator>(), "m_flashTime") > 0.1f);
        }
    }
}
