/*
 * Drives the corridor scenes through the HUD arrow buttons and taps, then checks Navigation's
 * cell, facing and floor and what PlayerPrefs saves. Continue writes a save at a cell and, unless
 * told otherwise, marks the floor-4 opening as done before continuing the game. Press taps a
 * button and waits for the walk, turn or load it starts. Corridor casts the current scene, so it
 * is valid only while a corridor scene is loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CorridorTests : GameRun
{
    // A game under way with the flashlight in hand, continued in a scene at a corridor cell.
    private void Continue(string scene, string source, int x, int y, Directions facing, bool openingDone = true)
    {
        // floor4_opening set to 4 skips the opening walk; the opening test passes false to run it.
        SaveAt(scene, x, y, facing, source);
        if (openingDone)
            PlayerPrefs.SetInt("floor4_opening", 4);
        ContinueGame(8f);
    }

    private static ECCorridorScene Corridor
    {
        // The cast throws InvalidCastException when the current scene is a room rather than a
        // corridor.
        get { return (ECCorridorScene)GameController.Instance.CurrentScene; }
    }

    /// <summary>
    /// The default 1.2 seconds covers one step or turn. Callers pass longer waits for scene loads
    /// and shorter ones for long runs of steps.
    /// </summary>
    private static void Press(string button, float wait = 1.2f)
    {
        Tap(button);
        Wait(wait);
    }

    [Fact]
    public void LeavingARoomWalkingTurningAndTakingTheStairs()
    {
        Continue("class4f14r", "door1", 0, 0, Directions.Back);
        Press("Exit", 3f);
        Assert.Equal("floor4(Clone)", Corridor.name);
        // Floors are saved from zero: floor4 is stored as 3, and floor3 later reads 2.
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentFloor"));
        Assert.Equal(10, Navigation.Instance.CurrentX);
        Assert.Equal(Directions.Right, Navigation.Instance.CurrentDirection);
        Vector3 start = Corridor.SceneCameraParent.transform.localPosition;

        var moved = Posts("SCENE_CAMERA_MOVED");
        var rotating = Posts("SCENE_CAMERA_ROTATING");
        var rotated = Posts("SCENE_CAMERA_ROTATED");
        // One step moves x from 10 to 11 and the camera 300 units along x, and posts
        // SCENE_CAMERA_MOVED once.
        Press("Move");
        Assert.Equal(11, PlayerPrefs.GetInt("CurrentX"));
        Assert.Equal(start.x + 300f, Corridor.SceneCameraParent.transform.localPosition.x, 1);
        Assert.Single(moved);
        // Two left turns from Right pass through Forward to Left, with one rotating and one
        // rotated post each, which leaves the camera's yaw at 270.
        Press("Left");
        Press("Left");
        Assert.Equal(Directions.Left, Navigation.Instance.CurrentDirection);
        Assert.Equal("Left", PlayerPrefs.GetString("CurrentDirection"));
        Assert.Equal(new object[] { Directions.Forward, Directions.Left }, rotating);
        Assert.Equal(2, rotated.Count);
        Assert.Equal(270f, Corridor.SceneCameraParent.transform.localEulerAngles.y, 1);

        // Ten steps left take x from 11 to 1. The next step takes the stairs down to floor3 at
        // cell 1,2 facing Right.
        for (int i = 0; i < 10; i++)
            Press("Move", 0.4f);
        Assert.Equal(1, Navigation.Instance.CurrentX);
        Press("Move", 8f);
        Assert.Equal("floor3(Clone)", Corridor.name);
        Assert.Equal(2, Navigation.Instance.CurrentFloor);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentX"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentY"));
        Assert.Equal(Directions.Right, Navigation.Instance.CurrentDirection);
    }

    [Fact]
    public void TheRoofTheDarkAndABlockedCell()
    {
        Continue("floor4", "", 38, 3, Directions.Right);
        // Moving off the roof end shows LK_ROOF and leaves x at 38. A right turn to Back and
        // another step also stay at 38,3.
        Press("Move");
        Assert.Equal("LK_ROOF", GUIGroup.Instance.Text.Text.Text);
        Assert.Equal(38, Navigation.Instance.CurrentX);
        Press("Right");
        Press("Move");
        Assert.Equal(38, Navigation.Instance.CurrentX);
        Assert.Equal(3, Navigation.Instance.CurrentY);

        PlayerDatas.Instance.IsFlashLightOn = false;
        // With the flashlight off, a left turn from Back only shows LK_COMMON_02 and the facing
        // stays Back. Screen taps bring LK_COMMON_01 after the wait.
        Press("Left");
        Assert.Equal("LK_COMMON_02", GUIGroup.Instance.Text.Text.Text);
        Assert.Equal(Directions.Back, Navigation.Instance.CurrentDirection);
        Program.Command("down 360 700");
        Program.Command("up");
        Wait(6f);
        Program.Command("down 360 700");
        Program.Command("up");
        Assert.Equal("LK_COMMON_01", GUIGroup.Instance.Text.Text.Text);
    }

    [Fact]
    public void ATapInTheCorridorReachesWhatIsInFrontWithinReach()
    {
        Continue("floor3", "", 3, 2, Directions.Forward);
        // From 3,2 the door is out of reach and the scene stays floor3. From x 4, after moving
        // right and turning back to Forward, the same tap enters the room.
        Tap("Class3f24rDoor");
        Wait(3f);
        Assert.Equal("floor3(Clone)", Corridor.name);

        Press("Right");
        Press("Move");
        Press("Left");
        Tap("Class3f24rDoor");
        Wait(3f);
        Assert.Equal("class3f24r(Clone)", GameController.Instance.CurrentScene.name);
        // A room entered by a tap has an empty source, and leaving it returns to x 4 facing Back.
        Assert.Equal("", Navigation.Instance.CurrentSource);
        Wait(5f);
        Tap("Exit");
        Wait(3f);
        Assert.Equal("floor3(Clone)", Corridor.name);
        Assert.Equal(4, Navigation.Instance.CurrentX);
        Assert.Equal(Directions.Back, Navigation.Instance.CurrentDirection);
    }

    [Fact]
    public void TheOpeningWalkTakesOverTheArrowsUntilItsEnd()
    {
        // Here the opening is not marked done. Leaving the room locks the game and hands the Move
        // button's receiver to the Opening object, so that press does not move the player from x
        // 10.
        Continue("class4f14r", "door1", 0, 0, Directions.Back, false);
        Press("Exit", 4f);
        Assert.True(GameController.Instance.IsLock);
        Button move = GUIGroup.Instance.HUD.ControllerButton.transform.Find("Move").GetComponent<Button>();
        Assert.Equal("Opening", move.Receiver.name);
        Press("Move");
        Assert.Equal(10, Navigation.Instance.CurrentX);
        Wait(7f);
        Assert.False(GameController.Instance.IsLock);

        Press("Left");
        Assert.Equal("LK_EVENTTEXT_OP5", GUIGroup.Instance.Text.Text.Text);
        // Twenty-seven steps take x from 10 to 37, which locks the game again until the opening
        // ends 22 seconds later. Then the flags are set, the button goes back to the HUD and the
        // opening event is gone.
        for (int i = 10; i < 37; i++)
            Press("Move", 0.2f);
        Assert.Equal(37, Navigation.Instance.CurrentX);
        Assert.True(GameController.Instance.IsLock);
        Wait(22f);
        Assert.False(GameController.Instance.IsLock);
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("floor4_opening"));
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("floor4_item_block1"));
        Assert.Equal(37, PlayerPrefs.GetInt("CurrentX"));
        Assert.Same(GUIGroup.Instance.HUD.gameObject, move.Receiver);
        Assert.False(Corridor.GetComponentInChildren<ECOpeningEvent>() != null);

        Press("Right", 2f);
        Tap("Block1");
        Assert.True(ItemManager.Instance.ContainsItem("item_block_1"));
    }

    [Fact]
    public void TheStairsJoinTheFloorsAndARoomLeadsBackToItsDoor()
    {
        StartWithGameData();
        Tap("Save4");
        Wait(7f);
        // Leaving the Save4 room lands on floor3 at x 2. Seven steps left then reach the stairs
        // down to floor2 at x 3.
        Press("Exit", 4f);
        Assert.Equal("floor3(Clone)", Corridor.name);
        Assert.Equal(2, Navigation.Instance.CurrentX);
        Press("Left");
        for (int i = 0; i < 7; i++)
            Press("Move");
        Wait(7f);
        Assert.Equal("floor2(Clone)", Corridor.name);
        Assert.Equal(3, Navigation.Instance.CurrentX);

        Press("Right");
        Tap("ToiletDoor");
        Wait(7f);
        Assert.Equal("toilet2fwl(Clone)", GameController.Instance.CurrentScene.name);
        // Leaving the toilet faces Back. Three steps to the right reach the stairs to floor1 at
        // 28,1.
        Press("Exit", 4f);
        Assert.Equal(Directions.Back, Navigation.Instance.CurrentDirection);
        Press("Right");
        for (int i = 0; i < 3; i++)
            Press("Move");
        Wait(7f);
        Assert.Equal("floor1(Clone)", Corridor.name);
        Assert.Equal(28, Navigation.Instance.CurrentX);
        Assert.Equal(1, Navigation.Instance.CurrentY);
    }

    [Fact]
    public void TheLockedPhotoRoomDoorOpensWithItsKey()
    {
        Continue("floor3", "", 7, 2, Directions.Forward);
        // Without the key, the door shows the lock text and plays the lock sound. With the key
        // held, it sets photoroom_open, uses up the key and lets the entrance load the photoroom.
        Tap("PhotoroomDoor");
        Assert.Equal("LK_COMMON_LOCK", GUIGroup.Instance.Text.Text.Text);
        Assert.Equal("se_door_lock", GameManager.Sound.SEPlayer.clip.name);
        ItemManager.Instance.OnGetItem("item_key_photoroom");
        ItemManager.Instance.CurrentItem = "item_key_photoroom";
        Tap("PhotoroomDoor");
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("photoroom_open"));
        Assert.False(ItemManager.Instance.ContainsItem("item_key_photoroom"));
        Tap("PhotoroomEntrance");
        Wait(3f);
        Assert.Equal("photoroom(Clone)", GameController.Instance.CurrentScene.name);
    }
}
