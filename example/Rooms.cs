// The rooms and corridors as their scene prefabs ("scenes/<name>") would hold them: an ECScene with its music and
// camera, a background and an event layer holding the events, each with the collider a tap finds it by; the floor
// grids and the ways between the scenes, as the master tables hold them.
using System.Collections.Generic;
using UnityEngine;

public static partial class FirstScene
{
    /// <summary>
    /// Side of one corridor cell; CellPosition, Event3D, the corridor lights and the ray distance
    /// all scale from it.
    /// </summary>
    private const float Cell = 300f;

    /// <summary>
    /// Set by Rooms before any scene is built: Scene stores the camera as each scene's
    /// SceneCameraPrefab, so a Room or Corridor made before then would carry null.
    /// </summary>
    private static Camera sceneCamera;
    private static Camera corridorCamera;

    /// <summary>
    /// Builds the cameras first, then Floors, whose grids CellPosition reads, then the 2D rooms;
    /// Pickups comes after the cameras because it builds its room through Room and so needs
    /// sceneCamera.
    /// </summary>
    private static void Rooms()
    {
        sceneCamera = SceneCamera();
        corridorCamera = CorridorCamera();
        Floors();

        Transform events;
        Room("class4f14r", "bgm_class", 1440f, 1280f, out events);
        Event<ECItemEvent>("Flashlight", events, 300f, -200f, "class4f14r_item_flashlight2").ItemID = "item_flashlight2";
        Flag("class4f14r_item_flashlight2", 1);
        // When class4f14r_item_flashlight2 reaches status 4, clear_class4f14r_item_flashlight2
        // takes status 2.
        Trigger("class4f14r_item_flashlight2", 4, "clear_class4f14r_item_flashlight2", 2);
        Event<ECTextEvent>("Blackboard", events, -400f, 250f, "None", 500f, 200f).TextKey = "LK_EVENTTEXT_OP3";
        // Three ways out of class4f14r, for sources door1, the empty default and door2, all land
        // on floor4 cell (10, 3) facing Right, where the Opening event sits.
        Way("class4f14r", "door1", "floor4", 10, 3, Directions.Right);
        Way("class4f14r", "", "floor4", 10, 3, Directions.Right);
        Way("class4f14r", "door2", "floor4", 10, 3, Directions.Right);

        Room("class3f24r", "bgm_class", 1440f, 1280f, out events);
        // The graffiti needs item_boarderaser, the item of the Eraser placed in this same room
        // below.
        var graffiti = Event<ECGraffitiEvent>("Graffiti", events, -300f, 200f, "class3f24r_white", 300f, 200f);
        graffiti.NeedItem = "item_boarderaser";
        graffiti.Decay = 0.5f;
        graffiti.Text = "LK_COMMON_LOCK";
        graffiti.Sound = new AudioClip { name = "se_boarderaser" };
        Flag("class3f24r_white", 1);
        Event<ECItemEvent>("Eraser", events, 400f, -300f, "class3f24r_item_boarderaser").ItemID = "item_boarderaser";
        Flag("class3f24r_item_boarderaser", 1);
        // A 1 by 1 box at the room's centre; NeedFlags holds the eraser's pickup flag.
        var scare = Event<ECCheckStaffRoomScrap>("Scare", events, 0f, 0f, "check_staffroom_photo_scrap", 1f, 1f);
        scare.NeedFlags = new List<string> { "class3f24r_item_boarderaser" };
        var timed = Event<ECTimeEvent>("Clock", events, 600f, 400f, "class3f23r_horror");
        timed.Delay = 5f;
        Flag("class3f23r_horror", 1);
        Event<ECCustomizeEvent>("AfterClock", events, 600f, 200f, "class3f23r_letter").NeedFlags = new List<string> { "class3f23r_horror" };
        Event<ECLightSwitchEvent>("Switch", events, -600f, 0f, "power_of_broom_on", 80f, 120f).Count = 2;
        Flag("power_of_broom_on", 1);
        // LockerClosed and LockerOpen share one spot and size, each naming its own flag in Normals
        // and the other's in Selects; only the closed flag gets a starting row, at status 2.
        var locker = Event<ECToggleEvent>("LockerClosed", events, 0f, -300f, "staffroom_drawer_close", 200f, 300f);
        locker.Normals = new[] { "staffroom_drawer_close" };
        locker.Selects = new[] { "staffroom_drawer_open" };
        Flag("staffroom_drawer_close", 2);
        var open = Event<ECToggleEvent>("LockerOpen", events, 0f, -300f, "staffroom_drawer_open", 200f, 300f);
        open.Normals = new[] { "staffroom_drawer_open" };
        open.Selects = new[] { "staffroom_drawer_close" };
        var sink = Event<ECWaterEvent>("Sink", events, 300f, 300f, "None");
        sink.Water = Add<ParticleSystem>("Water", sink.transform);
        var loader = Event<ECPerfabLoaderEvent>("Shelf", events, -300f, -300f, "None");
        loader.Prefab = Host.Prefab("Books");
        Event<ECTouchEvent>("Ghost", events, 500f, 0f, "ghost_obj_01").Round = 1;
        // Padlock needs item_key_desk, the ItemID of the DeskKey event below, which itself names
        // item_magnet as its NeedItem.
        var padlock = Event<ECTouchEvent>("Padlock", events, -600f, -300f, "chemicalroom_lock_close");
        padlock.NeedItem = "item_key_desk";
        padlock.OverItem = true;
        padlock.CompleteHidden = true;
        Flag("chemicalroom_lock_close", 1);
        var key = Event<ECItemEvent>("DeskKey", events, 600f, -300f, "chemicalroom_item_key_desk");
        key.ItemID = "item_key_desk";
        key.NeedItem = "item_magnet";
        key.Text = "LK_COMMON_LOCK";
        Flag("chemicalroom_item_key_desk", 1);
        // Name and Source point at class4f14r's door2 row recorded above, the row for leaving
        // class4f14r after entering it from door2.
        var backDoor = Event<ECGotoEvent>("BackDoor", events, -650f, 400f, "None", 120f, 300f);
        backDoor.Name = "class4f14r";
        backDoor.Source = "door2";
        Flag("ghost_obj_01", 1);
        // This way out lands on floor3 cell (4, 2) facing Back, the cell of Class3f24rDoor, which
        // faces Forward.
        Way("class3f24r", "", "floor3", 4, 2, Directions.Back);

        CloseUps();
        Pickups();
        Atmosphere();
    }

    // The camera a 2D room makes for itself: one unit a screen pixel, rendering the default layer.
    private static Camera SceneCamera()
    {
        GameObject prefab = Host.Prefab("SceneCamera");
        var camera = prefab.AddComponent<Camera>();
        // An orthographic size is half the view's height in world units, so a 1280-pixel-high
        // screen gives 640 and one unit covers one pixel.
        camera.orthographicSize = Screen.height / 2f;
        // Mask 1 is layer 0 alone; the corridor camera uses the same mask, so Program's tap picks
        // between the two cameras only by whether they are enabled and by depth.
        camera.cullingMask = 1;
        return camera;
    }

    // The corridor's camera: a perspective view carrying the flashlight and the stairs animations.
    private static Camera CorridorCamera()
    {
        GameObject prefab = Host.Prefab("CorridorCamera");
        var camera = prefab.AddComponent<Camera>();
        camera.orthographic = false;
        camera.cullingMask = 1;
        prefab.AddComponent<Animation>();
        Add<Light>("Flashlight", prefab.transform);
        var ray = prefab.AddComponent<HorrorProductionRay>();
        ray.Distance = 2 * Cell;
        ray.CastLayer = 1;
        return camera;
    }

    // A 2D room, with the phone that rings in it now and then.
    public static ECScene Room(string name, string music, float width, float height, out Transform events)
    {
        // Every 2D room gets this Phone event, with Flag "None", in its event layer.
        ECScene room = Scene<ECScene>(name, music, sceneCamera, width, height, out events);
        Add<ECPhoneEvent>("Phone", events).Flag = "None";
        return room;
    }

    private static T Scene<T>(string name, string music, Camera camera, float width, float height, out Transform events) where T : ECScene
    {
        GameObject root = Host.Prefab(name);
        root.transform.position = ScenePosition;
        var scene = root.AddComponent<T>();
        // A null music name leaves Music null rather than making a clip.
        scene.Music = music == null ? null : new AudioClip { name = music };
        scene.SceneCameraPrefab = camera;
        scene.IsShowExit = true;
        var background = Add<ECBackgroundLayer>("ECBackgroundLayer", root.transform);
        background.Size = new Vector2(width, height);
        background.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        events = Add<ECEventLayer>("ECEventLayer", root.transform).transform;
        // Registered as "scenes/<name>"; the out parameter gives callers the ECEventLayer
        // transform their events must be parented to.
        Resources.Add("scenes/" + name, root);
        return scene;
    }

    // An event of a room: tapped through its collider, shown while its flag says so.
    public static T Event<T>(string name, Transform parent, float x, float y, string flag, float width = 120f, float height = 120f) where T : ECEvent
    {
        GameObject go = Node(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        // Program.Tap looks up colliders by GameObject name and skips disabled ones, so the name
        // given here is what a tap uses.
        Box(go, width, height);
        var e = go.AddComponent<T>();
        e.Flag = flag;
        return e;
    }

    // A flag's starting status, as the flag table holds it.
    public static void Flag(string flag, int status)
    {
        // Appends without checking for an existing row, so calling this twice for one flag leaves
        // two rows.
        master.flagTable.Datas.Add(new FlagData { Flag = flag, Status = status });
    }

    // A trigger row: once flag reaches status, target takes targetStatus.
    public static void Trigger(string flag, int status, string target, int targetStatus)
    {
        List<TriggerData> rows;
        // Rows are grouped by flag, so several triggers on one flag collect in the same list.
        if (!master.triggerTable.Datas.TryGetValue(flag, out rows))
            master.triggerTable.Datas[flag] = rows = new List<TriggerData>();
        rows.Add(new TriggerData { Flag = flag, Status = status, TargetFlag = target, TargetStatus = targetStatus });
    }

    // A way out of a scene, as the navigation table holds it: from the source it was entered by, to a scene and a corridor cell.
    public static void Way(string scene, string source, string to, int x, int y, Directions direction, string nextSource = "")
    {
        List<NavigationData> ways;
        if (!master.navigationTable.Datas.TryGetValue(scene, out ways))
            master.navigationTable.Datas[scene] = ways = new List<NavigationData>();
        ways.Add(new NavigationData { From = scene, To = to, Source = source, X = x, Y = y, Direction = direction, Source2 = nextSource });
    }

    // The corridor grids by floor (floor1 to floor4, then floorb1): '#' blocked, '.' walkable, 'U' stairs up, 'D' stairs down, 'R' the roof.
    private static void Floors()
    {
        // Grids are added in the order floor1, floor2, floor3, floor4, floorb1; CellPosition maps
        // a floor name to its index by that same order, so the two lists must change together.
        master.floorTable.Datas.Add(Grid(
            "##############################",
            "#............................U",
            "#.###########################",
            "#.###########################",
            "#............................D",
            "##############################"));
        master.floorTable.Datas.Add(Grid("#####", "D...U", "#####"));
        master.floorTable.Datas.Add(Grid(
            "##########",
            "##########",
            "U........D",
            "##########",
            "##########"));
        master.floorTable.Datas.Add(Grid(
            "########################################",
            "########################################",
            "########################################",
            "D......................................R",
            "########################################",
            "########################################",
            "########################################"));
        master.floorTable.Datas.Add(Grid(
            "##########",
            "##########",
            "........##",
            "##########",
            "##########"));

        // The corridors come after every grid is in the table, since Event3D and Door place events
        // through CellPosition.
        Transform events;
        Corridor("floor4", "4f_map", out events);
        // Example on floor4's 40 by 7 grid: CellPosition(10, 3) gives x = 3000 - 6000 + 150 =
        // -2850 and z = -900 + 1050 - 150 = 0; facing Right then adds 150 to x and 10 to z.
        var opening = Event3D<ECOpeningEvent>("Opening", events, "floor4", 10, 3, Directions.Right, "floor4_opening");
        // With its collider disabled, Program.Tap, which skips disabled boxes, cannot reach the
        // Opening by name.
        opening.GetComponent<BoxCollider>().enabled = false;
        opening.LeftHorror = new Sprite { name = "horror_left" };
        opening.BackHorror = new Sprite { name = "horror_back" };
        opening.EyeHorror = new Sprite { name = "horror_eye" };
        opening.GhostMaterial = new Material((Shader)null) { name = "ghost" };
        Flag("floor4_opening", 1);
        Door("Class4f14rDoor", events, "floor4", 10, 3, Directions.Forward, "class4f14r");
        Door("Class4f13rDoor", events, "floor4", 14, 3, Directions.Forward, "class4f13r");
        // Block1 and News share cell (37, 3), one facing Back and one Forward, so their boxes sit
        // on opposite sides of it.
        var block = Event3D<ECItemEvent>("Block1", events, "floor4", 37, 3, Directions.Back, "floor4_item_block1");
        block.ItemID = "item_block_1";
        var news = Event3D<ECFloor4ScrapEvent>("News", events, "floor4", 37, 3, Directions.Forward, "floor4_news");
        news.ScrapFlag = "LK_SCRAP_FLOOR4_NEWS";
        Node("Paper", news.transform);
        master.scrapTable.Datas.Add(new ScrapData { ID = "LK_SCRAP_FLOOR4_NEWS" });
        Way("floor4", "139", "floor3", 1, 2, Directions.Right);

        Corridor("floor3", "3f_map", out events);
        Door("Class3f24rDoor", events, "floor3", 4, 2, Directions.Forward, "class3f24r");
        var photoDoor = Event3D<ECPhotoDoorEvent>("PhotoroomDoor", events, "floor3", 7, 2, Directions.Forward, "photoroom_close");
        photoDoor.NeedItem = "item_key_photoroom";
        photoDoor.OverItem = true;
        Flag("photoroom_close", 1);
        // PhotoroomEntrance shares PhotoroomDoor's cell and facing; Door gives it "None", replaced
        // here by photoroom_open, which, unlike photoroom_close, gets no starting row.
        Door("PhotoroomEntrance", events, "floor3", 7, 2, Directions.Forward, "photoroom").Flag = "photoroom_open";
        Door("Class3f22rDoor", events, "floor3", 2, 2, Directions.Forward, "class3f22r");
        Way("floor3", "128", "floor4", 1, 3, Directions.Right);
        Way("floor3", "829", "floor2", 3, 1, Directions.Left);
        Way("photoroom", "", "floor3", 7, 2, Directions.Back);
        Way("class3f22r", "", "floor3", 2, 2, Directions.Back);
        Way("class3f22r", "door2", "floor3", 2, 2, Directions.Back);

        Corridor("floor1", "1f_map", out events);
        Door("EntranceDoor", events, "floor1", 2, 4, Directions.Forward, "entrance");
        Door("InfirmaryDoor", events, "floor1", 3, 4, Directions.Forward, "infirmary");
        Way("floor1", "2818", "floor2", 1, 1, Directions.Right);
        Way("floor1", "2849", "b1door", 28, 4, Directions.Left);
        RayGhost(events, CellPosition("floor1", 24, 6));
        Basement();
    }

    private static FloorData Grid(params string[] rows)
    {
        // Width comes from the first row alone; a shorter row leaves its remaining cells at 0, the
        // same value as '#'.
        var floor = new FloorData { GridX = rows[0].Length, GridY = rows.Length, Grid = new int[rows[0].Length * rows.Length] };
        for (int y = 0; y < rows.Length; y++)
        {
            for (int x = 0; x < rows[y].Length; x++)
                floor.Grid[y * floor.GridX + x] = "#.".IndexOf(rows[y][x]) >= 0 ? "#.".IndexOf(rows[y][x]) : rows[y][x] == 'U' ? 8 : rows[y][x] == 'D' ? 9 : 18;
        }
        return floor;
    }

    // A corridor: the grid's scene, with its map and the lights along it.
    private static ECCorridorScene Corridor(string name, string map, out Transform events)
    {
        // Corridors pass width and height 0 to the background, and IsShowExit, set true by Scene,
        // is turned back off.
        var corridor = Scene<ECCorridorScene>(name, "bgm_corridor", corridorCamera, 0f, 0f, out events);
        corridor.IsShowController = true;
        corridor.IsShowExit = false;
        // The search includes inactive children; the lights hang under a node named after the map,
        // such as "4f_map", under the background layer.
        Transform lights = Node("lights", Node(map, corridor.GetComponentInChildren<ECBackgroundLayer>(true).transform).transform).transform;
        for (int i = 0; i < 3; i++)
            Add<Light>("light" + i, lights, i * 3 * Cell, 300f);
        return corridor;
    }

    // The middle of a corridor cell, in the corridor's own space, as ECCorridorScene places its camera.
    private static Vector3 CellPosition(string floor, int x, int y)
    {
        // A floor name not in this list gives index -1, which the table's indexer rejects with an
        // exception.
        FloorData data = master.floorTable.Datas[System.Array.IndexOf(new[] { "floor1", "floor2", "floor3", "floor4", "floorb1" }, floor)];
        // Cell x counts from the grid's left edge and y from its top row, with the grid centred on
        // the origin and y running toward -z.
        return new Vector3(x * Cell - data.GridX * Cell / 2f + Cell / 2f, 160f, -y * Cell + data.GridY * Cell / 2f - Cell / 2f);
    }

    // An event of a corridor: a box just beyond a cell's side, touched from that cell while facing it.
    public static T Event3D<T>(string name, Transform parent, string floor, int x, int y, Directions facing, string flag) where T : ECEvent
    {
        // Any facing other than Forward, Back or Left is treated as Right.
        Vector3 ahead = facing == Directions.Forward ? Vector3.forward : facing == Directions.Back ? Vector3.back : facing == Directions.Left ? Vector3.left : Vector3.right;
        GameObject go = Node(name, parent);
        // Half a cell ahead puts the box on the cell's edge; subtracting Vector3.back adds 10
        // toward +z whatever the facing, so a Back-facing box ends up 140 behind the centre, not
        // 150.
        go.transform.localPosition = CellPosition(floor, x, y) + ahead * (Cell / 2f) - Vector3.back * 10f;
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(200f, 300f, 200f);
        var check = go.AddComponent<CheckNavigation>();
        check.X = x;
        check.Y = y;
        check.Direction = facing;
        var e = go.AddComponent<T>();
        e.Flag = flag;
        return e;
    }

    // A door from a corridor cell into a room; the way back out of the room leads to the same cell, facing away.
    private static ECNavigationGotoEvent Door(string name, Transform parent, string floor, int x, int y, Directions facing, string room)
    {
        var door = Event3D<ECNavigationGotoEvent>(name, parent, floor, x, y, facing, "None");
        door.Source = room;
        // The corridor gets a way whose Source and To are both the room's name, at the door's own
        // cell and facing.
        Way(floor, room, room, x, y, facing);
        return door;
    }
}
