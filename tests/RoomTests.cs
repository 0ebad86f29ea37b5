/*
 * Checks scene entry, scene changes, camera dragging, and how taps reach the events in a room.
 * Enter writes the scene and source into saved data and continues, waiting out the room title.
 * Posts subscribes before an action, so each list records only what that action posted. Find
 * searches the current scene including inactive objects and throws if the name is missing, so it
 * can assert on hidden events.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : GameRun
{
    // A game under way, in a scene entered from a source, once its title has come and gone.
    private void Enter(string scene, string source = "")
    {
        PlayerPrefs.SetString("CurrentScene", scene);
        PlayerPrefs.SetString("CurrentSource", source);
        // No position or items are set here, so the game continues with whatever else is saved.
        ContinueGame(7f);
    }

    private static GameObject Find(string name)
    {
        return GameController.Instance.CurrentScene.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    [Fact]
    public void EnteringARoomShowsItTitlesItAndSavesWhereThePlayerIs()
    {
        StartWithGameData();
        // The startup panel is hidden so the title screen does not sit over the loaded room.
        var changes = Posts("CHANGE_SCENE");
        GUIGroup.Instance.Startup.gameObject.SetActive(false);
        GameController.Instance.LoadScene("class3f24r", "door9");
        ECScene room = GameController.Instance.CurrentScene;
        // The room is parented under SceneParent with its camera under the room; the room's music,
        // a CHANGE_SCENE post, the saved scene and source, a lock and a hidden controller button
        // all follow at once.
        Assert.Same(GameController.Instance.SceneParent, room.transform.parent);
        Assert.Same(room.transform, room.SceneCamera.transform.parent);
        Assert.Equal("bgm_class", GameManager.Sound.BGMPlayer.clip.name);
        Assert.Equal(new object[] { "class3f24r" }, changes);
        Assert.Equal("class3f24r", PlayerPrefs.GetString("CurrentScene"));
        Assert.Equal("door9", PlayerPrefs.GetString("CurrentSource"));
        Assert.True(GameController.Instance.IsLock);
        Assert.False(GUIGroup.Instance.HUD.ControllerButton.activeSelf);

        // The title shows at 1.5 seconds and is gone by 4.5 seconds, when the lock has been
        // released and the room's events have been initialized.
        Wait(1.5f);
        Assert.Equal("LK_RN_CLASS3F24R", Shown<TitlePanel>().Title.text);
        Wait(3f);
        Assert.Null(Shown<TitlePanel>());
        Assert.False(GameController.Instance.IsLock);
        Assert.True(Find("Switch").GetComponent<ECEvent>().Initialized);

        GameController.Instance.GoToScene("floor3", "");
        Wait(2f);
        Assert.Equal("floor3(Clone)", GameController.Instance.CurrentScene.name);
        // Entering floor3 saves 2 as CurrentFloor and shows the controller button.
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentFloor"));
        Assert.True(GUIGroup.Instance.HUD.ControllerButton.activeSelf);
        // GoToSceneQuick swaps at once, with no wait, and the lock is gone within 0.1 seconds.
        GameController.Instance.GoToSceneQuick("class4f14r", "door1");
        Assert.Equal("class4f14r(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal(new object[] { "class3f24r", "floor3", "class4f14r" }, changes);
        Wait(0.1f);
        Assert.False(GameController.Instance.IsLock);
    }

    [Fact]
    public void AFadedSceneChangeDarkensBeforeTheSwapAndSetsTheSceneUp()
    {
        StartWithGameData();
        var changes = Posts("CHANGE_SCENE");
        GUIGroup.Instance.Startup.gameObject.SetActive(false);
        GameController.Instance.GoToScene("floorb1", "", true);
        Wait(0.9f);
        // Past 0.8 alpha at 0.9 seconds, the fade has darkened before the swap; by 1.1 seconds one
        // CHANGE_SCENE has been posted, CurrentFloor is 4 and the camera is set.
        Assert.True(GUIGroup.Instance.FadeSprite.color.a > 0.8f);
        Wait(0.2f);
        Assert.Equal(new object[] { "floorb1" }, changes);
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentFloor"));
        Assert.NotNull(GameController.Instance.CurrentScene.SceneCamera);
    }

    [Fact]
    public void DraggingLooksAroundTheRoomWithinItsBackground()
    {
        Enter("class4f14r");
        Transform camera = GameController.Instance.CurrentScene.SceneCamera.transform;
        Program.Command("down 400 600");
        // Dragging from 400 to 200 moves the camera to 200, and to 700 moves it to -300; dragging
        // to 0 would give 400 but stops at 360, and the vertical drag leaves y at 0.
        Program.Command("move 300 600");
        Program.Command("move 200 600");
        Assert.Equal(200f, camera.localPosition.x, 1);
        Program.Command("move 700 600");
        Assert.Equal(-300f, camera.localPosition.x, 1);
        Program.Command("move 0 600");
        Program.Command("move 0 400");
        Program.Command("up");
        Assert.Equal(360f, camera.localPosition.x, 1);
        Assert.Equal(0f, camera.localPosition.y, 1);
    }

    [Fact]
    public void ATapGoesToTheFirstEventThatTakesItAndFollowsTheTouchRule()
    {
        Enter("class3f24r");
        var taps = Posts("SCENE_TAPED");
        // The first Switch tap sets its flag to 1, posts one SCENE_TAPED and adds one effect; the
        // second sets it to 2 and leaves Switch shown.
        Tap("Switch");
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("power_of_broom_on"));
        Assert.Single(taps);
        Assert.Equal(1, EffectController.Instance.transform.childCount);
        Tap("Switch");
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("power_of_broom_on"));
        Assert.True(Find("Switch").activeSelf);

        // Without the key the padlock flag goes to 1; with the key held it goes to 4, hides the
        // padlock, uses up the key and clears the current item.
        Tap("Padlock");
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("chemicalroom_lock_close"));
        ItemManager.Instance.OnGetItem("item_key_desk");
        ItemManager.Instance.CurrentItem = "item_key_desk";
        Tap("Padlock");
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("chemicalroom_lock_close"));
        Assert.False(Find("Padlock").activeSelf);
        Assert.False(ItemManager.Instance.ContainsItem("item_key_desk"));
        Assert.Equal("", ItemManager.Instance.CurrentItem);
        Assert.Equal(4, taps.Count);

        // Under LockEvent a tap still posts SCENE_TAPED, making five.
        GameController.Instance.LockEvent();
        Tap("Switch");
        Assert.Equal(5, taps.Count);
    }

    [Fact]
    public void EventsFollowTheirFlagsRoundsTimersAndScriptedScares()
    {
        Enter("class3f24r");
        // Ghost is not in the scene even as an inactive object.
        Assert.DoesNotContain(GameController.Instance.CurrentScene.GetComponentsInChildren<Transform>(true), t => t.name == "Ghost");
        Assert.False(Find("AfterClock").activeSelf);
        Assert.False(Find("Scare").activeSelf);

        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("class3f23r_horror"));
        // After 5 seconds the horror flag goes from 1 to 2, the letter flag is 1 and AfterClock
        // shows.
        Wait(5f);
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("class3f23r_horror"));
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("class3f23r_letter"));
        Assert.True(Find("AfterClock").activeSelf);

        // The Eraser tap sets its flag without locking; the next tap, on Background, locks and
        // starts the line, and 7 seconds later the flag is 4 and the lock is released.
        Tap("Eraser");
        Wait(0.5f);
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("check_staffroom_photo_scrap"));
        Assert.False(GameController.Instance.IsLock);
        Tap("Background");
        Wait(0.5f);
        Assert.True(GameController.Instance.IsLock);
        Assert.Equal("LK_STAFFROOM_INGASHI1", GUIGroup.Instance.Text.Text.SpriteText.text);
        Wait(7f);
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("check_staffroom_photo_scrap"));
        Assert.False(Find("Scare").activeSelf);
        Assert.False(GameController.Instance.IsLock);
    }

    [Fact]
    public void PickingUpAnItemShowsItsCardAndHidesItUnlessTheWrongItemIsHeld()
    {
        Enter("class4f14r", "door1");
        var items = Posts("ITEM_UPDATED");
        // Picking up shows the item card at once, stores the item, sets its flag to 4 and its
        // clear flag to 2, hides the object and shows the exit button; tapping Background closes
        // the card.
        Tap("Flashlight");
        ItemDetailPanel card = Shown<ItemDetailPanel>();
        Assert.Equal("LK_ITEM_FLASHLIGHT2_NAME", card.Title.text);
        Assert.True(ItemManager.Instance.ContainsItem("item_flashlight2"));
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("class4f14r_item_flashlight2"));
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_class4f14r_item_flashlight2"));
        Assert.False(Find("Flashlight").activeSelf);
        Assert.NotEmpty(items);
        Assert.True(GUIGroup.Instance.HUD.ExitButton.activeSelf);
        Tap("Background");
        Wait(1f);
        Assert.Null(Shown<ItemDetailPanel>());

        GameController.Instance.LoadScene("class3f24r", "");
        Wait(5f);
        // Without the right item DeskKey shows the lock line; holding the magnet gets the key, and
        // the magnet is kept.
        Tap("DeskKey");
        Assert.Equal("LK_COMMON_LOCK", GUIGroup.Instance.Text.Text.Text);
        Assert.False(ItemManager.Instance.ContainsItem("item_key_desk"));
        ItemManager.Instance.OnGetItem("item_magnet");
        ItemManager.Instance.CurrentItem = "item_magnet";
        Tap("DeskKey");
        Assert.True(ItemManager.Instance.ContainsItem("item_key_desk"));
        Assert.True(ItemManager.Instance.ContainsItem("item_magnet"));
    }

    [Fact]
    public void ItemUseEventsAndDoorsDoWhatTheirCodeSays()
    {
        Enter("class3f24r");
        // The shelf's Books are an instance spawned into the room.
        Assert.NotNull(Find("Shelf").transform.Find("Books(Clone)"));
        var taps = Posts("SCENE_TAPED");
        Tap("Graffiti");
        Assert.Equal("LK_COMMON_LOCK", GUIGroup.Instance.Text.Text.Text);
        ItemManager.Instance.OnGetItem("item_boarderaser");
        ItemManager.Instance.CurrentItem = "item_boarderaser";
        // With the eraser held, the first tap sets the saved alpha to 0.5 and plays the eraser
        // sound, and the two taps so far have posted SCENE_TAPED only once; the second eraser tap
        // sets the flag to 4 and hides the graffiti.
        Tap("Graffiti");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("class3f24r_white_Alpha"));
        Assert.Equal("se_boarderaser", GameManager.Sound.SEPlayer.clip.name);
        Assert.Single(taps);
        Tap("Graffiti");
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("class3f24r_white"));
        Assert.False(Find("Graffiti").activeSelf);

        // The two locker objects swap with each tap, and opening sets the drawer flag to 2.
        Tap("LockerClosed");
        Assert.False(Find("LockerClosed").activeSelf);
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("staffroom_drawer_open"));
        Tap("LockerOpen");
        Assert.True(Find("LockerClosed").activeSelf);
        Assert.False(Find("LockerOpen").activeSelf);

        // The water shows on the Sink tap and is hidden again within 6 seconds.
        Tap("Sink");
        Assert.True(Find("Water").activeSelf);
        Wait(6f);
        Assert.False(Find("Water").activeSelf);

        // BackDoor leads to class4f14r with door2 as its source, and 5 seconds later the
        // blackboard there shows its line.
        Tap("BackDoor");
        Wait(3f);
        Assert.Equal("class4f14r(Clone)", GameController.Instance.CurrentScene.name);
        Assert.Equal("door2", Navigation.Instance.CurrentSource);
        Wait(5f);
        Tap("Blackboard");
        Assert.Equal("LK_EVENTTEXT_OP3", GUIGroup.Instance.Text.Text.Text);
    }
}
