// Close-ups and puzzles: the DetailPanel and the ECDetailEventData close-ups the rooms open.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CloseUpTests : GameRun
{
    private static DetailPanel Detail
    {
        get { return Singleton<GUIGroup>.Instance.Detail; }
    }

    // A title preset's room, once its title has gone and input is unlocked.
    private void Enter(string preset)
    {
        StartWithGameData();
        Tap(preset);
        Wait(7f);
    }

    private static T Open<T>(string eventName) where T : ECDetailEventData
    {
        Tap(eventName);
        Wait(1f);
        return Detail.GetComponentInChildren<T>();
    }

    // Press, move and release the mouse between two points of the interface, a frame each.
    private static void Drag(params Vector3[] points)
    {
        Camera ui = GameManager.Display.UICamera;
        foreach (Vector3 point in points)
        {
            Input.SetMouse(ui.WorldToScreenPoint(point), true);
            Host.Frame();
        }
        Input.SetMouse(ui.WorldToScreenPoint(points[points.Length - 1]), false);
        Host.Frame();
    }

    private static void Close()
    {
        Tap("Close");
        Wait(1f);
    }

    [Fact]
    public void ACloseUpIsMadeUnderThePanelTakesTapsAndIsTerminatedAndDestroyedOnClose()
    {
        Enter("Save4");
        List<object> closed = Posts("CLOSE_DETAIL");
        var boxes = Open<ECEntranceDetailEventData>("ShoeBoxes");
        Assert.Equal(PanelBase.PanelStatus.Showed, Detail.Status);
        Assert.False(Detail.UnlockButton.activeSelf);

        Tap("Box3308");
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("entrance_box_3308_close"));
        Assert.True(boxes.transform.Find("Box3308Open").gameObject.activeSelf);

        // The close-up is still Showed and holding the tapped box's state at this point; the
        // status goes to Hiding as soon as Close is tapped.
        Tap("Close");
        Assert.Equal(PanelBase.PanelStatus.Hiding, Detail.Status);
        // The second of game time is what takes the panel from Hiding to Hided, the same wait that
        // Close() builds in.
        Wait(1f);
        Assert.Equal(PanelBase.PanelStatus.Hided, Detail.Status);
        // CLOSE_DETAIL was posted exactly once, with the close-up object as its payload.
        Assert.Equal(new object[] { boxes }, closed);
        // Unity's overloaded == is true for a destroyed object, so this proves the close-up was
        // destroyed and not just hidden; Assert.Null checks the plain reference and would fail.
        Assert.True(boxes == null);
        // After the close the box flags no longer hold the 4 the tap set; they read 1 for close
        // and 0 for open.
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("entrance_box_3308_close"));
        Assert.Equal(0, FlagManager.Instance.GetFlagStatus("entrance_box_3308_open"));
    }

    [Fact]
    public void TheCoinUnlockAsksForCoinsWhenShortThenTakesThePriceAndPlaysTheSwitchboardAnswer()
    {
        Enter("Save3");
        // Clearing PipeGameCompleted and taking away the whole balance leaves a locked switchboard
        // and exactly 0 coins, so the first Unlock must fall into the short-of-coins branch.
        Persistence.SetValue(SaveKeys.PipeGameCompleted, false);
        PlayerDatas.Instance.SubCoin(PlayerDatas.Instance.Coin);
        Open<PipeDetailEventData>("Switchboard");
        Assert.True(Detail.UnlockButton.activeSelf);
        Assert.Equal("x5", Detail.Price.text);

        // With 0 coins against a price of 5, Unlock asks to buy coins and does not charge. Yes
        // opens the shop, which has to be hidden and given a second before the panel takes taps
        // again.
        Tap("Unlock");
        Assert.Equal("LK_BUY_COIN", Shown<MessageDialog>().Message.text);
        Tap("Yes");
        Wait(1f);
        Assert.NotNull(Shown<ShopPanel>());
        Singleton<GUIGroup>.Instance.Shop.Hide();
        Wait(1f);

        // Worked price: 0 + 7 = 7 coins, and 7 - 5 = 2 after the confirmed purchase, which is the
        // balance asserted next.
        PlayerDatas.Instance.AddCoin(7);
        Tap("Unlock");
        Tap("Yes");
        Assert.Equal(2, PlayerDatas.Instance.Coin);
        Assert.False(Detail.UnlockButton.activeSelf);
        // Nine seconds let the switchboard answer play, power the photoroom, save completion and
        // hide the panel.
        Wait(9f);
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("power_of_photoroom_on"));
        Assert.True(Persistence.GetValue(SaveKeys.PipeGameCompleted, false));
        Assert.Equal(PanelBase.PanelStatus.Hided, Detail.Status);
    }

    [Fact]
    public void SwitchboardTurnsAreSavedAndLinkingTheSixEndsPowersThePhotoroom()
    {
        Enter("Save3");
        // An empty PipeGameData gives the board its starting layout, where item 9 is UpRight, and
        // one tap turns it to RightDown.
        Persistence.SetValue(SaveKeys.PipeGameData, "");
        Persistence.SetValue(SaveKeys.PipeGameCompleted, false);
        var pipe = Open<PipeDetailEventData>("Switchboard");
        Assert.Equal(PipeDetailEventItemTypes.UpRight, pipe.Items[9].PipeType);
        Tap(pipe.Items[9].gameObject);
        Assert.Equal(PipeDetailEventItemTypes.RightDown, pipe.Items[9].PipeType);
        Close();

        // Reopening after Close still shows RightDown, so each turn is saved and reloaded.
        pipe = Open<PipeDetailEventData>("Switchboard");
        Assert.Equal(PipeDetailEventItemTypes.RightDown, pipe.Items[9].PipeType);
        // Each answer item is tapped until it has its answer type. The IsCompleted check stops the
        // tapping as soon as the board reports completion, whatever the remaining items show.
        foreach (PipeDetailEventData.Answer answer in pipe.GetAnswer())
        {
            while (pipe.Items[answer.Index].PipeType != answer.Type && !pipe.IsCompleted)
                Tap(pipe.Items[answer.Index].gameObject);
        }
        Assert.True(pipe.IsCompleted);
        // Seven seconds cover the completion sequence up to the panel hiding.
        Wait(7f);
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("power_of_photoroom_on"));
        Assert.Equal(0, FlagManager.Instance.GetFlagStatus("power_of_photoroom_off"));
        Assert.True(Persistence.GetValue(SaveKeys.PipeGameCompleted, false));
        Assert.Equal(PanelBase.PanelStatus.Hided, Detail.Status);
    }

    [Fact]
    public void OnlyHeldBlocksArePlacedAndFillingTheGridOpensTheWayToTheWell()
    {
        // The save puts the player in floorb1 at cell 2,2. b1_start and the held-item list are
        // written directly to PlayerPrefs: a flashlight and blocks 1 to 4, but not block 5.
        SaveAt("floorb1", 2, 2);
        PlayerPrefs.SetInt("b1_start", 4);
        PlayerPrefs.SetString("ItemControllerItems", "[\"item_flashlight2\",\"item_block_1\",\"item_block_2\",\"item_block_3\",\"item_block_4\"]");
        ContinueGame(4f);
        // Only the four held blocks become TetrisItems. Block 5 is handed over before reopening,
        // and the close-up then holds all five.
        Assert.Equal(4, Open<TetrisDetailEventData>("Blocks").TetrisItems.Count);
        Close();

        Singleton<ItemManager>.Instance.OnGetItem("item_block_5");
        var tetris = Open<TetrisDetailEventData>("Blocks");
        // These are the local positions where each block fills its part of the grid at rotation 0.
        var answers = new Dictionary<string, Vector3>
        {
            { "item_block_1", new Vector3(-25f, 100f) }, { "item_block_2", new Vector3(-25f, -75f) },
            { "item_block_3", new Vector3(-100f, 100f) }, { "item_block_4", new Vector3(-75f, -100f) },
            { "item_block_5", new Vector3(-75f, 25f) }
        };
        foreach (TetrisItem block in tetris.TetrisItems)
        {
            Vector3 at = block.transform.position;
            // The block is first dragged to x 200 at its own height. Then Rotate is tapped until
            // its Index is back at 0, the rotation the answer positions are for.
            Drag(at, new Vector3(200f, at.y, at.z));
            while (block.Index != 0)
                Tap("Rotate");
            at = block.transform.position;
            // The drop point adds the gap between the answer and the block's current local
            // position to its world position. Example: a block at local (-200, 0) with answer
            // (-25, 100) is dragged by (175, 100).
            Drag(at, at + answers[block.ItemName] - block.transform.localPosition);
            // X is checked to be no longer -1 after each drop, so every block must land on the
            // grid.
            Assert.NotEqual(-1, block.X);
        }
        Wait(2f);
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("b1_tetris"));
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("b1_goto_well"));
        // After the grid is filled, no held item name starts with item_block_.
        Assert.DoesNotContain(Singleton<ItemManager>.Instance.Items, item => item.StartsWith("item_block_"));
        Assert.Equal(PanelBase.PanelStatus.Hided, Detail.Status);
    }

    [Fact]
    public void TornPhotoPiecesSnapAreSavedAndTheWholePhotoGivesTheStalkerPhoto()
    {
        Enter("Save3");
        // entrance_photo is set to 1 before the torn photo opens; the finished photo leaves it at
        // 4.
        FlagManager.Instance.SetFlagStatus("entrance_photo", 1, true, true);
        List<object> got = Posts("MSG_GET_ITEM");
        var mix = Open<MixDetailEventData>("TornPhoto");
        Transform first = mix.PuzzleParent.transform.Find("mix_item_1");
        // mix_item_1 is dropped (170, 480) world units away and ends at local (-50, 200). The save
        // string holds the piece name, '#', then the comma-separated position.
        Drag(first.position, first.position + new Vector3(170f, 480f));
        Assert.Equal(new Vector3(-50f, 200f, first.localPosition.z), first.localPosition);
        Assert.StartsWith("mix_item_1#-50,200,", Persistence.GetValue<string>(SaveKeys.MixGameData));
        Close();

        mix = Open<MixDetailEventData>("TornPhoto");
        // Only x and y are compared after reopening; the cast to Vector2 drops z.
        Assert.Equal(new Vector2(-50f, 200f), (Vector2)mix.PuzzleParent.transform.Find("mix_item_1").localPosition);
        // The first child of AnswerParent is skipped. Each other piece is dropped 10 right and 10
        // down of its answer, so the snap has to pull it into place.
        foreach (Transform answer in mix.AnswerParent.transform.Cast<Transform>().Skip(1))
        {
            Transform piece = mix.PuzzleParent.transform.Find(answer.name);
            Drag(piece.position, new Vector3(answer.position.x + 10f, answer.position.y - 10f, piece.position.z));
        }
        Wait(1f);
        // Completing the photo posted MSG_GET_ITEM once, for the stalker photo only.
        Assert.Equal(new object[] { "item_stalkerphoto" }, got);
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("hint_18"));
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("entrance_photo"));
        Assert.Equal(PanelBase.PanelStatus.Hided, Detail.Status);
    }

    [Fact]
    public void TurningTheWheelsToTheWordOpensTheInfirmaryLockOntoTheCabinet()
    {
        Enter("Save4");
        FlagManager.Instance.SetFlagStatus("infirmary_lock_close", 1, true, true);
        var lockView = Open<InfirmaryPasswordDetailEventData>("Lock");
        // Each wheel i gets turns[i] taps. The lock is checked not complete before every tap, so
        // it may complete only on the very last one.
        int[] turns = { 2, 10, 1, 3 };
        for (int i = 0; i < turns.Length; i++)
        {
            for (int t = 0; t < turns[i]; t++)
            {
                Assert.False(lockView.isCompleted);
                Tap(lockView.Rocks[i].gameObject);
            }
        }
        // After its two taps the first wheel's sprite sits at local y -132, and the second wheel's
        // Value is 10 after ten taps.
        Assert.Equal(-132f, lockView.Rocks[0].Sprite.transform.localPosition.y);
        Assert.Equal(10, lockView.Rocks[1].Value);
        Assert.True(lockView.isCompleted);

        // A second after the solve, the lock close-up is destroyed (Unity's == null) and a
        // CabinetView close-up takes its place. The panel stays Showed throughout.
        Wait(1f);
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("infirmary_lock_close"));
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("infirmary_lock_open"));
        Assert.True(lockView == null);
        Assert.Equal("CabinetView(Clone)", Detail.GetComponentInChildren<ECDetailEventData>().name);
        Assert.Equal(PanelBase.PanelStatus.Showed, Detail.Status);
    }

    [Fact]
    public void AMinePathRunsOverLandAndAMineUnderItPunchesItsIconAndClearsThePath()
    {
        Enter("Save3");
        var mine = Open<MineDetailEventData>("MinePath");
        // Items is indexed [row, column], so this takes the first four cells of row 0. Cell 3 is a
        // mine whose error icon starts hidden.
        MineItem[] row = Enumerable.Range(0, 4).Select(x => mine.Items[0, x]).ToArray();
        Assert.Equal(ItemTypes.Mine, row[3].Type);
        Assert.False(row[3].Error.Icon.activeSelf);

        Camera ui = GameManager.Display.UICamera;
        // The mouse is held down over cells 0 to 2, one frame each, without releasing. That builds
        // a three-cell path with two link lines, one fewer than the cells.
        for (int x = 0; x < 3; x++)
        {
            Input.SetMouse(ui.WorldToScreenPoint(row[x].transform.position), true);
            Host.Frame();
        }
        Assert.Equal(row.Take(3), mine.Path);
        Assert.Equal(2, mine.LinkLinePath.Count);

        // Moving the held press onto the mine empties the path and its lines, shows the mine's
        // icon and leaves StarsNumber at 1.
        Input.SetMouse(ui.WorldToScreenPoint(row[3].transform.position), true);
        Host.Frame();
        Assert.Empty(mine.Path);
        Assert.Empty(mine.LinkLinePath);
        Assert.True(row[3].Error.Icon.activeSelf);
        Assert.Equal(1, mine.StarsNumber);
        // Releasing where the mouse already is ends the press so it does not stay down.
        Input.SetMouse(Input.mousePosition, false);
        Host.Frame();
    }

    [Fact]
    public void TheScrewdriverTakesTheScrewsOutAndTheLastOneOpensTheBox()
    {
        Enter("Save4");
        // Both screw keys are set to false before opening. In the open box, screws 2 and 3 show
        // and screws 0 and 1 do not.
        Persistence.SetValue(SaveKeys.class2f22_box_neji2, false);
        Persistence.SetValue(SaveKeys.class2f22_box_neji3, false);
        List<object> texts = Posts("MSG_TEXT_EVENT");
        var box = Open<Class3f22PictureDetailEventData>("Box");
        Assert.Equal(new[] { false, false, true, true }, box.Nejis.Select(n => n.gameObject.activeSelf));
        Assert.True(box.Nejis.All(n => n.Initialized));
        Assert.True(box.Cover.activeSelf);

        // With the cat held, tapping a screw only posts the LK_CLASS22_NEJI text, and the screw
        // stays.
        Singleton<ItemManager>.Instance.CurrentItem = "item_cat";
        Tap("Neji2");
        Assert.Equal(new object[] { Strings.LK_CLASS22_NEJI }, texts);
        Assert.True(box.Nejis[2].gameObject.activeSelf);

        Singleton<ItemManager>.Instance.CurrentItem = "item_driver";
        // With the driver, taking screw 2 does not clear the box. Taking screw 3 saves its key,
        // sets box_clear and hides the cover.
        Tap("Neji2");
        Assert.False(Persistence.GetValue(SaveKeys.class2f22_box_clear, false));
        Tap("Neji3");
        Assert.True(Persistence.GetValue(SaveKeys.class2f22_box_neji3, false));
        Assert.True(Persistence.GetValue(SaveKeys.class2f22_box_clear, false));
        Assert.False(box.Cover.activeSelf);
    }

    [Fact]
    public void ThePhotoDevelopsWithItsItemAndASmartItemInACloseUpTakesTaps()
    {
        Enter("Save3");
        Singleton<ItemManager>.Instance.CurrentItem = "item_cat";
        var photo = Open<ECPhotoDetailEventData>("Photo");
        // The cat does not develop the photo; after a second Sprite2 is still hidden.
        Tap("PhotoLeft");
        Wait(1f);
        Assert.False(photo.Sprite2.gameObject.activeSelf);
        Singleton<ItemManager>.Instance.CurrentItem = "item_ingashi";
        Tap("PhotoLeft");
        // With item_ingashi, Sprite2 shows within four seconds, and KillPhoto appears only after
        // another 1.5 seconds.
        Wait(4f);
        Assert.True(photo.Sprite2.gameObject.activeSelf);
        Assert.False(photo.KillPhoto.activeSelf);
        Wait(1.5f);
        Assert.True(photo.KillPhoto.activeSelf);
        Close();

        // The test restarts in the Save4 preset. A tap on CalenderBack inside the ECGame close-up
        // reaches it and sets its flag to 4.
        Enter("Save4");
        Open<ECGame>("Calender");
        Tap("CalenderBack");
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("item_calender_b"));
    }

    [Fact]
    public void TheTrayDevelopsThePhotoWhoseScrapOpensTheWayToTheSecondLook()
    {
        Enter("Save3");
        Singleton<ItemManager>.Instance.CurrentItem = "item_ingashi";
        // The test keeps the ECPhotoShowEvent inside the photo close-up, the part that holds the
        // tray.
        var tray = Open<ECPhotoDetailEventData>("Photo").GetComponentInChildren<ECPhotoShowEvent>();
        // Program.Tap reports false for Darkroom while the close-up is open; after it closes, the
        // same tap loads the next room.
        Assert.False(Program.Tap("Darkroom"));
        Tap("Tray");
        Wait(5.5f);
        Assert.True(tray.Sprite2.gameObject.activeSelf);
        // Developing in the tray uses up item_ingashi.
        Assert.False(ItemManager.Instance.ContainsItem("item_ingashi"));
        // A second tap on the tray opens the scrap detail with the kill-photo title and leaves the
        // Detail panel Hided; Close then closes that scrap.
        Tap("Tray");
        Wait(1f);
        Assert.Equal("LK_SCRAP_PHOTOROOM_KILLPHOTO_TITLE", GUIGroup.Instance.ScrapDetail.Title.text);
        Assert.Equal(PanelBase.PanelStatus.Hided, Detail.Status);
        Close();
        Tap("Darkroom");
        Wait(3f);
        // Tapping Darkroom then loads photoroom2 and sets check_photo to 1.
        Assert.Equal("photoroom2(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("check_photo"));
    }

    [Fact]
    public void SaekoAtTheWellLeadsToTheEndingItsWellGives()
    {
        Enter("Save4");
        var saeko = Open<ECDetailSaekoEndingData>("Well");
        // Six seconds in, the HUD is hidden and the Detail panel is Hided, but no EndingPanel
        // shows yet.
        Wait(6f);
        Assert.False(Singleton<GUIGroup>.Instance.HUD.gameObject.activeSelf);
        Assert.Equal(PanelBase.PanelStatus.Hided, Detail.Status);
        Assert.Null(Shown<EndingPanel>());
        // Sixteen more seconds bring the EndingPanel. clear_bad_end2 reads 2, and the close-up has
        // been destroyed (Unity's == null).
        Wait(16f);
        Assert.NotNull(Shown<EndingPanel>());
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_bad_end2"));
        Assert.True(saeko == null);
    }
}
