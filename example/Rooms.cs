// The rooms as their scene prefabs ("scenes/<name>") would hold them: an ECScene with its music and camera, a
// background of a size and an event layer holding the events, each with the collider a tap finds it by.
using UnityEngine;

public static partial class FirstScene
{
    private static Camera sceneCamera;

    private static void Rooms()
    {
        sceneCamera = SceneCamera();

        Transform events;
        Room("class4f14r", "bgm_class", 1440f, 1280f, out events);
        var flashlight = Event<ECItemEvent>("Flashlight", events, 300f, -200f, "class4f14r_item_flashlight2");
        flashlight.ItemID = "item_flashlight2";
        Flag("class4f14r_item_flashlight2", 1);

        CloseUps();
        Pickups();
    }

    // The camera a 2D room makes for itself: one unit a screen pixel, rendering the default layer.
    private static Camera SceneCamera()
    {
        GameObject prefab = Host.Prefab("SceneCamera");
        var camera = prefab.AddComponent<Camera>();
        camera.orthographicSize = Screen.height / 2f;
        camera.cullingMask = 1;
        return camera;
    }

    public static ECScene Room(string name, string music, float width, float height, out Transform events)
    {
        GameObject root = Host.Prefab(name);
        root.transform.position = ScenePosition;
        var scene = root.AddComponent<ECScene>();
        scene.Music = music == null ? null : new AudioClip { name = music };
        scene.SceneCameraPrefab = sceneCamera;
        scene.IsShowExit = true;
        var background = Add<ECBackgroundLayer>("ECBackgroundLayer", root.transform);
        background.Size = new Vector2(width, height);
        background.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        events = Add<ECEventLayer>("ECEventLayer", root.transform).transform;
        Resources.Add("scenes/" + name, root);
        return scene;
    }

    // An event of a room: tapped through its collider, shown while its flag says so.
    public static T Event<T>(string name, Transform parent, float x, float y, string flag, float width = 120f, float height = 120f) where T : ECEvent
    {
        GameObject go = Node(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        Box(go, width, height);
        var e = go.AddComponent<T>();
        e.Flag = flag;
        return e;
    }

    // A flag's starting status, as the flag table holds it.
    public static void Flag(string flag, int status)
    {
        master.flagTable.Datas.Add(new FlagData { Flag = flag, Status = status });
    }
}
