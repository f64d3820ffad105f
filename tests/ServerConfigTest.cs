/*
 * Points the game at a one-shot local HTTP server that serves a config newer than the current one.
 * The request path must end with v=15. The served Version 7 and AppVersionRequired 16 must replace
 * the current config, and UpdateVersionPopup must open. The finally block clears the environment
 * variable and stops the listener whatever the asserts do.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Assets.Main.src.app.model.server;
using Xunit;

namespace Tests
{
    public class ServerConfigTest
    {
        [Fact]
        public void ANewerConfigFromTheServerIsKeptAndAsksForTheUpdate()
        {
            // A config server on this machine, answering as the game's server does: the JSON in
            // its transport encoding (Base64, empty key).
            var listener = new HttpListener();
            // The port is drawn from 20000 to 29999. GetContext blocks the background task until
            // the game's single request arrives, and the task's result is that request's path and
            // query.
            int port = new Random().Next(20000, 30000);
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var served = Task.Run(() =>
            {
                var context = listener.GetContext();
                var config = "{'Version':7,'AppVersionRequired':16,'ServerAdsConfig':{'StartFromSession':0},'CrossPromoItems':[]}";
                var body = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(config)));
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
                return context.Request.Url.PathAndQuery;
            });
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", $"http://127.0.0.1:{port}");
            try
            {
                Game.Start();
                Game.Do("wait 4");
                Assert.True(served.Wait(TimeSpan.FromSeconds(10)));
                Assert.EndsWith("serverConfig.php?v=15", served.Result);
                // The config is applied asynchronously, so it is polled until Version reads 7.
                // Each of up to 100 rounds sleeps 50 ms and advances the game 0.1 s.
                for (int i = 0; i < 100 && ServerModel.Instance.CurrentServerConfig.Version != 7; i++)
                {
                    System.Threading.Thread.Sleep(50);
                    Game.Do("wait 0.1");
                }
                Game.Do("wait 1");
                Assert.Equal(16, ServerModel.Instance.CurrentServerConfig.AppVersionRequired);
                Assert.Equal("UpdateVersionPopup", ScreenHolder.Instance._openedPopups.Last().ScreenId);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
                listener.Stop();
            }
        }
    }
}
