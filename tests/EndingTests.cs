/*
 * Plays the endings through the running game and checks what each one leaves behind. Each test
 * either calls ShowEnding directly or walks the player there with taps from a saved position. It
 * then advances simulated time with Wait until the scripted sequence has finished, and checks the
 * ending panel, flags, counters and scene names. Restart reloads the program from the saved
 * folder, so any assertion made after it checks persisted data rather than memory.
 */
using UnityEngine;
using Xunit;

public class EndingTests : GameRun
{
    /// <summary>
    /// Each row gives the ending number, the key expected as the rolling text, the flag that marks
    /// that ending cleared, and the seconds the roll needs to reach its end.
    /// </summary>
    [Theory]
    [InlineData(1, "LK_BADENDROLL1", "clear_bad_end1", 15f)]
    [InlineData(2, "LK_GOODENDROLL", "clear_bad_end2", 25f)]
    [InlineData(3, "LK_GOODENDROLL2", "clear_good_end", 45f)]
    [InlineData(4, "LK_SECRETENDROLL", "clear_secret_end", 15f)]
    public void AnEndingRollsItsTextAndMarksItsClear(int number, string roll, string clear, float length)
    {
        StartWithGameData();
        GameController.Instance.ShowEnding(number);
        EndingPanel ending = Shown<EndingPanel>();
        Assert.Equal(roll, ending.ScrollText.text);
        // The clear flag already reads 2 while the roll is still running, so it is set when the
        // ending shows, not when it finishes.
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus(clear));
        Assert.True(GameController.Instance.IsLock);
        // The wait must cover the row's full length: only then has the scroll area reached y 0, to
        // one decimal place, and the lock been released.
        Wait(length);
        Assert.Equal(0f, ending.ScrollArea.transform.localPosition.y, 1);
        Assert.False(GameController.Instance.IsLock);
        // The label is the key, a space, then whatever GetCompleteRate returns, so this check
        // holds for any rate the flags produce.
        Assert.Equal("LK_COMPLETED_RATE " + GameController.Instance.GetCompleteRate(), ending.CompleteRate.text);
        // Of the four endings, only number 3 sends its back button to GoJusou; the others return
        // to the title.
        Assert.Equal(number == 3 ? "GoJusou" : "GoTitle", ending.BackButton.Method);
    }

    [Fact]
    public void BackToTheTitleRecordsTheClearAndAsksForAReview()
    {
        StartWithGameData();
        // Continuing a game first puts the run in play, so the ending below closes a real game
        // rather than one started from the title.
        Tap("Continue");
        Wait(8f);
        GameController.Instance.ShowEnding(1);
        Wait(15f);
        // Back closes the panel within 3 seconds and counts one clear; the output must also carry
        // the store prompt line the game prints.
        Tap("Back");
        Wait(3f);
        Assert.Null(Shown<EndingPanel>());
        Assert.Equal(1, PlayerDatas.Instance.GameClearedCount);
        Assert.True(PlayerDatas.Instance.IsGameCleared);
        Assert.Contains("[Share] store review prompt", Output);
        Assert.False(GUIGroup.Instance.Startup.ContinueButton.activeSelf);
        // After a restart from the saved folder, the clear count and the ending flag must still be
        // there.
        Restart();
        Assert.Equal(1, PlayerDatas.Instance.GameClearedCount);
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_bad_end1"));
    }

    [Fact]
    public void TheGoodEndingLeadsToTheOtherGames()
    {
        StartWithGameData();
        GameController.Instance.ShowEnding(3);
        Wait(45f);
        // When the good ending's roll finishes, the dialog is still hidden; Back first plays a
        // closing line, and the dialog appears 3 seconds after that.
        Assert.False(Shown<EndingPanel>().JusouDialog.activeSelf);
        Tap("Back");
        Wait(12f);
        Assert.Equal("LK_B1_END_B_LAST_02", GUIGroup.Instance.Text.Text.Text);
        Wait(3f);
        Assert.True(Shown<EndingPanel>().JusouDialog.activeSelf);
        Tap("Jusou1");
        Tap("Jusou2");
        // The second Jusou tap must print an OpenURL line for the store page.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.horror2", Output);
        Tap("GoTitle");
        Wait(3f);
        Assert.Equal(PanelBase.PanelStatus.Showed, Shown<StartupPanel>().Status);
        Restart();
        Assert.Equal(1, PlayerDatas.Instance.GameClearedCount);
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_good_end"));
    }

    [Fact]
    public void TheBasementSequenceFindsTheGirlAndComesBack()
    {
        // Saved at basement cell (0,2) facing right; continuing from there starts a locked event
        // without any tap.
        SaveAt("floorb1", 0, 2, Directions.Right);
        ContinueGame(8f);
        Assert.True(GameController.Instance.IsLockEvent);
        Wait(15f);
        Assert.Equal("floorb12(Clone)", GameController.Instance.CurrentScene.name);
        Assert.False(GUIGroup.Instance.HUD.gameObject.activeSelf);
        Wait(10f);
        Assert.Equal("LK_B1_END_A_04", GUIGroup.Instance.Text.Text.Text);

        // The Memo tap opens a scrap, and the sequence goes on only after that detail is hidden.
        Tap("Memo");
        Assert.Equal("LK_SCRAP_OTODEAD_TITLE", GUIGroup.Instance.ScrapDetail.Title.text);
        Wait(2f);
        GUIGroup.Instance.ScrapDetail.Hide();
        Wait(10f);
        // Once the scene is back, the step is saved directly in PlayerPrefs under
        // EndingOtoishiStep and Navigation reports floor 4.
        Assert.Equal("floorb1(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal(1, PlayerPrefs.GetInt("EndingOtoishiStep"));
        Assert.Equal(4, Navigation.Instance.CurrentFloor);
        Wait(10f);
        // When the sequence ends, b1_start is 4 and the HUD returns, so Block5 can be picked up.
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("b1_start"));
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("b1_blood"));
        Assert.True(GUIGroup.Instance.HUD.gameObject.activeSelf);
        Tap("Block5");
        Assert.True(ItemManager.Instance.ContainsItem("item_block_5"));
    }

    [Fact]
    public void ThePresetHoldingTheBlocksGoesDownTheFirstFloorStairsToTheBasement()
    {
        StartWithGameData();
        // The Save2 preset is loaded from the title; the wait lets it settle before the turn.
        Tap("Save2");
        Wait(9f);
        Tap("Left");
        Wait(1.5f);
        // Five moves of 1.2 seconds each walk to the stairs; the extra 7 seconds let the door
        // scene finish loading.
        for (int i = 0; i < 5; i++)
        {
            Tap("Move");
            Wait(1.2f);
        }
        Wait(7f);
        Assert.Equal("b1door(Clone)", GameController.Instance.CurrentScene.name);
        Tap("Down");
        Wait(3f);
        Assert.Equal("floorb1(Clone)", GameController.Instance.CurrentScene.name);
        // Going down lands on cell (0,2), the same cell the basement test saves at, and 15 seconds
        // later the sequence has moved to floorb12.
        Assert.Equal(0, Navigation.Instance.CurrentX);
        Assert.Equal(2, Navigation.Instance.CurrentY);
        Wait(15f);
        Assert.Equal("floorb12(Clone)", GameController.Instance.CurrentScene.name);
    }

    [Fact]
    public void WithTheLastBlockTheBasementOnlyFlickers()
    {
        SaveAt("floorb1");
        // This replaces the items SaveAt stored, so the saved game holds only the last block and
        // no flashlight.
        PlayerPrefs.SetString("ItemControllerItems", "[\"item_block_5\"]");
        // Even after 30 seconds the scene is still floorb1 with b1_start at 4 and no event lock,
        // so the basement sequence did not run.
        ContinueGame(30f);
        Assert.Equal("floorb1(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("b1_start"));
        Assert.False(GameController.Instance.IsLockEvent);
    }

    [Theory]
    [InlineData(0, "well(Clone)", "clear_good_end")]
    [InlineData(1, "well2(Clone)", "clear_secret_end")]
    public void TheWayToTheWellLeadsToSaekosEnding(int secretPhoto, string well, string clear)
    {
        // The flags are written into saved data before the game starts; LK_SCRAP_ONOPHOTO picks
        // the well scene and which ending is marked cleared.
        SaveAt("floorb1", 1, 2);
        PlayerPrefs.SetInt("b1_start", 4);
        PlayerPrefs.SetInt("b1_goto_well", 1);
        PlayerPrefs.SetInt("LK_SCRAP_ONOPHOTO", secretPhoto);
        ContinueGame(4f);
        Tap("WellPath");
        Wait(8f);
        Assert.Equal(well, GameController.Instance.CurrentScene.name);
        Assert.Equal("WellPath", Navigation.Instance.CurrentSource);
        Tap("Saeko");
        Wait(24f);
        Assert.NotNull(Shown<EndingPanel>());
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus(clear));
    }
}
