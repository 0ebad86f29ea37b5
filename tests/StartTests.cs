/*
 * Drives the game through its startup flow with simulated taps and waits, and checks which panels
 * appear, what the title shows and what survives a restart. Each test starts from Restart or
 * StartWithGameData and observes state through the Shown, Tap, Wait and Output helpers of GameRun.
 * Values written to PlayerPrefs before a Restart are expected to shape the next boot, so several
 * tests change settings, restart and then check that they were reloaded.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : GameRun
{
    [Fact]
    public void TheFirstStartShowsTheNoticeAndATapOnItTheTitle()
    {
        // A plain Restart is expected to show the notice panel rather than the title.
        Restart();
        Assert.NotNull(Shown<AttentionPanel>());
        Assert.Null(Shown<StartupPanel>());

        Tap("Background");
        // The wait lets the panel transition finish, since the title's Status only reads Showed
        // afterwards; the HUD stays hidden while the title is up.
        Wait(1f);

        Assert.Null(Shown<AttentionPanel>());
        Assert.Equal(PanelBase.PanelStatus.Showed, Shown<StartupPanel>().Status);
        Assert.False(GUIGroup.Instance.HUD.gameObject.activeSelf);
    }

    [Fact]
    public void AStartWithSavedDataShowsTheTitleWithMarksAndCompletion()
    {
        // Mark and clear-ending values are written straight into PlayerPrefs before Restart, so
        // the boot reads them as saved progress; the expected mark text and a positive completion
        // rate follow from these values.
        PlayerPrefs.SetInt("IsHasGameData", 1);
        PlayerPrefs.SetInt("love_mark_01", 2);
        PlayerPrefs.SetInt("love_mark_02", 4);
        PlayerPrefs.SetInt("love_mark_03", 1);
        PlayerPrefs.SetInt("clear_bad_end1", 2);
        PlayerPrefs.Save();
        Restart();

        StartupPanel title = Shown<StartupPanel>();
        Assert.Null(Shown<AttentionPanel>());
        Assert.Equal("2/20", title.CurrentMarkCount.text);
        // The rate is read back from GameController instead of being hard-coded, so the test pins
        // only that it is positive and that the label puts the LK_COMPLETE_RATE key in front of
        // it.
        int rate = GameController.Instance.GetCompleteRate();
        Assert.True(rate > 0);
        Assert.Equal("LK_COMPLETE_RATE " + rate, title.CurrentCompleteRate.text);
        Assert.Equal("bgm_title", GameManager.Sound.BGMPlayer.clip.name);
        Assert.True(GameManager.Sound.BGMPlayer.isPlaying);
        Assert.Contains("[Native] DisplayInterstitial", Output);

        // Setting IsShowReview and showing the title again is expected to raise the store review
        // prompt and then clear the flag.
        title.IsShowReview = true;
        title.Show();
        Wait(1f);
        Assert.Contains("[Share] store review prompt: LK_REVIEW_DIALOG_TITLE / LK_REVIEW_DIALOG_CONTENT", Output);
        Assert.False(title.IsShowReview);
    }

    [Fact]
    public void SettingsPersistAndMusicOffStopsTheMusic()
    {
        StartWithGameData();
        Tap("Setting");
        Wait(1f);
        Assert.True(GameManager.Sound.BGMPlayer.isPlaying);

        // Each tap turns one setting off: music off stops the BGM at once, and sound off makes
        // PlaySE leave the SE player without a clip.
        Tap("Music");
        Tap("Sound");
        Tap("Vibration");
        Assert.False(GameManager.Sound.BGMPlayer.isPlaying);
        Assert.True(GUIGroup.Instance.Setting.MusicOff.activeSelf);
        GameManager.Sound.PlaySE(Sounds.se_getmoney);
        Assert.Null(GameManager.Sound.SEPlayer.clip);

        // After Restart all three switches are expected to load back as off, and Vibrate writes
        // nothing to Output while vibration is off.
        Restart();
        Assert.False(PlayerDatas.Instance.IsEnableMusic);
        Assert.False(PlayerDatas.Instance.IsEnableSound);
        Assert.False(PlayerDatas.Instance.IsEnableVibration);
        Assert.False(GameManager.Sound.BGMPlayer.isPlaying);
        GameManager.Sound.Vibrate();
        Assert.DoesNotContain("[Device] Vibrate", Output);

        // Turning music back on restarts the BGM without needing another restart.
        Tap("Setting");
        Wait(1f);
        Tap("Music");
        Assert.True(GameManager.Sound.BGMPlayer.isPlaying);
    }

    [Fact]
    public void ADialogAnswersWithTheButtonTappedAndGoes()
    {
        StartWithGameData();
        var answers = new List<DialogButtons>();
        // A YesNo dialog hides its OK button, and Callback collects each tapped button so the
        // order of answers can be checked.
        MessageDialog.Show("question", DialogButtons.YesNo).Callback = answers.Add;
        Wait(1f);
        Assert.False(Shown<MessageDialog>().OK.activeSelf);

        // A tap on the background is expected neither to answer nor to close the dialog.
        Tap("Background");
        Assert.Empty(answers);
        Tap("No");
        Wait(1f);
        Assert.Equal(new[] { DialogButtons.No }, answers);
        Assert.Null(Shown<MessageDialog>());

        // Show with no buttons argument is expected to give a single OK; after it closes, no
        // dialog is left under DialogParent.
        MessageDialog.Show("note").Callback = answers.Add;
        Wait(1f);
        Tap("OK");
        Wait(1f);
        Assert.Equal(new[] { DialogButtons.No, DialogButtons.OK }, answers);
        Assert.Equal(0, GUIGroup.Instance.DialogParent.childCount);
    }

    [Fact]
    public void CoinsAreAddedShownAndKeptEncrypted()
    {
        StartWithGameData();
        // CoinCount is stored in encoded form, so the raw PlayerPrefs string differs from the
        // numeric balance of 0.
        Assert.Equal("b", PlayerPrefs.GetString("CoinCount"));
        Assert.Equal(0, PlayerDatas.Instance.Coin);

        // Balance traced: 0 + 10 from the AddCoin10 button + 25 - 5 = 30, so the shop shows x30; a
        // later AddCoin(1) updates the open label to x31 without reopening the shop.
        Tap("AddCoin10");
        PlayerDatas.Instance.AddCoin(25);
        PlayerDatas.Instance.SubCoin(5);
        Assert.Equal(30, PlayerDatas.Instance.Coin);
        GUIGroup.Instance.Shop.Show();
        Wait(1f);
        Assert.Equal("x30", GUIGroup.Instance.Shop.CoinLabel.text);
        PlayerDatas.Instance.AddCoin(1);
        Assert.Equal("x31", GUIGroup.Instance.Shop.CoinLabel.text);

        Restart();
        Assert.Equal(31, PlayerDatas.Instance.Coin);
        // A stored value that does not decode is expected to load as a balance of 0 instead of
        // failing.
        PlayerPrefs.SetString("CoinCount", "ucALZ6h&+@");
        PlayerDatas.Instance.Load();
        Assert.Equal(0, PlayerDatas.Instance.Coin);
    }

    [Fact]
    public void FlagsAndItemsKeepTheirStatePostAndFireTriggers()
    {
        Restart();
        // Master data is changed before FlagManager.Load, so the load sees a default flag and a
        // two-step trigger chain: hint_02 at status 2 sets hint_03 to 1, which in turn sets
        // hint_04 to 4.
        MasterDatas.Flags.Add(new FlagData { Flag = "hint_01", Status = 1 });
        MasterDatas.Triggers["hint_02"] = new List<TriggerData> { new TriggerData { Flag = "hint_02", Status = 2, TargetFlag = "hint_03", TargetStatus = 1 } };
        MasterDatas.Triggers["hint_03"] = new List<TriggerData> { new TriggerData { Flag = "hint_03", Status = 1, TargetFlag = "hint_04", TargetStatus = 4 } };
        FlagManager.Instance.Load();
        var posts = new List<string>();
        // Observers record posts in order. Of the flag changes, only the hint_02 call with its two
        // true arguments is expected to post. Each item gain or removal posts ITEM_UPDATED, and
        // equipping then removing the current item posts its name and then an empty string.
        NotificationCenter.Instance.AddObserver(this, p => posts.Add("flag " + p), "MSG_FLAG_UPDATED");
        NotificationCenter.Instance.AddObserver(this, p => posts.Add("items"), "ITEM_UPDATED");
        NotificationCenter.Instance.AddObserver(this, p => posts.Add("equip " + p), "MSG_ITEM_EQUIP");

        Assert.Equal(1, FlagManager.Instance.GetFlagStatus(ECEventFlags.hint_01));
        FlagManager.Instance.SetFlagStatus("hint_05", 2);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.hint_02, 2, true, true);
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("hint_03"));
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("hint_04"));
        ItemManager.Instance.OnGetItem("item_cat");
        ItemManager.Instance.OnGetItem("item_bar");
        ItemManager.Instance.CurrentItem = "item_bar";
        ItemManager.Instance.Remove("item_bar");
        Assert.Equal(new[] { "flag hint_02", "items", "items", "equip item_bar", "equip ", "items" }, posts);

        // After Restart the set flags persist, including hint_04 from the trigger chain, while
        // hint_01 reads 0 even though it was 1 before; removing the equipped item leaves
        // CurrentItem empty.
        Restart();
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("hint_02"));
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("hint_05"));
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("hint_04"));
        Assert.Equal(0, FlagManager.Instance.GetFlagStatus("hint_01"));
        Assert.True(ItemManager.Instance.ContainsItem("item_cat"));
        Assert.False(ItemManager.Instance.ContainsItem("item_bar"));
        Assert.Equal("", ItemManager.Instance.CurrentItem);
    }
}
