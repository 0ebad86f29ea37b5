/*
 * Drives the game through saved scenes and checks that scripted scares, sounds and screens play
 * out, using the simulated time, taps and drags that GameRun provides. Enter saves a game at a
 * scene and cell, starts it at the title, records every posted text event, then taps Continue and
 * waits. Each test then moves time forward with Wait or Host.Frame, or switches scenes with Quick.
 * It then asserts on flags, input locks, audio sources and whether named objects are active. Said
 * reads the texts list that Enter fills, so it is only usable after Enter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AtmosphereTests : GameRun
{
    /// <summary>
    /// Holds the text events posted since Enter subscribed; it stays null in tests that never call
    /// Enter, and Said would then throw.
    /// </summary>
    private List<object> texts;

    // A game under way, continued in a scene (at a corridor cell), once its title has come and gone.
    private void Enter(string scene, int x = 0, int y = 0, Directions facing = Directions.Forward)
    {
        // SaveAt must come before StartWithGameData, whose restart reads the saved data back.
        SaveAt(scene, x, y, facing);
        StartWithGameData();
        // Subscribes after StartWithGameData because its Restart clears all observers, and before
        // Continue so texts posted as the scene opens are caught.
        texts = Posts("MSG_TEXT_EVENT");
        Tap("Continue");
        Wait(7f);
    }

    private bool Said(string key)
    {
        // A key matches only when an entire posted object's ToString equals it exactly.
        return texts.Any(t => t.ToString() == key);
    }

    private static GameObject Find(string name)
    {
        // Includes inactive objects, so tests can check activeSelf on hidden ones; First throws
        // when no name matches, failing the test, and with duplicate names the first found wins.
        return GameController.Instance.CurrentScene.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    private static int Flag(string flag)
    {
        return FlagManager.Instance.GetFlagStatus(flag);
    }

    /// <summary>
    /// Presses, moves through the midpoint, then releases: Drag(700, 100) sends down 700 600, move
    /// 400 600, move 100 600, up, with the midpoint using integer division.
    /// </summary>
    private static void Drag(int fromX, int toX, int y = 600)
    {
        Program.Command("down " + fromX + " " + y);
        Program.Command("move " + (fromX + toX) / 2 + " " + y);
        Program.Command("move " + toX + " " + y);
        Program.Command("up");
    }

    private static void Quick(string scene)
    {
        // The single frame lets the new scene start before the caller asserts on it.
        GameController.Instance.GoToSceneQuick(scene, "");
        Host.Frame();
    }

    [Fact]
    public void LookingBackInTheClassroomBringsTheGhostThenTheFlowerAndTheFace()
    {
        Enter("class2f33r");
        AudioSource loop = GameManager.Sound.LoopSEPlayer;
        Assert.Equal("se_ghost_appearance", loop.clip.name);
        Assert.True(loop.isPlaying);
        Assert.False(Find("Flower").activeSelf);
        SpriteRenderer ghost = Find("Ghost").GetComponent<SpriteRenderer>();
        Assert.Equal(0f, ghost.color.a);

        // Dragging one way leaves input free; only dragging back toward the start locks it for the
        // scare.
        Drag(700, 100);
        Assert.False(GameController.Instance.IsLock);
        Drag(100, 600);
        Assert.True(GameController.Instance.IsLock);
        Wait(1.6f);
        // Compared to one decimal place, so small easing leftovers still pass.
        Assert.Equal(-200f, GameController.Instance.CurrentScene.SceneCamera.transform.localPosition.x, 1);
        Assert.Equal(1f, ghost.color.a, 2);
        Wait(5f);
        Assert.False(loop.isPlaying);
        Assert.Equal(4, Flag("class2f33r_horror"));
        Assert.False(GameController.Instance.IsLock);

        Assert.True(Find("Flower").activeSelf);
        Tap("Flower");
        Assert.True(Find("Misa").activeSelf);
        // The 6.1 seconds of waiting must outlast Misa's appearance; the flags below are checked
        // only once she is hidden.
        Wait(6.1f);
        Assert.False(Find("Misa").activeSelf);
        Assert.Equal(2, Flag("class2f33r_flower"));
        Assert.Equal(1, Flag("class2f33r_calender"));
        Assert.Equal(1, Flag("class2f33_check"));
        Wait(1.1f);
        Assert.True(Find("Face").activeSelf);
        Assert.True(GameController.Instance.IsLock);
        Assert.Contains("[Device] Vibrate", Output);
        Wait(4f);
        Assert.Equal(4, Flag("class2f33_check"));
        Assert.False(GameController.Instance.IsLock);
    }

    [Fact]
    public void TheInfirmaryGirlTakesTheScreenAndLeavesTheThirdBlock()
    {
        Enter("infirmary");
        Assert.True(GameController.Instance.IsLockEvent);
        Assert.False(GUIGroup.Instance.HUD.gameObject.activeSelf);
        Assert.True(Find("Girl").transform.GetChild(0).gameObject.activeSelf);
        Wait(18f);
        Assert.Equal(1, Flag("infirmary_block_3"));
        Assert.Equal(4, Flag("infirmary_horror_girl"));
        Assert.True(GUIGroup.Instance.HUD.gameObject.activeSelf);
        Assert.False(GameController.Instance.IsLock);
        Assert.False(GameController.Instance.IsLockEvent);
    }

    [Fact]
    public void TheArtroomWakesTheBabyWhoseCryingLeadsToTheToiletScares()
    {
        Enter("artroom");
        // Taps Picture0 through Picture3; the lock is expected only after all four.
        for (int i = 0; i < 4; i++)
            Tap("Picture" + i);
        Assert.True(GameController.Instance.IsLock);
        Wait(11f);
        Assert.Equal(1, Flag("artroom_naomidiary"));
        Assert.Equal(4, Flag("artroom_check_picture"));
        Assert.False(GameController.Instance.IsLock);

        Tap("Diary");
        Wait(0.2f);
        Assert.True(Said("LK_ARTROOM_NAOMI_1"));
        Wait(8f);
        Assert.True(Said("LK_ARTROOM_NAOMI_2"));
        Assert.Equal(1, Flag("toilet_blood_toilet"));
        Assert.Equal(2, Flag("hint_10"));
        Assert.Equal(4, Flag("check_artroom_scrap"));
        // The first baby sound source is kept across the scene changes below, and its volume is
        // checked in each place: 0, then about 0.4, then 1.
        AudioSource crying = Object.FindObjectsOfType<ECBabySoundEvent>()[0].BabySound;
        Assert.True(crying.isPlaying);

        Quick("toilet2fwlc");
        Assert.Equal(0f, crying.volume);
        Assert.True(Said("LK_TOILET2FWLC_IN"));
        // The cell is set before LoadScene so floor2 opens at cell 1,1 rather than where Quick
        // would leave it.
        Navigation.Instance.CurrentX = 1;
        Navigation.Instance.CurrentY = 1;
        GameController.Instance.LoadScene("floor2", "");
        Host.Frame();
        Assert.Equal(0.4f, crying.volume, 1);
        Quick("toilet2fwlr");
        GameObject shock = Find("Shock");
        // Runs at most 300 frames, stopping as soon as Shock turns on.
        for (int i = 0; i < 10 * 30 && !shock.activeSelf; i++)
            Host.Frame();
        Assert.True(shock.activeSelf);
        Assert.Contains("[Device] Vibrate", Output);
        Wait(3.1f);
        Assert.False(shock.activeSelf);

        Quick("toilet2fwl");
        Assert.Equal(1f, crying.volume);
        Assert.True(GameController.Instance.IsLock);
        Assert.Equal(4, Flag("baby_sound"));
        Wait(2.1f);
        Assert.Equal(1, Flag("love_mark_14"));
        Assert.Equal(4, Flag("toilet_horror_baby"));
        Assert.True(Find("Naomi").activeSelf);
        Wait(4.1f);
        Assert.Equal(1, Flag("toilet_item_block4"));
        Assert.Equal(4, Flag("toilet_horror_naomi"));
        Assert.False(GameController.Instance.IsLock);
    }

    [Fact]
    public void TheEntrancePhotoCallsOhnoAndTheHandShowsOncePerRun()
    {
        // A static field outlives earlier tests in the process, so it is reset before entering to
        // let the hand show in this run.
        ECEntranceHand.IsECEntranceHandShowed = false;
        Enter("entrance");
        Assert.True(GameController.Instance.IsLock);
        Wait(6f);
        Assert.Equal(400f, GameController.Instance.CurrentScene.SceneCamera.transform.localPosition.x, 1);
        Assert.Equal(1, Flag("ohno_phone"));
        Assert.Equal(4, Flag("entrance_photo"));
        Assert.False(GameController.Instance.IsLock);

        // Counts the first entry plus 30 quick re-entries; exactly one of the 31 may show the
        // hand.
        int shown = Find("Hand").transform.GetChild(0).gameObject.activeSelf ? 1 : 0;
        for (int i = 0; i < 30; i++)
        {
            Quick("entrance");
            shown += Find("Hand").transform.GetChild(0).gameObject.activeSelf ? 1 : 0;
        }
        Assert.Equal(1, shown);

        Transform face = Find("Face3").transform;
        Vector3 rest = face.localPosition;
        float farthest = 0f;
        // Watches 180 frames for the largest drift of Face3 from where it started.
        for (int i = 0; i < 180; i++)
        {
            Host.Frame();
            farthest = Mathf.Max(farthest, Vector3.Distance(face.localPosition, rest));
        }
        Assert.True(farthest > 0f);
        Assert.True(Find("Face0").GetComponent<MeshRenderer>().material.GetFloat("_TimeX") > 1f);
    }

    [Fact]
    public void ThePhotoCheckTellsOfOhnoOrOtoishiOrEndsTheGame()
    {
        // Preferences set before Enter are saved by StartWithGameData and read back when the game
        // restarts.
        PlayerPrefs.SetInt("LK_SCRAP_ONOPHOTO", 1);
        PlayerPrefs.SetInt("check_photo", 1);
        PlayerPrefs.SetInt("toilet_horror_naomi", 1);
        Enter("photoroom2");
        Wait(3f);
        Assert.True(Said("LK_PHOTOROOM2_PHTO_OHNO_2"));
        Assert.Equal(1, Flag("check_photo"));
        Assert.Equal(1, Flag("toilet_item_block4"));
        Assert.Equal(4, Flag("toilet_horror_naomi"));
        Assert.False(GameController.Instance.IsLock);

        // Second case: the scrap flag cleared and all four blocks held.
        FlagManager.Instance.SetFlagStatus("LK_SCRAP_ONOPHOTO", 0);
        for (int i = 1; i <= 4; i++)
            ItemManager.Instance.OnGetItem("item_block_" + i);
        Quick("photoroom2");
        Wait(9f);
        Assert.True(Said("LK_PHOTOROOM2_PHTO_OTOISHI_1"));
        Assert.Equal(4, Flag("b1_door_not_looked_photo"));
        Assert.Equal(1, Flag("b1_door_looked_photo"));
        Assert.False(GameController.Instance.IsLock);

        // Third case: block 4 removed, which leads to the ending panel with no scene left loaded.
        ItemManager.Instance.Remove("item_block_4");
        Quick("photoroom2");
        Wait(10f);
        Assert.True(Said("LK_PHOTOROOM2_OTOISHI_LAST_1"));
        Assert.True(Find("Otoishi").activeSelf);
        Assert.False(GUIGroup.Instance.HUD.gameObject.activeSelf);
        Wait(17f);
        Assert.Equal(0, GameController.Instance.SceneParent.childCount);
        Assert.NotNull(Shown<EndingPanel>());
        Assert.Equal(2, Flag("clear_bad_end1"));
    }

    [Fact]
    public void GhostsWaitAlongTheFourthFloorAndTheLightsNearTheCameraFlicker()
    {
        // Entered first without the generator flag, when no waiting ghosts may exist.
        PlayerPrefs.SetInt("floor4_opening", 4);
        Enter("floor4", 20, 3, Directions.Right);
        Assert.Empty(Object.FindObjectsOfType<ECCorridorGhostWaitYou>());

        FlagManager.Instance.SetFlagStatus("floor4_ghost_generator", 1);
        Quick("floor4");
        ECCorridorGhostWaitYou[] ghosts = Object.FindObjectsOfType<ECCorridorGhostWaitYou>();
        // Each ghost must lie inside a band along the corridor and at least 600 units from every
        // other; the pairwise check runs over both orders of each pair.
        Assert.InRange(ghosts.Length, 1, 8);
        foreach (ECCorridorGhostWaitYou ghost in ghosts)
        {
            Vector3 p = ghost.transform.localPosition;
            Assert.True(Mathf.Abs(p.x) <= 6000f && Mathf.Abs(p.y) <= 50f && Mathf.Abs(p.z) <= 100f);
            Assert.All(ghosts, other => Assert.True(other == ghost || Vector3.Distance(other.transform.localPosition, p) >= 600f));
        }

        ECCorridorLightEffect[] effects = GameController.Instance.CurrentScene.transform.Find("ECBackgroundLayer/4f_map/lights").GetComponentsInChildren<ECCorridorLightEffect>(true);
        var lit = new bool[effects.Length];
        var haunted = new bool[effects.Length];
        // Runs 1830 frames and ORs in whether each light or ghost object was ever active.
        for (int frame = 0; frame < 61 * 30; frame++)
        {
            Host.Frame();
            for (int i = 0; i < effects.Length; i++)
            {
                lit[i] |= effects[i].LightObject.activeSelf;
                haunted[i] |= effects[i].GhostObject.activeSelf;
            }
        }
        // Array equality also requires exactly three light effects: the first two lit at some
        // point, the third never.
        Assert.Equal(new[] { true, true, false }, lit);
        Assert.False(haunted[2]);
    }

    [Fact]
    public void OhnosNoteOnTheFirstFloorTellsOfSaeko()
    {
        Enter("floor1", 20, 4, Directions.Back);
        // Subscribed after Enter, so the exact-list check means the note posts one scrap and
        // nothing else.
        var scraps = Posts("MSG_GET_SCRAP");
        Tap("OnoNote");
        Assert.Equal(new object[] { "LK_SCRAP_ONOMEMO_SAEKO" }, scraps);
        Assert.False(Find("Paper").activeSelf);
        Assert.True(GameController.Instance.IsLock);
        Assert.True(Said("LK_CORRIDOR_OTO_SAEKO"));
        Wait(3.1f);
        Assert.Equal(2, Flag("hint_04"));
        Assert.Equal(1, Flag("LK_SCRAP_ONOMEMO_SAEKO"));
        Assert.Equal(4, Flag("floor1_ono_note"));
        Assert.False(GameController.Instance.IsLock);
    }

    [Fact]
    public void TheSchoolsSoundsFollowTheCameraAndTheScene()
    {
        Enter("floor2", 1, 1, Directions.Right);
        AudioSource radio = Find("Radio").GetComponent<AudioSource>();
        // The starting volume is the reference that should drop as the camera moves away.
        float near = radio.volume;
        Tap("Move");
        Wait(1.2f);
        Tap("Move");
        Wait(1.2f);
        Assert.True(radio.volume > 0f && radio.volume < near);
        // Volume must drop to 0 within a frame of disabling sound; sound is re-enabled so the
        // later checks can hear anything.
        PlayerDatas.Instance.IsEnableSound = false;
        Host.Frame();
        Assert.Equal(0f, radio.volume);
        PlayerDatas.Instance.IsEnableSound = true;

        Transform rat = Find("Rat").transform;
        Vector3 start = rat.position;
        Wait(20f);
        Assert.NotEqual(start, rat.position);
        // The rat must wander but stay within 600 units of the scene's x position.
        Assert.InRange(rat.position.x, FirstScene.ScenePosition.x - 600f, FirstScene.ScenePosition.x + 600f);

        AudioSource se = GameManager.Sound.SEPlayer;
        // Clearing the clip shows whether any corridor sound starts during the long wait; in the
        // toilet scene none should.
        se.clip = null;
        Wait(300f);
        Assert.StartsWith("se_corridor_0", se.clip.name);
        Quick("toilet2fwlc");
        se.clip = null;
        Wait(300f);
        Assert.Null(se.clip);
    }

    [Fact]
    public void TheTitleBackgroundChangesAndFollowsTheFingerWhileTheLogoFaceFlashes()
    {
        // Stays at the title, so texts is never filled here.
        StartWithGameData();
        StartupBackground background = GUIGroup.Instance.Startup.GetComponentInChildren<StartupBackground>();
        Material photo = background.Renderer.material;
        string first = photo.mainTexture.name;
        Assert.StartsWith("title_school", first);
        LogoFace logo = GUIGroup.Instance.Startup.GetComponentInChildren<LogoFace>();
        // Polls up to 900 frames for the ghost face to turn on.
        for (int i = 0; i < 30 * 30 && !logo.GhostShader.gameObject.activeSelf; i++)
            Host.Frame();
        Material face = logo.GhostShader.GetComponent<MeshRenderer>().material;
        Assert.StartsWith("logo_face", face.mainTexture.name);
        Wait(0.2f);
        // The face's alpha is 0.7 at 0.2 seconds and back to 0 by 0.8 seconds.
        Assert.Equal(0.7f, face.GetColor("_Color").a, 2);
        Wait(0.6f);
        Assert.Equal(0f, face.GetColor("_Color").a, 2);
        Wait(9f);
        Assert.StartsWith("title_school", photo.mainTexture.name);
        Assert.NotEqual(first, photo.mainTexture.name);

        // A 200-unit drag to the left at y 1000 should move the title camera to x 200.
        Drag(500, 300, 1000);
        Assert.Equal(200f, background.SceneCamera.transform.localPosition.x, 1);
    }

    [Fact]
    public void AShownItemCardTintsItsPlainMeshesWithTheFade()
    {
        Enter("class4f14r");
        Tap("Flashlight");
        // The card's material is taken while it is shown so its fade can be read after closing.
        Material image = Shown<ItemDetailPanel>().Image.material;
        Wait(0.5f);
        Assert.Equal(1f, image.GetColor("_Color").a);
        Tap("Background");
        Wait(1f);
        Assert.Equal(0f, image.GetColor("_Color").a);
    }

    [Fact]
    public void TheLayersAScenePrefabHoldsStayPinnedToItsOrigin()
    {
        Enter("class2f33r");
        string[] pinned = { "ECGameLayer", "ECForegroundLayer", "ECCollisions", "ECCollision", "ECEventData", "ECMusics", "ECBackgroundLayer" };
        // Append returns a new sequence, so ECEventLayer is moved too but excluded from the zero
        // check below.
        foreach (string name in pinned.Append("ECEventLayer"))
            Find(name).transform.localPosition = new Vector3(5f, 5f, 5f);
        Host.Frame();
        foreach (string name in pinned)
            Assert.Equal(Vector3.zero, Find(name).transform.localPosition);
        // ECEventLayer rests at (0, 0, -10) instead of at the origin.
        Assert.Equal(Vector3.back * 10f, Find("ECEventLayer").transform.localPosition);
    }
}
