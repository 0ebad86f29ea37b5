// Coins and what lies outside the game: hints, the shop and its store, the rewarded video, sharing, the two web services and the helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class CoinTests : GameRun
{
    // The title's Continue, less the room it loads.
    private void StartInGame()
    {
        // Deactivating the Startup object and showing the HUD by hand leaves the game data loaded
        // with no scene opened. The second lets the HUD finish showing.
        StartWithGameData();
        GUIGroup.Instance.Startup.gameObject.SetActive(false);
        GUIGroup.Instance.HUD.Show();
        Wait(1f);
    }

    private static void TapOn(Component target)
    {
        // TapOn taps a component at its own screen position, for objects such as hint items that
        // are found by component rather than by name. The press and the release each get one
        // frame.
        Vector3 screen = GameManager.Display.UICamera.WorldToScreenPoint(target.transform.position);
        Input.SetMouse(screen, true);
        Host.Frame();
        Input.SetMouse(screen, false);
        Host.Frame();
    }

    // Runs frames until what the network brings has arrived.
    private static void WaitFor(Func<bool> done)
    {
        // WaitFor allows up to 1000 rounds of a 10 ms sleep plus one frame, about ten seconds. The
        // real sleep gives network work time between frames.
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Thread.Sleep(10);
            Host.Frame();
        }
        // done is checked once more after the loop, so a timeout fails the test instead of
        // returning quietly.
        Assert.True(done());
    }

    private static HintItem[] HintItems()
    {
        return GUIGroup.Instance.Hint.HintParent.GetComponentsInChildren<HintItem>();
    }

    private static void ShowHints()
    {
        // Hiding the list and tapping Hint again rebuilds it from the current flags and clear
        // count.
        GUIGroup.Instance.Hint.Hide();
        Wait(1f);
        Tap("Hint");
        Wait(1f);
    }

    [Fact]
    public void HintsAreListedByTheirFlagsBoughtWithCoinsAndRead()
    {
        StartInGame();
        // hint_02 is set to 2 and hint_03 to 1. The list then shows hints 01 and 02 but not 03,
        // and opening it turns off the new-hint icon and moves hint_02 to 4.
        FlagManager.Instance.SetFlagStatus("hint_02", 2, true, true);
        FlagManager.Instance.SetFlagStatus("hint_03", 1, true, true);
        Assert.True(GUIGroup.Instance.HUD.NewHintIcon.activeSelf);

        Tap("Hint");
        Wait(1f);
        Assert.Equal(new[] { "LK_HINT_01_TITLE", "LK_HINT_02_TITLE" }, HintItems().Select(i => i.Title.text));
        Assert.False(GUIGroup.Instance.HUD.NewHintIcon.activeSelf);
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("hint_02"));
        HintItem hint = HintItems()[1];
        Assert.Equal("x2", hint.Price.text);
        Assert.True(hint.Lock.activeSelf);

        // At 0 coins, tapping the hint asks to buy coins instead of the price of 2, and Yes opens
        // the shop.
        TapOn(hint);
        Wait(1f);
        Assert.Equal("LK_BUY_COIN", Shown<MessageDialog>().Message.text);
        Tap("Yes");
        Wait(1f);
        Assert.Equal(PanelBase.PanelStatus.Showed, GUIGroup.Instance.Shop.Status);
        GUIGroup.Instance.Shop.Hide();
        Wait(1f);

        PlayerDatas.Instance.AddCoin(5);
        TapOn(hint);
        Wait(1f);
        // With 5 coins the dialog carries the price, and No leaves the balance at 5.
        Assert.Equal("LK_BUY_HINT 2", Shown<MessageDialog>().Message.text);
        Tap("No");
        Wait(1f);
        Assert.Equal(5, PlayerDatas.Instance.Coin);
        TapOn(hint);
        Wait(1f);
        // Yes takes 5 - 2 = 3. It records LK_HINT_02 as 1 in PlayerPrefs, logs the purchase and
        // unlocks the item.
        Tap("Yes");
        Wait(1f);
        Assert.Equal(3, PlayerDatas.Instance.Coin);
        Assert.Equal("x3", GUIGroup.Instance.Hint.CoinLabel.text);
        Assert.Equal(1, PlayerPrefs.GetInt("LK_HINT_02"));
        Assert.Contains("[Track] OnPurchase LK_HINT_02 x1 for 2", Output);
        Assert.True(hint.UnLock.activeSelf);
        Assert.False(hint.Coin.activeSelf);

        // Tapping an unlocked hint shows its content and charges nothing more; the balance stays
        // 3.
        TapOn(hint);
        Wait(1f);
        Assert.Equal("LK_HINT_02_CONTENT", GUIGroup.Instance.Hint.Detail.Content.text);
        Assert.Equal(3, PlayerDatas.Instance.Coin);

        GUIGroup.Instance.Hint.Detail.Hide();
        // After one cleared game the rebuilt list has seven hints, and the bought hint is still
        // unlocked.
        PlayerDatas.Instance.GameClearedCount = 1;
        ShowHints();
        Assert.Equal(7, HintItems().Length);
        Assert.True(HintItems()[1].UnLock.activeSelf);
    }

    [Fact]
    public void TheStoreAnswersUnpaidAndAReportedPurchaseIsCredited()
    {
        StartInGame();
        Tap("Shop");
        Wait(1f);

        // The native purchase request logs that coin16 was not paid, and the balance stays 0.
        Tap("Buy_coin16");
        Assert.Contains("[Native] RequestPurchase coin16: not paid", Output);
        Assert.Equal(0, PlayerDatas.Instance.Coin);

        // As the store reports a purchase: a message to the receiver's object with the product name.
        GameObject store = GameObject.Find("PurchaseReceiver");
        store.SendMessage("OnPurchaseCompleted", "coin16");
        // Crediting coin16 adds 16 coins and updates both the shop and HUD labels.
        Assert.Equal(16, PlayerDatas.Instance.Coin);
        Assert.Equal("x16", GUIGroup.Instance.Shop.CoinLabel.text);
        Assert.Equal("x16", GUIGroup.Instance.HUD.CoinValue.text);
        Assert.True(GUIGroup.Instance.Advertisment.activeSelf);
        // removeads hides the advertisement object and leaves the coins unchanged.
        store.SendMessage("OnPurchaseCompleted", "removeads");
        Assert.False(GUIGroup.Instance.Advertisment.activeSelf);
        Assert.Equal(16, PlayerDatas.Instance.Coin);

        // After a restart the balance is still 16, so the credit was saved.
        Restart();
        Assert.Equal(16, PlayerDatas.Instance.Coin);
    }

    [Fact]
    public void AWatchedVideoPaysACoinAndComesBackAfterItsInterval()
    {
        StartInGame();
        HUDPanel hud = GUIGroup.Instance.HUD;
        // IsTime picks which video button shows, X2 or X1. A tap pays 2 or 1 coin at once and
        // leaves MovieCount at 0.
        bool doubled = hud.IsTime();
        Assert.True((doubled ? hud.VideoAdsX2 : hud.VideoAdsX1).activeSelf);

        Tap(doubled ? "VideoAdsX2" : "VideoAdsX1");
        Assert.Contains("[Ads] Show", Output);
        Assert.Equal(doubled ? 2 : 1, PlayerDatas.Instance.Coin);
        Assert.Equal(0, PlayerPrefs.GetInt("MovieCount"));
        Wait(1f);
        Assert.False(hud.VideoAdsX1.activeSelf || hud.VideoAdsX2.activeSelf);

        Tap("Shop");
        Wait(1f);
        // While the interval runs, the shop shows a two-by-two-digit time and hides its movie
        // button. The hint list shows a free-coin time and disables its button's collider.
        Assert.Matches(@"^\d\d:\d\d$", GUIGroup.Instance.Shop.TimeText.text);
        Assert.False(GUIGroup.Instance.Shop.MovieButton.activeSelf);
        GUIGroup.Instance.Shop.Hide();
        Wait(1f);
        Tap("Hint");
        Wait(1f);
        Assert.Matches(@"^LK_HINT_FREE_COIN_TIME \d\d:\d\d$", GUIGroup.Instance.Hint.MovieLabel.text);
        Assert.False(GUIGroup.Instance.Hint.MovieButton.boxCollider2D.enabled);
        // Calling ShowMovie directly in this state shows no ad; Output still holds exactly one
        // "[Ads] Show" line.
        GUIGroup.Instance.Hint.ShowMovie();
        Assert.Single(Output.Split('\n'), l => l.StartsWith("[Ads] Show"));

        // A notification is registered on pause only when the local hour is before 21, so the
        // expected result depends on the clock.
        Host.Pause();
        Assert.Equal(DateTime.Now.Hour < 21, Output.Contains("[Native] RegistNotification in "));

        // The game closed for longer than the interval.
        PlayerPrefs.SetString("IntervalHealDate", DateTime.Now.AddMinutes(-31).ToString("o"));
        PlayerPrefs.Save();
        StartInGame();
        // After a restart with the date 31 minutes back, MovieCount is 1 again, a video button
        // shows and IntervalHealDate is emptied.
        Assert.Equal(1, PlayerPrefs.GetInt("MovieCount"));
        Assert.True(GUIGroup.Instance.HUD.VideoAdsX1.activeSelf || GUIGroup.Instance.HUD.VideoAdsX2.activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("IntervalHealDate"));
    }

    [Fact]
    public void SharesGiveTheShareSheetTheTextAndTheImage()
    {
        StartWithGameData();
        Tap("Setting");
        Wait(1f);
        // Each share logs its message key and image. The ending's share adds the completion rate,
        // and the 15 seconds let the ending panel appear first.
        Tap("Share");
        Assert.Contains("[Share] LK_SHARE_MESSAGE (image, ", Output);
        GUIGroup.Instance.Setting.Hide();
        Wait(1f);

        MessageGiftDialog.Show(Localize.Format(Strings.LK_CHRISTMAS_GIFT_MESSAGE), DialogButtons.OK);
        Tap("Share");
        Assert.Contains("[Share] LK_CHRISTMAS_GIFT_SHARE (image, ", Output);
        Tap("OK");
        Wait(1f);

        GameController.Instance.ShowEnding(1);
        Wait(15f);
        Tap("Share");
        Assert.Contains("[Share] LK_SHARE_MESSAGE_CLEAR " + GameController.Instance.GetCompleteRate() + " (image, ", Output);
    }

    /// <summary>
    /// Presents counts calls to OnDailyPresent, the method name given to the service along with
    /// this object as Receiver.
    /// </summary>
    private class PresentBox : MonoBehaviour
    {
        public int Presents;

        private void OnDailyPresent()
        {
            Presents++;
        }
    }

    [Fact]
    public void TheDailyPresentComesOnceADayByTheServersDate()
    {
        StartWithGameData();
        var box = new GameObject("PresentBox").AddComponent<PresentBox>();
        using (var server = new LocalServer(ObjectExtends.Encrypt, ObjectExtends.Decrypt))
        {
            // An empty TestDate sends the request to the local server, which encrypts and decrypts
            // with the game's own pair. One present comes, today's date is stored and the streak
            // goes from 1 to 2.
            var service = new DailyPresentService { URL = server.Address, TestDate = "", ContinuousLoginDays = 1, Receiver = box.gameObject, Method = "OnDailyPresent" };
            service.GetDailyPresent();
            WaitFor(() => box.Presents == 1);
            Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), PlayerPrefs.GetString("LastLoginDate"));
            Assert.Equal(2, PlayerPrefs.GetInt("ContinuousLoginDays"));

        }

        // TestDate goes without the network: the same day gives nothing more; the next day, a streak past the maximum starts again.
        var again = new DailyPresentService { URL = "", TestDate = DateTime.Now.ToString("yyyy/MM/dd"), ContinuousLoginDays = 2, Receiver = box.gameObject, Method = "OnDailyPresent" };
        again.GetDailyPresent();
        Assert.Equal(1, box.Presents);
        Assert.Equal(2, PlayerPrefs.GetInt("ContinuousLoginDays"));
        // Traced values: same day with 2 gives no present and keeps 2. Next day with 8 gives a
        // present and stores 2. The day after with no streak set gives nothing and stores 1.
        // Skipping a day with 3 stores 2.
        var tomorrow = new DailyPresentService { URL = "", TestDate = DateTime.Now.AddDays(1).ToString("yyyy/MM/dd"), ContinuousLoginDays = 8, Receiver = box.gameObject, Method = "OnDailyPresent" };
        tomorrow.GetDailyPresent();
        Assert.Equal(2, box.Presents);
        Assert.Equal(2, PlayerPrefs.GetInt("ContinuousLoginDays"));
        var first = new DailyPresentService { URL = "", TestDate = DateTime.Now.AddDays(2).ToString("yyyy/MM/dd"), Receiver = box.gameObject, Method = "OnDailyPresent" };
        first.GetDailyPresent();
        Assert.Equal(2, box.Presents);
        Assert.Equal(1, PlayerPrefs.GetInt("ContinuousLoginDays"));
        var skipped = new DailyPresentService { URL = "", TestDate = DateTime.Now.AddDays(4).ToString("yyyy/MM/dd"), ContinuousLoginDays = 3, Receiver = box.gameObject, Method = "OnDailyPresent" };
        skipped.GetDailyPresent();
        Assert.Equal(2, PlayerPrefs.GetInt("ContinuousLoginDays"));
    }

    [Fact]
    public void TheDeliveryServerSendsItemsNothingOrASupportMail()
    {
        StartWithGameData();
        var delivered = new List<Deliveryman>();
        using (var server = new LocalServer(ObjectExtends.Encrypt, ObjectExtends.Decrypt))
        {
            // The gift path delivers one Deliveryman holding item_bar and item_cat. The logged
            // request carries the service name, the device's unique ID and the bundle ID.
            var service = new DeliveryService { URL = server.Address + "gift" };
            service.RequestDelivery(delivered.Add);
            WaitFor(() => delivered.Count == 1);
            Assert.Equal(new[] { "item_bar", "item_cat" }, delivered[0].Items);
            Assert.Contains("\"Service\":\"delivery\"", Output);
            Assert.Contains("\"UniqueID\":\"" + Native.GetUniqueID() + "\"", Output);
            Assert.Contains("\"AppID\":\"" + Properties.BundleID + "\"", Output);

            // The none path calls back with null.
            service.URL = server.Address + "none";
            service.RequestDelivery(delivered.Add);
            WaitFor(() => delivered.Count == 2);
            Assert.Null(delivered[1]);

            // The support path opens a mail whose body ends with the unique ID, and it never calls
            // back, so the count stays 2.
            service.URL = server.Address + "support";
            service.RequestDelivery(delivered.Add);
            WaitFor(() => Output.Contains("[Native] MailTo"));
            Assert.Contains("[Native] MailTo support@studio.example cc  bcc : MailSubject / MailBody " + Native.GetUniqueID(), Output);
            Assert.Equal(2, delivered.Count);
        }
    }

    [Fact]
    public void TheTextureAndDownloadHelpersDoWhatTheySay()
    {
        StartWithGameData();
        // SaveTexture writes under persistentDataPath. The file then loads through a file URL with
        // a callback, and again from its base64 bytes, where the 32x16 texture reports a height of
        // 16.
        TextureFactory.SaveTexture("shot.png", new Texture2D(32, 16));
        string file = Path.Combine(Application.persistentDataPath, "shot.png");
        Texture2D loaded = null;
        TextureFactory.LoadTexture("file://" + file, t => loaded = t);
        WaitFor(() => loaded != null);
        Assert.Equal(16, TextureFactory.LoadTexture(Convert.ToBase64String(File.ReadAllBytes(file))).height);

        var download = new GameObject("WWWex").AddComponent<WWWex>();
        download.TimeOut = 10f;
        string address;
        using (var server = new LocalServer(ObjectExtends.Encrypt, ObjectExtends.Decrypt))
        {
            address = server.Address;
            // RequestPost runs as a coroutine by name. It completes while the server is up; the
            // same address gives an error once the server has been disposed.
            download.StartCoroutine("RequestPost", address);
            WaitFor(() => Output.Contains("www done:2"));
        }
        download.StartCoroutine("RequestPost", address);
        WaitFor(() => Output.Contains("www error:"));
    }
}
