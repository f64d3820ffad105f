/*
 * Spins the lucky and hot wheels in the lucky-wheel popup through scripted clicks and checks each
 * payout against what the wheel engine landed on. Prize reads the engine's private win list and
 * landed slot by reflection, and scales that entry by the game state's LuckyWheelMultiplier. The
 * first test follows one popup through a free spin, a hot-wheel spin and the shop that opens once
 * no spins are left. The second tracks how high the multiplier rises, frame by frame.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.kolesoStastia;
using Xunit;

namespace Tests
{
    public class LuckyWheelTest
    {

        // The prize the wheel landed on, times the multiplier.
        static int Prize(WheelEngine wheel)
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // The slot index is taken modulo the list length, so a landed index past the end wraps
            // around: with a 12-entry list, slot 14 reads entry 2.
            var list = (List<int>)typeof(WheelEngine).GetField("_winList", flags).GetValue(wheel);
            var slot = (int)typeof(WheelEngine).GetField("_vylosovanePolicko", flags).GetValue(wheel);
            return list[slot % list.Count] * GameModel.Instance._GameState.LuckyWheelMultiplier;
        }

        [Fact]
        public void TheFreeSpinTurnsTheLuckyWheelTenSpinsTheHotWheelAndWithoutSpinsTheShopOpens()
        {
            Game.Start();
            Game.Do("wait 5", "click LuckyButton", "wait 1");
            var state = GameModel.Instance._GameState;
            Assert.Equal("KolesoStastiaPopup", Game.TopPopup());
            Assert.Equal(1, state.LuckySpins);

            var view = ScreenHolder.Instance._openedPopups.Last().Screen.GetComponent<KolesoStastiaPopupView>();
            Game.Do("click SpinLuckyButton", "wait 10");
            int lucky = Prize(view._LuckyWheelEngine);
            Assert.InRange(lucky, 400, 1000);
            Assert.Equal(lucky, state.SoftCurrency);
            Assert.Equal(0, state.LuckySpins);

            // Ten spins are added directly, without the shop. The assertion after the hot spin
            // expects that one spin to use up all ten.
            PaymentsScript.Instance.AddLuckSpins(10);
            Game.Do("click SwitchToHotWheelButton", "wait 2", "click SpinHotButton", "wait 15");
            int hot = Prize(view._HotWheelEngine);
            Assert.InRange(hot, 3500, 16500);
            Assert.Equal(lucky + hot, state.SoftCurrency);
            Assert.Equal(0, state.LuckySpins);

            Game.Do("click SpinHotButton", "wait 1");
            Assert.Equal("ShopLuckySpinsPopup", Game.TopPopup());
            Game.Do("back", "wait 1", "click CloseButton", "wait 1");
            Assert.DoesNotContain(ScreenHolder.Instance._openedPopups, p => p.ScreenId == "KolesoStastiaPopup");
        }

        [Fact]
        public void TheMultiplierBounces130UpFromWhereItSitsInTheWheel()
        {
            Game.Start();
            Game.Do("wait 5", "click LuckyButton", "wait 1");
            var wheel = ScreenHolder.Instance._openedPopups.Last().Screen.GetComponent<KolesoStastiaPopupView>()._LuckyWheelEngine;
            // Only the multiplier's local y is read, so moving the whole wheel to y = -200 must
            // not change the peak that is measured. The loop runs 300 steps of 0.034 s, about 10.2
            // s, and keeps the highest y seen.
            wheel.transform.localPosition = new UnityEngine.Vector3(0, -200, 0);
            Game.Do("click SpinLuckyButton");
            float top = 0;
            for (int frame = 0; frame < 300; frame++)
            {
                Game.Do("wait 0.034");
                top = System.Math.Max(top, wheel.Multiplier.transform.localPosition.y);
            }
            Assert.InRange(top, 120, 130);
        }
    }
}
