/*
 * Exercises the title screen's buttons end to end: new game, continue, save slots, settings,
 * service links, debug presets and quitting. Tests seed PlayerPrefs or game state, tap named
 * buttons through the GameRun helpers, wait for transitions and scene loads, and then check the
 * loaded scene, the navigation source or floor, the stored keys and the Output lines. Timing
 * matters, because each Wait covers a panel fade or scene change and several assertions hold only
 * after the longer waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : GameRun
{
    [Fact]
    public void NewGameWipesProgressKeepsSettingsAndSlotsThenTheOpeningEntersTheFirstRoom()
    {
        StartWithGameData();
        PlayerDatas.Instance.AddCoin(7);
        PlayerDatas.Instance.IsEnableMusic = false;
        // Progress, a setting, coins and a save slot are all created before New Game, so the test
        // can tell what the reset wipes from what it keeps.
        FlagManager.Instance.SetFlagStatus("class4f14r_item_flashlight2", 4, true);
        Persistence.SetValue(SaveKeys.CurrentScene, "photoroom");
        string slot = Persistence.GenerateSaveDatakey();
        Persistence.SaveCurrentDatas(slot, "photoroom,2026-12-18 10:00:00");

        Tap("NewGame");
        Assert.NotNull(Shown<MessageDialog>());
        Tap("Yes");
        // Confirming New Game is expected to return story flags to their start value while keeping
        // settings, coins and save slots; the IsHasGameData key is deleted until the opening ends.
        Wait(3f);
        Assert.NotNull(Shown<OpeningPanel>());
        Assert.Null(Shown<StartupPanel>());
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("class4f14r_item_flashlight2"));
        Assert.False(PlayerDatas.Instance.IsEnableMusic);
        Assert.Equal(7, PlayerDatas.Instance.Coin);
        Assert.Equal(slot, PlayerPrefs.GetString("SaveDataPoolKeys"));
        Assert.EndsWith("sLastSaveTime,photoroom,2026-12-18 10:00:00", PlayerPrefs.GetString(slot));
        Assert.False(PlayerPrefs.HasKey("IsHasGameData"));

        // The long wait outlasts the opening, which then enters the first room at door1, sets
        // IsHasGameData again and releases the lock.
        Wait(75f);
        Assert.Null(Shown<OpeningPanel>());
        Assert.Equal("class4f14r(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal("door1", Navigation.Instance.CurrentSource);
        Assert.True(PlayerDatas.Instance.IsHasGameData);
        Assert.False(GameController.Instance.IsLock);

        // Once the game is marked cleared, the title hides Continue and New Game skips the
        // confirmation dialog.
        PlayerDatas.Instance.IsGameCleared = true;
        GUIGroup.Instance.ShowStartupPanel();
        Wait(1f);
        Assert.False(GUIGroup.Instance.Startup.ContinueButton.activeSelf);
        Tap("NewGame");
        Assert.Null(Shown<MessageDialog>());
    }

    [Fact]
    public void ContinueLoadsTheSavedRoomAtItsSource()
    {
        // Scene and source are seeded in PlayerPrefs so Continue has a checkpoint to load; Posts
        // records the CHANGE_SCENE payloads to show exactly one scene change.
        PlayerPrefs.SetString("CurrentScene", "class4f14r");
        PlayerPrefs.SetString("CurrentSource", "door2");
        StartWithGameData();
        var changes = Posts("CHANGE_SCENE");

        Tap("Continue");
        Wait(3f);

        Assert.Equal("class4f14r(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal(new object[] { "class4f14r" }, changes);
        Assert.Equal("door2", Navigation.Instance.CurrentSource);
        Assert.Equal("door2", PlayerPrefs.GetString("CurrentSource"));
        Assert.True(GUIGroup.Instance.HUD.gameObject.activeSelf);
        // The GameController lock is expected to still be held right after entering the room and
        // to clear within the extra four seconds.
        Wait(4f);
        Assert.False(GameController.Instance.IsLock);
    }

    [Fact]
    public void SaveSlotsAreMadeListedOverwrittenLoadedAndDeleted()
    {
        StartWithGameData();
        // The test taps ShowSave eleven times before it expects the save panel to be open.
        for (int i = 0; i < 11; i++)
            Tap("ShowSave");
        Wait(1f);
        SaveDataPanel panel = Shown<SaveDataPanel>();
        PlayerDatas.Instance.AddCoin(3);
        // Two slots are made with different balances, 3 and then 5, so a later load shows which
        // slot's data came back.
        Tap("NewSave");
        PlayerDatas.Instance.AddCoin(2);
        Tap("NewSave");

        SaveDataItem[] rows = panel.ItemParent.GetComponentsInChildren<SaveDataItem>();
        string[] pool = PlayerPrefs.GetString("SaveDataPoolKeys").Split(',');
        // Rows are listed newest first, so the second pool key is the first row; the row title
        // embeds the four characters of the key starting at index 7.
        Assert.Equal(new[] { pool[1], pool[0] }, rows.Select(r => r.SaveKey));
        Assert.StartsWith("LK_CREATE_TIME" + pool[0].Substring(7, 4) + "-", rows[1].Title.text);
        Assert.StartsWith("LK_RN_CLASS4F14R\n", rows[1].LastSaveTime.text);

        // The older row is overwritten at 15 coins (5 + 10). Loading it after adding 50 brings the
        // balance back to 15, marks that slot as current and enters its saved room.
        PlayerDatas.Instance.AddCoin(10);
        Tap(rows[1].transform.Find("Save").gameObject);
        PlayerDatas.Instance.AddCoin(50);
        Tap(rows[1].transform.Find("Load").gameObject);
        Wait(7f);
        Assert.Equal(15, PlayerDatas.Instance.Coin);
        Assert.Equal(pool[0], PlayerPrefs.GetString("CurrentSaveDataKey"));
        Assert.Equal("class4f14r(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Null(Shown<StartupPanel>());

        GUIGroup.Instance.ShowSaveDataPanel();
        Wait(1f);
        rows = panel.ItemParent.GetComponentsInChildren<SaveDataItem>();
        Assert.True(rows[1].IsUsing.activeSelf);
        // Deleting the in-use row drops its key from the pool and removes the row, leaving one.
        Tap(rows[1].transform.Find("Delete").gameObject);
        Wait(0.1f);
        Assert.Equal(pool[1], PlayerPrefs.GetString("SaveDataPoolKeys"));
        Assert.Single(panel.ItemParent.GetComponentsInChildren<SaveDataItem>());

        // A slot saved while IsHasGameData is 0 carries that value, so loading it is expected to
        // lead back to the notice panel.
        PlayerPrefs.SetInt("IsHasGameData", 0);
        string empty = Persistence.GenerateSaveDatakey();
        Persistence.SaveCurrentDatas(empty, "class4f14r,now");
        panel.Format();
        Wait(0.1f);
        Tap(panel.ItemParent.GetComponentsInChildren<SaveDataItem>()[0].transform.Find("Load").gameObject);
        Wait(3f);
        Assert.NotNull(Shown<AttentionPanel>());
    }

    [Fact]
    public void SettingsOpenLinksExportTheSaveOpenSlotsAndGoBackToTheTitle()
    {
        PlayerPrefs.SetString("CurrentScene", "class4f14r");
        StartWithGameData();
        Tap("Setting");
        Wait(1f);
        // With no room entered yet, Go Title stays hidden; it appears once Continue has loaded a
        // room.
        Assert.False(GUIGroup.Instance.Setting.GoTitleButton.activeSelf);
        Tap("Copyright");
        Tap("SaveData");
        Assert.Contains("[Application] OpenURL http://www.studio.example", Output);
        Assert.Contains("[Share] PlayerPrefs.SetInt(\"IsHasGameData\",1);", Output);
        Assert.Contains("PlayerPrefs.SetString(\"CoinCount\",\"b\");", Output);
        // Save Current Datas replaces the settings panel with the save panel.
        Tap("SaveCurrentDatas");
        Wait(1f);
        Assert.NotNull(Shown<SaveDataPanel>());
        Assert.Null(Shown<SettingPanel>());
        GUIGroup.Instance.SaveData.Hide();
        Wait(1f);

        Tap("Continue");
        Wait(7f);
        Tap("Setting");
        Wait(1f);
        Assert.True(GUIGroup.Instance.Setting.GoTitleButton.activeSelf);
        // Going back to the title unloads every scene under SceneParent and hides the HUD again.
        Tap("GoTitle");
        Wait(3f);
        Assert.Equal(0, GameController.Instance.SceneParent.childCount);
        Assert.Equal(PanelBase.PanelStatus.Showed, Shown<StartupPanel>().Status);
        Assert.False(GUIGroup.Instance.HUD.gameObject.activeSelf);
    }

    [Fact]
    public void TheTitlesOtherButtonsReachTheirServices()
    {
        StartWithGameData();
        // Each button is tapped once and shows its effect only as an Output line; the total in the
        // completion line equals the number of ECEventFlags names that start with clear_.
        foreach (string button in new[] { "Review", "Achievement", "OtherGame1", "OtherGame2", "EdgesApps", "PrintCompleteRate" })
            Tap(button);
        Assert.Contains("[Share] store review page", Output);
        Assert.Contains("[PlayerServices] ShowAchievements", Output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.horror\n", Output.Replace("\r", ""));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.horror2", Output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=1234567890123456789&hl=ja", Output);
        Assert.Contains("0/ " + System.Enum.GetNames(typeof(ECEventFlags)).Count(f => f.StartsWith("clear_")), Output);

        // ResetAll is expected to wipe stored data, so the restart that follows finds no
        // IsHasGameData key.
        Tap("ResetAll");
        Restart(false);
        Assert.False(PlayerPrefs.HasKey("IsHasGameData"));

        StartWithGameData();
        // With the debug toggle on, Initialize requests an app quit; the next restart shows the
        // notice again, so saved data is cleared as well.
        Tap("DebugToggle");
        Tap("Initialize");
        Assert.True(Host.QuitRequested);
        Restart();
        Assert.NotNull(Shown<AttentionPanel>());

        StartWithGameData();
        Tap("Setting");
        Wait(1f);
        // The first Escape closes the open settings panel and returns to the title without
        // quitting; a second Escape on the title asks the native side to quit.
        Input.PressKey(KeyCode.Escape);
        Wait(1f);
        Assert.Null(Shown<SettingPanel>());
        Assert.Equal(PanelBase.PanelStatus.Showed, Shown<StartupPanel>().Status);
        Assert.False(Host.QuitRequested);
        Input.PressKey(KeyCode.Escape);
        Wait(0.1f);
        Assert.Contains("[Native] ApplicationQuit", Output);
        Assert.True(Host.QuitRequested);
    }

    [Theory]
    [InlineData("Save1", "class4f14r", 1)]
    [InlineData("Save2", "floor1", 0)]
    [InlineData("Save3", "photoroom", 1)]
    [InlineData("Save4", "class3f22r", 2)]
    [InlineData("Save5", "class4f14r", 3)]
    public void APresetWritesItsCheckpointAndContinuesThere(string preset, string scene, int floor)
    {
        // Each preset writes a checkpoint with a scene and floor, marks coin_01 as collected,
        // changes the stored coin value and sets love_mark_01 to 4, then continues into that
        // scene.
        StartWithGameData();
        Tap(preset);
        Wait(3f);
        Assert.Equal(scene + "(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal(floor, Navigation.Instance.CurrentFloor);
        Assert.True(PlayerPrefs.HasKey("coin_01_get"));
        Assert.NotEqual("b", PlayerPrefs.GetString("CoinCount"));
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("love_mark_01"));
    }

    [Fact]
    public void WhatAPresetWritesAsDoneStaysDone()
    {
        // Save5 is expected to leave the flashlight already taken, so its hotspot no longer
        // accepts a tap.
        StartWithGameData();
        Tap("Save5");
        Wait(7f);
        Assert.False(Program.Tap("Flashlight"));

        StartWithGameData();
        Tap("Save1");
        Wait(7f);
        // Under Save1 the flashlight item is granted directly before Exit is tapped. After the
        // long wait the game should be on floor4 with its news flag at 4 and the lock released.
        ItemManager.Instance.OnGetItem("item_flashlight2");
        Tap("Exit");
        Wait(10f);
        Assert.Equal("floor4(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("floor4_news"));
        Assert.False(GameController.Instance.IsLock);
    }
}
