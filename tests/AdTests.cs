/*
 * Ads: the loaders reading the bundled XML and JSON or downloading them (from a local
 * HttpListener), the ad controller's every-Nth counts, ads-off switch and code lists, code 20 and
 * the no-video dialog, and the earn-coins menu.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test starts from a fresh launch, in which loading has already made the UI-tagged
    /// AdController. Ads are driven by setting AdConstants.currentState and calling ChangeState,
    /// and the console log shows which listener calls that produced.
    /// </summary>
    public class AdTests : GameTest
    {
        /// <summary>
        /// The object is looked up on every use, so it follows whatever object is tagged UI at that
        /// moment. FindGameObjectWithTag returns a single object, and the loader tests below add
        /// more UI-tagged objects.
        /// </summary>
        static AdController Controller
        {
            get { return GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>(); }
        }

        /// <summary>
        /// The text is escaped so the dots in names such as AdmobAdListener.ShowStaticAd match
        /// literally; Matches counts non-overlapping hits.
        /// </summary>
        static int Count(string log, string text)
        {
            return Regex.Matches(log, Regex.Escape(text)).Count;
        }

        /// <summary>
        /// The log is emptied first, so the returned text holds only what these requests wrote.
        /// </summary>
        static string Request(AdConstants.States state, int times)
        {
            TakeLog();
            for (int i = 0; i < times; i++)
            {
                // The state is set again before every call, so each of the calls handles the
                // requested state whatever the previous call left in currentState.
                AdConstants.currentState = state;
                Controller.ChangeState();
            }
            return TakeLog();
        }

        [Fact]
        public void LoadingCreatesAdControllerAndNoVideoDialogFromEarnCoins()
        {
            // After start the loading scene's language dialog is showing. The rewarded code list
            // "12+20" comes from the bundled ad file.
            Assert.True(Find("LanguageDialog").activeInHierarchy);
            Assert.Equal("AdController(Clone)", GameObject.FindGameObjectWithTag("UI").name);
            Assert.Equal("12+20", AdConstants.onRewardedValues);
            // WatchVideo in the insufficient-coins dialog marks the reward as Insufficient. With
            // no video available, the request ends in the no-video dialog, and Back then returns
            // to the main menu.
            Run("open insufficientMenu");
            Run("click EarnCoins/WatchVideo");
            Assert.Equal(GameConstants.AdRewardStates.Insufficient, GameConstants.rewardCurrentState);
            Assert.Equal("No video Ad available at this time.", TextOf("NoVideoDialog/Description"));
            Run("click NoVideoDialog/Ok");
            Gone("NoVideoDialog");
            Run("click EarnCoins/Back");
            Gone("InsufficientDialog");
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
        }

        [Fact]
        public void EveryNthStateShowsItsCodeList()
        {
            // The bundled gameovercount is 2, so of four game-over requests the 2nd and 4th show
            // the list. Each showing logs one Chartboost interstitial and one AdMob static ad. The
            // local counter keeps rising to 4 rather than restarting after a showing.
            string log = Request(AdConstants.States.OnGameOver, 4);
            Assert.Equal(4, AdConstants.gameovercount_local);
            Assert.Equal(2, Count(log, "ChartboostAdListener.ShowInterstitalAd"));
            Assert.Equal(2, Count(log, "AdmobAdListener.ShowStaticAd"));
            // With the bundled pausemenucount of 3, three pause requests show one static ad. Both
            // half-summary requests show one each.
            log = Request(AdConstants.States.OnPause, 3);
            Assert.Equal(1, Count(log, "AdmobAdListener.ShowStaticAd"));
            log = Request(AdConstants.States.OnHalfSummaryMenu, 2);
            Assert.Equal(2, Count(log, "AdmobAdListener.ShowStaticAd"));
            // A main-menu count of 0 means the menu never shows an ad, and its local counter is
            // not advanced either.
            AdConstants.mainmenucount = 0;
            log = Request(AdConstants.States.OnMainMenu, 2);
            Assert.Equal(0, AdConstants.mainmenucount_local);
            Assert.Equal(0, Count(log, "ShowStaticAd"));
        }

        [Fact]
        public void AdsOffStopsAllButRewardedAndMoreGames()
        {
            // With ads off the game-over requests are not even counted. The more-games link and
            // the rewarded request still go through.
            AdConstants.disableAds();
            string log = Request(AdConstants.States.OnGameOver, 2);
            Assert.Equal(0, AdConstants.gameovercount_local);
            Assert.DoesNotContain("ShowInterstitalAd", log);
            log = Request(AdConstants.States.OnMoreGames, 1);
            Assert.Contains("Application.OpenURL: https://store.example/developer/football", log);
            log = Request(AdConstants.States.OnRewarded, 1);
            Assert.Contains("AdmobAdListener.ShowRewardedAd", log);
            // The no-video dialog is checked only after one frame has run.
            Run("frames 1");
            Assert.Equal("No video Ad available at this time.", TextOf("NoVideoDialog/Description"));
        }

        [Fact]
        public void CodeTwentyEndsARewardedListWithNoVideoDialog()
        {
            int noVideo = 0;
            // GameTest clears AdController's non-public static delegate fields before each test,
            // so handlers added in earlier tests are not counted here.
            AdController.noRewardedVideoMethod += () => noVideo++;
            // In "12+20+3" code 20 ends the rewarded list: the no-video callback fires once,
            // isRewardedAd is cleared, and the trailing 3 never logs an interstitial.
            AdConstants.onRewardedValues = "12+20+3";
            string log = Request(AdConstants.States.OnRewarded, 1);
            Assert.Contains("AdmobAdListener.ShowRewardedAd", log);
            Assert.DoesNotContain("ShowInterstitalAd", log);
            Assert.Equal(1, noVideo);
            Assert.False(AdConstants.isRewardedAd);
            Assert.True(Find("NoVideoDialog").activeInHierarchy);
            Run("click NoVideoDialog/Ok");
            // With showAd on and no rewarded request pending, code 20 neither raises the no-video
            // callback nor stops the list, so the following 3 shows an interstitial.
            AdConstants.showAd = true;
            TakeLog();
            Controller.DecideandCallAd("20+3");
            Assert.Contains("ShowInterstitalAd", TakeLog());
            Assert.Equal(1, noVideo);
            Gone("NoVideoDialog");
        }

        /// <summary>
        /// Builds a stand-alone loader for type T. The object stays inactive while the script gets
        /// its dialogs and the test's settings, and is activated last, so the loader starts with
        /// those fields in place.
        /// </summary>
        static GameObject Loader<T>(Action<T> setup) where T : MonoBehaviour
        {
            // These values are cleared so a test can tell when a load has finished (WaitFor polls
            // gameovercount != 0) and which file supplied the values.
            AdConstants.packageName = AdConstants.onRewardedValues = AdConstants.fbAppID = "";
            AdConstants.gameovercount = AdConstants.pausemenucount = 0;
            GameObject loader = new GameObject("TestLoader");
            loader.SetActive(false);
            T script = loader.AddComponent<T>();
            foreach (string dialog in new[] { "languageDialog", "privacypolicyDialog", "rewardedCoinsDialog" })
            {
                GameObject child = new GameObject(dialog);
                child.transform.parent = loader.transform;
                child.SetActive(false);
                // GetField(string) finds only public fields, so T needs a public field with each
                // of these exact names. Otherwise it returns null and SetValue throws a
                // NullReferenceException.
                typeof(T).GetField(dialog).SetValue(script, child);
            }
            setup(script);
            loader.SetActive(true);
            return loader;
        }

        /// <summary>
        /// Advances the engine one frame at a time, with a 10 ms real pause, so a WWW download
        /// running on a background task can complete. It gives up after 10 s of wall time and then
        /// fails with the message.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < 10)
            {
                Run("frames 1");
                Thread.Sleep(10);
            }
            Assert.True(done(), "the loader did not finish");
        }

        /// <summary>
        /// The values of the bundled AdPlist/AdJson files. gameovercount is 2 here, while AdServer
        /// serves 7, which tells a bundled load from a download.
        /// </summary>
        static void AssertBundledValues()
        {
            Assert.Equal("com.example.football", AdConstants.packageName);
            Assert.Equal("https://store.example/apps/promoted", AdConstants.promotedGameLink);
            Assert.Equal("12+20", AdConstants.onRewardedValues);
            Assert.Equal("3+2", AdConstants.onGameoverValues);
            Assert.Equal(2, AdConstants.gameovercount);
            Assert.Equal(3, AdConstants.pausemenucount);
            Assert.Equal(105f, AdConstants.timeToDelayAds);
            Assert.Equal(1, AdConstants.moreGamesPreferenceItem);
            Assert.Equal("FB_APP_ID", AdConstants.fbAppID);
        }

        [Fact]
        public void XmlLoaderReadsBundledFile()
        {
            GameObject loader = Loader<AdloadPlistData>(s => { s.isLocalXML = true; s.androidXmlDataFile = Resources.Load<TextAsset>("Ads/AdPlist"); s.showprivacypolicyDialog = true; });
            Run("frames 1");
            AssertBundledValues();
            // showprivacypolicyDialog makes the XML loader activate its privacy-policy child.
            Assert.True(loader.transform.Find("privacypolicyDialog").gameObject.activeSelf);
            // Loading already made one UI-tagged object, and this loader adds a second.
            Assert.Equal(2, GameObject.FindGameObjectsWithTag("UI").Length);
        }

        [Fact]
        public void JsonLoaderReadsBundledFile()
        {
            GameObject loader = Loader<AdloadPlistJsonData>(s => { s.isLocalJson = true; s.jsonfile = Resources.Load<TextAsset>("Ads/AdJson"); });
            Run("frames 1");
            AssertBundledValues();
            Assert.Equal("ADMOB_APP_ID", AdConstants.admobAppID);
            Assert.Equal("CHARTBOOST_SIGNATURE", AdConstants.chartboostAppSignature);
            Assert.Equal("rewardedVideo", AdConstants.unityRewardedVideoID);
            // Unlike the XML test, the JSON loader activates the rewarded-coins child without any
            // flag being set.
            Assert.True(loader.transform.Find("rewardedCoinsDialog").gameObject.activeSelf);
        }

        /// <summary>Serves the bundled ad files with the game-over count changed to 7 on
        /// 127.0.0.1; other paths answer 404, /slow.json after a second and a half.</summary>
        sealed class AdServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly string Url;

            public AdServer()
            {
                // HttpListener needs a concrete port in its prefix. A TcpListener bound to port 0
                // gets a free loopback port from the system and is stopped to release it.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/";
                listener.Prefixes.Add(Url);
                listener.Start();
                Task.Run(Serve);
                // Blocks until one request has completed (isDone is set even when the request
                // fails), so the listener is answering before any loader starts.
                WWW warmUp = new WWW(Url + "ads.xml");
                while (!warmUp.isDone) Thread.Sleep(5);
            }

            void Serve()
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Ads");
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // Once Dispose closes the listener, the pending GetContext throws, and either
                    // exception ends the loop.
                    try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    string file = context.Request.Url.AbsolutePath == "/ads.xml" ? "AdPlist.xml" : context.Request.Url.AbsolutePath == "/ads.json" ? "AdJson.json" : null;
                    byte[] body = new byte[0];
                    // /slow.json maps to no file, so it still answers 404, but only after 1.5 s of
                    // real time.
                    if (context.Request.Url.AbsolutePath == "/slow.json") Thread.Sleep(1500);
                    if (file == null) context.Response.StatusCode = 404;
                    else body = Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(folder, file))
                        .Replace("<key>gameovercount</key>\n\t\t<string>2</string>", "<key>gameovercount</key>\n\t\t<string>7</string>")
                        .Replace("\"gameovercount\": \"2\"", "\"gameovercount\": \"7\""));
                    // A 404 writes an empty body. Close sends the status and body and frees the
                    // loop for the next GetContext.
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                // Close stops the listener and makes Serve's blocked GetContext throw, which ends
                // its task.
                listener.Close();
            }
        }

        [Fact]
        public void XmlLoaderDownloadsOrFallsBackAfterTheWait()
        {
            using (AdServer server = new AdServer())
            {
                Loader<AdloadPlistData>(s => { s.androidLinkXML = server.Url + "ads.xml"; s.androidXmlDataFile = Resources.Load<TextAsset>("Ads/AdPlist"); });
                // A gameovercount of 7 proves the served file was used. The package name still
                // matches the bundled one, since only that count is rewritten.
                WaitFor(() => AdConstants.gameovercount != 0);
                Assert.Equal(7, AdConstants.gameovercount);
                Assert.Equal("com.example.football", AdConstants.packageName);
                Assert.Contains("ONLINE", TakeLog());

                // With a 404 and a 1 s wait, the XML loader does not fall back at once: after 20
                // frames nothing is set yet. Only when the wait runs out do the bundled values
                // (gameovercount 2) and the LOCAL log line appear.
                Loader<AdloadPlistData>(s => { s.androidLinkXML = server.Url + "missing.xml"; s.androidXmlDataFile = Resources.Load<TextAsset>("Ads/AdPlist"); s.timeToWieghtForLoading = 1; });
                Run("frames 20");
                Assert.Equal(0, AdConstants.gameovercount);
                WaitFor(() => AdConstants.gameovercount != 0);
                AssertBundledValues();
                Assert.Contains("LOCAL", TakeLog());
            }
        }

        [Fact]
        public void JsonLoaderDownloadsOrFallsBackAtOnce()
        {
            using (AdServer server = new AdServer())
            {
                Loader<AdloadPlistJsonData>(s => { s.androidLinkJson = server.Url + "ads.json"; s.jsonfile = Resources.Load<TextAsset>("Ads/AdJson"); });
                WaitFor(() => AdConstants.gameovercount != 0);
                Assert.Equal(7, AdConstants.gameovercount);
                Assert.Equal("ADMOB_APP_ID", AdConstants.admobAppID);

                // realtimeSinceStartup measures real time. The 404 fallback must land within 4 s,
                // so the JSON loader uses the bundled file on the failure itself.
                float start = Time.realtimeSinceStartup;
                Loader<AdloadPlistJsonData>(s => { s.androidLinkJson = server.Url + "missing.json"; s.jsonfile = Resources.Load<TextAsset>("Ads/AdJson"); });
                WaitFor(() => AdConstants.gameovercount != 0);
                Assert.True(Time.realtimeSinceStartup - start < 4f);
                AssertBundledValues();

                // A failure after the wait has loaded the bundled file is ignored.
                int controllers = GameObject.FindGameObjectsWithTag("UI").Length;
                Loader<AdloadPlistJsonData>(s => { s.androidLinkJson = server.Url + "slow.json"; s.jsonfile = Resources.Load<TextAsset>("Ads/AdJson"); });
                // Six seconds of game time outlast the loader's wait, so it loads the bundled file
                // and adds one UI-tagged object.
                Run("wait 6");
                Assert.Equal(controllers + 1, GameObject.FindGameObjectsWithTag("UI").Length);
                // Two real seconds let the server's 1.5 s delay run out, so the late 404 reaches
                // the loader. After two more frames the object count must be unchanged.
                Thread.Sleep(2000);
                Run("frames 2");
                Assert.Equal(controllers + 1, GameObject.FindGameObjectsWithTag("UI").Length);
            }
        }
    }
}
