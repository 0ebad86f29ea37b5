// The horror productions the generator picks from, and the scenes of the B1 ending sequence: the host's data.
using System.Collections.Generic;
using UnityEngine;

public static partial class FirstScene
{
    private static void Horror()
    {
        var generator = Root("HorrorGenerator").AddComponent<HorrorGenerator>();
        generator.NextProduceTime = 10f;
        Resources.Add("horror/HorrorFade", Fade().gameObject);
        Resources.Add("horror/ECGhostShakeBag", Host.Prefab("ECGhostShakeBag").AddComponent<ECGhostShakeBag>().gameObject);
        Resources.Add("horror/EC3DSceneCameraRotating", Hair().gameObject);
        Resources.Add("horror/ECCorridorGhostCome", GhostCome().gameObject);
        Resources.Add("horror/ECMouseEmitter", Mice().gameObject);
        generator.Productions = new[]
        {
            Production(HorrorProductionTypes.Ghost2DSceneSlide, "horror/HorrorFade", 30, "class4f14r(Clone)"),
            Production(HorrorProductionTypes.GhostScreenTap, "horror/HorrorFade", 60),
            Production(HorrorProductionTypes.GhostShakeBag, "horror/ECGhostShakeBag", 50),
            Production(HorrorProductionTypes.Ghost2DLayerClose, "horror/HorrorFade", 40),
            Production(HorrorProductionTypes.Ghost3DCameraRotating, "horror/EC3DSceneCameraRotating", 20),
            Production(HorrorProductionTypes.Ghost3DCameraRotating, "horror/ECCorridorGhostCome", 20),
            Production(HorrorProductionTypes.Ghost3DCameraRotating, "horror/ECMouseEmitter", 20)
        };
    }

    private static HorrorProductionData Production(HorrorProductionTypes type, string prefab, int rate, params string[] ignoreScenes)
    {
        return new HorrorProductionData { Type = type, Prefab = prefab, ProduceRate = rate, IgnoreScenes = new List<string>(ignoreScenes) };
    }

    // A ghost fading in before the room's camera.
    private static HorrorFade Fade()
    {
        GameObject prefab = Host.Prefab("HorrorFade");
        prefab.transform.position = ScenePosition + new Vector3(0f, 0f, -300f);
        var fade = prefab.AddComponent<HorrorFade>();
        fade.Content = Add<SpriteRenderer>("Ghost", prefab.transform).gameObject;
        return fade;
    }

    // Hair rising before the corridor's camera as it turns.
    private static EC3DSceneCameraRotating Hair()
    {
        GameObject prefab = Host.Prefab("EC3DSceneCameraRotating");
        var hair = prefab.AddComponent<EC3DSceneCameraRotating>();
        hair.Hair = Add<SpriteRenderer>("Hair", prefab.transform).gameObject;
        hair.Hair.SetActive(false);
        return hair;
    }

    // A ghost down the corridor rushing at the camera: a prefab, or a part of a corridor.
    private static ECCorridorGhostCome GhostCome(Transform parent = null)
    {
        GameObject prefab = parent == null ? Host.Prefab("ECCorridorGhostCome") : Node("RayGhost", parent);
        if (parent == null)
            prefab.transform.position = ScenePosition + new Vector3(0f, 160f, 900f);
        var ghost = prefab.AddComponent<ECCorridorGhostCome>();
        ghost.Content = Add<SpriteRenderer>("Ghost", prefab.transform).gameObject;
        return ghost;
    }

    // Ghost mice running past, once the secret photo is found.
    private static ECMouseEmitter Mice()
    {
        GameObject prefab = Host.Prefab("ECMouseEmitter");
        prefab.transform.position = ScenePosition;
        var emitter = prefab.AddComponent<ECMouseEmitter>();
        emitter.Direction = new Vector3(300f, 0f, 0f);
        emitter.EmitCount = 3;
        GameObject mouse = Host.Prefab("ECGhostMouse");
        emitter.MousePrefab = mouse.AddComponent<ECGhostMouse>();
        emitter.MousePrefab.Lift = 2f;
        emitter.MousePrefab.anim = mouse.AddComponent<Animation>();
        return emitter;
    }

    // A ghost in a corridor, rushing at the camera once the camera's ray finds it.
    private static void RayGhost(Transform events, Vector3 position)
    {
        GameObject go = GhostCome(events).gameObject;
        go.transform.localPosition = position;
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(200f, 300f, 200f);
    }

    // The basement: the door down from the first floor's stairs ("b1door2" once Ohno's photo is found with the four
    // blocks held), whose way down opens once the photo room's picture has been looked at; a corridor where the girl
    // waits and the blocks open the way to the well, the room where she is found (both cameras carry a light
    // controller), and the wells, where Saeko's close-up leads to the good or, once the secret photo is found, the
    // secret ending.
    private static void Basement()
    {
        Transform events;
        foreach (string name in new[] { "b1door", "b1door2" })
        {
            Room(name, "bgm_basement", 1440f, 1280f, out events);
            var down = Event<ECNavigationGotoEvent>("Down", events, 0f, 0f, "b1_door_goto_floorb1", 300f, 500f);
            down.Source = "floorb1";
            down.NeedFlags = new List<string> { "b1_door_not_looked_photo" };
            Way(name, "", "floor1", 28, 4, Directions.Left);
            Way(name, "floorb1", "floorb1", 0, 2, Directions.Right);
        }

        var b1 = Corridor("floorb1", "b1_map", out events);
        b1.SceneCameraPrefab = LightCamera("B1Camera", corridorCamera.gameObject);
        Event3D<ECEndingOtoishi>("Otoishi", events, "floorb1", 0, 2, Directions.Right, "b1_start").GetComponent<BoxCollider>().enabled = false;
        Flag("b1_start", 1);
        Event3D<ECItemEvent>("Block5", events, "floorb1", 0, 2, Directions.Right, "b1_item_block_5").ItemID = "item_block_5";

        Event3D<ECDetailEvent>("Blocks", events, "floorb1", 2, 2, Directions.Forward, "b1_tetris").ECDetailEventDataPrefabs = new ECDetailEventData[] { Blocks() };
        Flag("b1_tetris", 1);
        var well = Event3D<ECGotoWellEvent>("WellPath", events, "floorb1", 1, 2, Directions.Forward, "b1_goto_well");
        well.SourceObject = well.gameObject;

        foreach (string name in new[] { "well", "well2" })
        {
            Room(name, "bgm_well", 1440f, 1280f, out events).IsShowExit = false;
            Opens("Saeko", events, 0f, 0f, "None", Well());
            Add<ECWellSaekoEnding>("WellEnding", events.parent).Ending = name == "well" ? 3 : 4;
        }

        var room = Room("floorb12", "bgm_basement", 1440f, 1280f, out events);
        room.IsShowExit = false;
        room.SceneCameraPrefab = LightCamera("B1RoomCamera", sceneCamera.gameObject);
        var corpse = Event<ECEndingOtoishi2D>("Corpse", events, 0f, 200f, "b1_door_otoishi_dead", 1f, 1f);
        corpse.Corpse = corpse.gameObject.AddComponent<Animation>();
        Flag("b1_door_otoishi_dead", 1);
        Event<ECScrapEvent>("Memo", events, 200f, -300f, "b1_scrap_otodead").ScrapFlag = "LK_SCRAP_OTODEAD";
        Flag("b1_scrap_otodead", 1);
        master.scrapTable.Datas.Add(new ScrapData { ID = "LK_SCRAP_OTODEAD" });
    }

    // A camera like another, with the light it switches and the dark mask it shows instead.
    private static Camera LightCamera(string name, GameObject like)
    {
        GameObject prefab = Host.Prefab(name);
        var camera = prefab.AddComponent<Camera>();
        var source = like.GetComponent<Camera>();
        camera.orthographic = source.orthographic;
        camera.orthographicSize = source.orthographicSize;
        camera.cullingMask = source.cullingMask;
        prefab.AddComponent<Animation>();
        var light = prefab.AddComponent<LightController>();
        light.LightObject = Add<Light>("Flashlight", prefab.transform).gameObject;
        light.MaskObject = Node("Mask", prefab.transform, 0f, 0f, 10f);
        Box(light.MaskObject, 720f, 1280f);
        Add<tk2dSprite>("Dark", light.MaskObject.transform);
        return camera;
    }
}
