// The first scene as the Unity scene would hold it, built in code: the host's data, with only the fields the game's code reads.
// Objects are built inactive and woken together at the end, as a scene load deserializes everything before the first Awake.
using System;
using UnityEngine;

public static partial class FirstScene
{
    public const int UILayer = 5;

    // The user interface lives around the origin, seen by the UI camera one pixel a unit; the room prefabs stand far to the side.
    public static readonly Vector3 ScenePosition = new Vector3(10000f, 0f, 0f);

    public static void Build()
    {
        GameObject data = Root("PlayerDatas");
        data.tag = "PlayerDatas";
        data.AddComponent<PlayerDatas>();

        GameObject manager = Root("GameManager");
        var game = manager.AddComponent<GameManager>();
        game.SoundManager = Sound(manager.transform);
        game.DisplayManager = Node("Display", manager.transform).AddComponent<DisplayManager>();
        game.DisplayManager.UICamera = UICamera(game.DisplayManager.transform);

        master = Root("MasterDatas").AddComponent<MasterDatas>();
        master.Fill();
        Root("Navigation").AddComponent<Navigation>();
        Root("FlagManager").AddComponent<FlagManager>();
        Root("ItemManager").AddComponent<ItemManager>();
        Root("DustbinController").AddComponent<DustbinController>();
        Root("MemoryWarningReciever").AddComponent<MemoryWarningReciever>();
        GameObject purchase = Root("PurchaseReceiver");
        purchase.AddComponent<PurchaseReceiver>().purchaseManager = purchase.AddComponent<PurchaseManager>();

        GameObject effects = Root("EffectController");
        effects.layer = UILayer;
        effects.transform.position = new Vector3(0f, 0f, -800f);
        var effect = effects.AddComponent<EffectController>();
        effect.TouchEffectPrefab = SpritePrefab("TouchEffect");
        effect.CoinEffectPrefab = CoinEffect();

        GameObject controller = Root("GameController");
        var gameController = controller.AddComponent<GameController>();
        gameController.intervalHealer = controller.AddComponent<IntervalHealer>();
        gameController.SceneParent = Node("SceneParent", null, ScenePosition.x, ScenePosition.y).transform;

        GUI();
        Rooms();
        Horror();

        foreach (GameObject root in roots)
            root.SetActive(true);
        roots.Clear();
    }

    private static MasterDatas master;

    private static readonly System.Collections.Generic.List<GameObject> roots = new System.Collections.Generic.List<GameObject>();

    // A scene object built inactive, woken with the others at the end of Build.
    private static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    public static GameObject Node(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.layer = parent.gameObject.layer;
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) where T : Component
    {
        return Node(name, parent, x, y, z).AddComponent<T>();
    }

    public static tk2dTextMesh Label(string name, Transform parent, float x = 0f, float y = 0f, string text = "")
    {
        var label = Add<tk2dTextMesh>(name, parent, x, y);
        label.text = text;
        return label;
    }

    public static T Sprite<T>(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) where T : tk2dBaseSprite
    {
        return Add<T>(name, parent, x, y, z);
    }

    public static BoxCollider2D Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    // A button of the interface: a sprite with a collider sending Method to Receiver when tapped.
    public static T Button<T>(string name, Transform parent, float x, float y, GameObject receiver, string method, float width = 160f, float height = 60f) where T : Button
    {
        GameObject go = Node(name, parent, x, y);
        go.AddComponent<tk2dSprite>();
        Box(go, width, height);
        var button = go.AddComponent<T>();
        button.Receiver = receiver;
        button.Method = method;
        return button;
    }

    public static Button Button(string name, Transform parent, float x, float y, GameObject receiver, string method, float width = 160f, float height = 60f)
    {
        return Button<Button>(name, parent, x, y, receiver, method, width, height);
    }

    // A panel with its Foreground and a Background that takes the taps behind it; hidden until shown.
    public static T Panel<T>(string name, Transform parent, float z, bool blocking = true) where T : Panel
    {
        GameObject go = Node(name, parent, 0f, 0f, z);
        go.SetActive(false);
        return Panel<T>(go, blocking);
    }

    private static T Panel<T>(GameObject go, bool blocking) where T : Panel
    {
        var panel = go.AddComponent<T>();
        panel.Background = Node("Background", go.transform, 0f, 0f, 10f).transform;
        if (blocking)
            Box(panel.Background.gameObject, 720f, 1280f);
        panel.Foreground = Node("Foreground", go.transform).transform;
        return panel;
    }

    // A button built as a prefab, which the game instantiates into a list.
    public static T PrefabButton<T>(string name, float width, float height, GameObject receiver, string method) where T : Button
    {
        GameObject prefab = Host.Prefab(name);
        prefab.layer = UILayer;
        prefab.AddComponent<tk2dSprite>();
        Box(prefab, width, height);
        var button = prefab.AddComponent<T>();
        button.Receiver = receiver ?? prefab;
        button.Method = method;
        return button;
    }

    private static Camera UICamera(Transform parent)
    {
        var camera = Add<Camera>("UICamera", parent, 0f, 0f, -1000f);
        camera.gameObject.layer = UILayer;
        camera.orthographicSize = Screen.height / 2f;
        camera.cullingMask = 1 << UILayer;
        camera.depth = 10f;
        return camera;
    }

    // Missing sounds are blank placeholders named after Sounds and Musics.
    private static SoundManager Sound(Transform parent)
    {
        var sound = Add<SoundManager>("Sound", parent);
        sound.BGMPlayer = sound.gameObject.AddComponent<AudioSource>();
        sound.BGMPlayer.loop = true;
        sound.SEPlayer = sound.gameObject.AddComponent<AudioSource>();
        sound.LoopSEPlayer = sound.gameObject.AddComponent<AudioSource>();
        var clips = new System.Collections.Generic.List<AudioClip>();
        foreach (string name in Enum.GetNames(typeof(Sounds)))
            clips.Add(new AudioClip { name = name });
        foreach (string name in Enum.GetNames(typeof(Musics)))
        {
            clips.Add(new AudioClip { name = name });
            Resources.Add("bgm/" + name, clips[clips.Count - 1]);
        }
        sound.Clips = clips.ToArray();
        return sound;
    }

    // A blank sprite of the interface, built as a prefab.
    private static GameObject SpritePrefab(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.layer = UILayer;
        prefab.AddComponent<tk2dSprite>();
        return prefab;
    }

    private static CoinCountEffect CoinEffect()
    {
        GameObject prefab = Host.Prefab("CoinCountEffect");
        prefab.layer = UILayer;
        var effect = prefab.AddComponent<CoinCountEffect>();
        effect.Count = Label("Count", prefab.transform);
        Resources.Add("CoinCountEffect", prefab);
        return effect;
    }
}
