/*
 * Times the loader scene. At 3.1 s the loading text is fully transparent and the scene is
 * unchanged. At 3.3 s the text is fully opaque, still before the switch. By 3.5 s MainScene is
 * active.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SplashTest
    {
        [Fact]
        public void LoaderSceneFadesInThenSwitchesToMainScene()
        {
            Game.Start();
            var loader = Object.FindObjectOfType<LoaderScene>();
            Assert.Equal("LoaderScene", Engine.ActiveScene);

            Game.Do("wait 3.1");
            Assert.NotEqual("MainScene", Engine.ActiveScene);
            // Alpha is compared exactly, so the fade must sit at 0 and at 1 at these two points.
            Assert.Equal(0f, loader.loadingText.GetComponent<Renderer>().material.color.a);

            Game.Do("wait 0.2");
            Assert.Equal(1f, loader.loadingText.GetComponent<Renderer>().material.color.a);
            Assert.NotEqual("MainScene", Engine.ActiveScene);

            Game.Do("wait 0.2");
            Assert.Equal("MainScene", Engine.ActiveScene);
            Assert.Contains("scene: MainScene", Host.Show());
        }
    }
}
