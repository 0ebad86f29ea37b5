// The user interface of the first scene: GUIGroup, its panels and the prefabs it shows, with the fields their code reads.
using UnityEngine;

public static partial class FirstScene
{
    private static void GUI()
    {
        // Root makes GUIGroup inactive and adds it to the roots list, so it wakes only when Build
        // activates every root at its end. The layer is set right away because Node copies its
        // parent's layer onto each new child. That way every node built below carries layer 5, the
        // only layer the UI camera's culling mask (1 << 5) draws.
        GameObject root = Root("GUIGroup");
        root.layer = UILayer;
        var gui = root.AddComponent<GUIGroup>();
        Transform t = root.transform;

        gui.FadeTime = 1f;
        // At z -900 the fade sprite is the child of GUIGroup nearest the UI camera, which stands
        // at z -1000. Its 720 by 1280 box is the same size a blocking panel's Background gets.
        gui.FadeSprite = Sprite<tk2dSprite>("FadeSprite", t, 0f, 0f, -900f);
        Box(gui.FadeSprite.gameObject, 720f, 1280f);
        // Dialogs are parented at z -600. That puts them in front of every panel (z -450 to -50)
        // but behind the debug overlay (-700) and the fade sprite (-900).
        gui.DialogParent = Node("DialogParent", t, 0f, 0f, -600f).transform;
        gui.Advertisment = Add<tk2dSprite>("Advertisment", t, 0f, -610f, -50f).gameObject;

        gui.Startup = Startup(t);
        TitleBackground(gui.Startup);
        gui.HUD = HUD(t);
        gui.Text = Text(t);
        // blocking is false, so the title panel's Background gets no collider. Panel<T> has
        // already set the panel inactive.
        gui.Title = Panel<TitlePanel>("TitlePanel", t, -450f, false);
        gui.Title.Title = Label("Title", gui.Title.Foreground);
        gui.Setting = Setting(t);
        gui.SaveData = SaveData(t);
        gui.Shop = Shop(t);
        gui.Hint = Hint(t);
        gui.Scrap = Scrap(t);
        gui.ScrapDetail = ScrapDetail(t, "ScrapDetailPanel", -320f);
        // The scrap list keeps a reference to the same detail panel instance that is listed in
        // SubPanels below.
        gui.Scrap.Detail = gui.ScrapDetail;
        gui.Mark = Panel<MarkPanel>("MarkPanel", t, -330f);
        gui.Mark.CurrentCount = Label("CurrentCount", gui.Mark.Foreground);
        // Close sends Hide to the mark panel's own object. The setting, save, shop, hint and scrap
        // panels have the same kind of Close button.
        Button("Close", gui.Mark.Foreground, 0f, -300f, gui.Mark.gameObject, "Hide");
        gui.Bag = Bag(t);
        gui.Map = Map(t);
        gui.Detail = Detail(t);
        DebugPanel(t);
        // SubPanels lists ten panels. Startup, HUD, Text, Title and the debug overlay are not
        // among them.
        gui.SubPanels = new[] { gui.Bag.gameObject, gui.Map.gameObject, gui.Shop.gameObject, gui.Hint.gameObject, gui.Scrap.gameObject, gui.ScrapDetail.gameObject, gui.Detail.gameObject, gui.Setting.gameObject, gui.Mark.gameObject, gui.SaveData.gameObject };

        // These five panels are made with Host.Prefab, not Root. They never enter the roots list,
        // so Build's final loop does not activate them.
        gui.AttentionPanelPrefab = Attention();
        gui.OpeningPanelPrefab = Opening();
        gui.EndingPanelPrefab = Ending();
        gui.ItemDetailPanelPrefab = ItemDetail();
        gui.PhonePanelPerfab = Phone();
        // Both dialogs come from Dialog<T>. The gift version differs only by an extra Share
        // button.
        Resources.Add("MessageDialog", Dialog<MessageDialog>("MessageDialog").gameObject);
        Resources.Add("MessageGiftDialog", Dialog<MessageGiftDialog>("MessageGiftDialog").gameObject);
        Resources.Add("share_image", new Texture2D(640, 640) { name = "share_image" });
    }

    // The debug overlay: a corner button shows or hides its tools.
    private static void DebugPanel(Transform parent)
    {
        // The overlay is built hidden like every panel and then switched on at once. Its
        // Foreground is hidden instead, so only the corner toggle at (330, -610) shows at first.
        var panel = Panel<GUIDebugPanel>("GUIDebugPanel", parent, -700f, false);
        panel.gameObject.SetActive(true);
        GameObject p = panel.gameObject;
        Button("DebugToggle", p.transform, 330f, -610f, p, "ShowDebugPanel", 60f, 60f);
        panel.Foreground.gameObject.SetActive(false);
        string[] tools = { "ItemAdd", "AddDiamond", "AddGolden", "Initialize" };
        // The tools stack upward 70 apart: ItemAdd at y -540, AddDiamond -470, AddGolden -400,
        // Initialize -330. Each button sends its own tool name to the panel.
        for (int i = 0; i < tools.Length; i++)
            Button(tools[i], panel.Foreground, 270f, -540f + i * 70f, p, tools[i], 170f, 60f);
    }

    // A panel built as a prefab: outside the scene until the game instantiates it.
    private static T PrefabPanel<T>(string name, bool blocking = true) where T : Panel
    {
        GameObject prefab = Host.Prefab(name);
        // The layer is set before Panel<T> adds Background and Foreground, so both children copy
        // layer 5 from the prefab.
        prefab.layer = UILayer;
        return Panel<T>(prefab, blocking);
    }

    private static StartupPanel Startup(Transform parent)
    {
        var panel = Panel<StartupPanel>("StartupPanel", parent, -100f);
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        Label("Title", f, 0f, 400f, "TITLE");
        panel.CurrentMarkCount = Label("CurrentMarkCount", f, 200f, 560f);
        panel.CurrentCompleteRate = Label("CurrentCompleteRate", f, -200f, 560f);
        // All five main buttons are placed at the origin of ButtonParent. ButtonParent and
        // ContinueButton are kept as fields for the panel's code.
        panel.ButtonParent = Node("Buttons", f, 0f, 0f).transform;
        Button("NewGame", panel.ButtonParent, 0f, 0f, p, "GameStart");
        panel.ContinueButton = Button("Continue", panel.ButtonParent, 0f, 0f, p, "GameContinue").gameObject;
        Button("Setting", panel.ButtonParent, 0f, 0f, p, "Setting");
        Button("Review", panel.ButtonParent, 0f, 0f, p, "Review");
        // The method string is what gets sent to the receiver, so it need not match the button's
        // object name.
        Button("Achievement", panel.ButtonParent, 0f, 0f, p, "Achivment");
        Button("OtherGame1", f, -240f, -500f, p, "jusou_link_1", 100f, 100f);
        Button("OtherGame2", f, -120f, -500f, p, "jusou_link_2", 100f, 100f);
        Button("EdgesApps", f, 0f, -500f, p, "EdgesApps", 100f, 100f);
        Button("ShowSave", f, 300f, 580f, p, "ShowSave", 100f, 100f);
        Transform debug = Node("Debug", f, 0f, -380f).transform;
        string[] debugMethods = { "Save1", "Save2", "Save3", "Save4", "Save5", "AddCoin10", "ResetAll", "PrintCompleteRate" };
        // Integer division lays the debug buttons out four to a row. Columns sit at x -270, -90,
        // 90 and 270, and rows at y 0 and -70. For example, Save5 (i = 4) lands at (-270, -70) and
        // PrintCompleteRate (i = 7) at (270, -70).
        for (int i = 0; i < debugMethods.Length; i++)
            Button(debugMethods[i], debug, -270f + (i % 4) * 180f, -(i / 4) * 70f, p, debugMethods[i], 170f, 60f);
        return panel;
    }

    private static HUDPanel HUD(Transform parent)
    {
        // The HUD does not block and sits at z -50, the farthest back of GUIGroup's panels. The
        // TopLeft and TopRight nodes anchor its button groups.
        var hud = Panel<HUDPanel>("HUDPanel", parent, -50f, false);
        GameObject h = hud.gameObject;
        Transform f = hud.Foreground;
        Transform topLeft = Node("TopLeft", f, -300f, 580f).transform;
        Transform topRight = Node("TopRight", f, 300f, 580f).transform;
        hud.CoinIcon = Node("CoinIcon", topLeft).transform;
        hud.CoinValue = CoinLabel(topLeft, 60f, 0f);
        // Button<T> adds a tk2dSprite to the button's own object, which is why GetComponent finds
        // the sprite kept as BagButton.
        hud.BagButton = Button("Bag", topRight, 0f, 0f, h, "Bag", 100f, 100f).GetComponent<tk2dSprite>();
        hud.MapButton = Button("Map", topRight, -110f, 0f, h, "Map", 100f, 100f).gameObject;
        // MapArrow is a separate prefab, not a child of the HUD.
        hud.MapArrow = SpritePrefab("MapArrow");
        Button("Hint", topRight, -220f, 0f, h, "Hint", 100f, 100f);
        Button("Scrap", topRight, -330f, 0f, h, "Scrap", 100f, 100f);
        Button("Setting", topLeft, 0f, -110f, h, "Setting", 100f, 100f);
        Button("Shop", topLeft, 110f, -110f, h, "Shop", 100f, 100f);
        hud.NewHintIcon = Node("NewHintIcon", topRight, -190f, 30f).gameObject;
        hud.VideoAdsX1 = Button("VideoAdsX1", topLeft, 220f, -110f, h, "Movie", 100f, 100f).gameObject;
        // The two video-ad buttons share one position and the same Movie method. They are kept as
        // separate fields.
        hud.VideoAdsX2 = Button("VideoAdsX2", topLeft, 220f, -110f, h, "Movie", 100f, 100f).gameObject;
        // Button<LightButton> gives the light button its own component type. On and Off are plain
        // children that the button holds.
        var light = Button<LightButton>("Light", f, -300f, -560f, h, "Light", 100f, 100f);
        light.OnSprite = Node("On", light.transform).gameObject;
        light.OffSprite = Node("Off", light.transform).gameObject;
        hud.ExitButton = Button("Exit", f, 300f, -560f, h, "Exit", 100f, 100f).gameObject;
        // Controller is a plain node holding Left, Move and Right. Deactivating the
        // ControllerButton object hides all three together.
        hud.ControllerButton = Node("Controller", f, 0f, -560f).gameObject;
        Button("Left", hud.ControllerButton.transform, -120f, 0f, h, "Left", 100f, 100f);
        Button("Move", hud.ControllerButton.transform, 0f, 0f, h, "Move", 100f, 100f);
        Button("Right", hud.ControllerButton.transform, 120f, 0f, h, "Right", 100f, 100f);
        return hud;
    }

    private static TextPanel Text(Transform parent)
    {
        // The text panel's parts are parented to the panel itself, not to its Foreground.
        var panel = Panel<TextPanel>("TextPanel", parent, -400f, false);
        Transform p = panel.transform;
        // At z -2 the typewriter text lies in front of its Back sprite at -1, as seen from the
        // camera at negative z. Its tk2dTextMesh sits on the same object.
        panel.Text = Add<Typewriter>("Text", p, 0f, -450f, -2f);
        panel.Text.SpriteText = panel.Text.gameObject.AddComponent<tk2dTextMesh>();
        panel.Back = Sprite<tk2dSlicedSprite>("Back", p, 0f, -450f, -1f);
        panel.Left = Node("Left", p, -300f, -350f).transform;
        panel.Right = Node("Right", p, 300f, -350f).transform;
        panel.Face = Sprite<tk2dSprite>("Face", panel.Left);
        // Four face sprite names are given, indexed 0 to 3.
        panel.Faces = new[] { "face_0", "face_1", "face_2", "face_3" };
        return panel;
    }

    private static SettingPanel Setting(Transform parent)
    {
        var panel = Panel<SettingPanel>("SettingPanel", parent, -350f);
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        // Each Off marker is a child node of its toggle button: music, sound and vibration.
        panel.MusicOff = Node("Off", Button("Music", f, 0f, 300f, p, "Music").transform).gameObject;
        panel.SoundOff = Node("Off", Button("Sound", f, 0f, 220f, p, "Sound").transform).gameObject;
        panel.VibrationOff = Node("Off", Button("Vibration", f, 0f, 140f, p, "Vibration").transform).gameObject;
        Button("Share", f, 0f, 60f, p, "Share");
        Button("SaveData", f, 0f, -20f, p, "SaveData");
        Button("SaveCurrentDatas", f, 0f, -100f, p, "SaveCurrentDatas");
        Button("Copyright", f, 0f, -180f, p, "Copyright");
        panel.GoTitleButton = Button("GoTitle", f, 0f, -260f, p, "GoTitle").gameObject;
        Button("Close", f, 0f, -400f, p, "Hide");
        return panel;
    }

    private static SaveDataPanel SaveData(Transform parent)
    {
        var panel = Panel<SaveDataPanel>("SaveDataPanel", parent, -360f);
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        // The button is named NewSave, but the method it sends is NewGame.
        Button("NewSave", f, 0f, 500f, p, "NewGame");
        Button("Close", f, 0f, -560f, p, "Hide");
        panel.ItemParent = Node("Items", f, 0f, 380f).transform;
        panel.ScrollableArea = panel.ItemParent.gameObject.AddComponent<tk2dUIScrollableArea>();
        panel.ContentHeight = 120;

        // Each row's Save, Load and Delete buttons send to the row prefab itself, so every
        // instantiated copy receives its own calls. The buttons sit at x 120, 215 and 310: 90 wide
        // with 5 between them.
        GameObject prefab = Host.Prefab("SaveDataItem");
        prefab.layer = UILayer;
        var item = prefab.AddComponent<SaveDataItem>();
        item.Title = Label("Title", prefab.transform, -150f, 20f);
        item.LastSaveTime = Label("LastSaveTime", prefab.transform, -150f, -20f);
        item.IsUsing = Node("IsUsing", prefab.transform, -320f, 0f).gameObject;
        Button("Save", prefab.transform, 120f, 0f, prefab, "SaveGameData", 90f, 80f);
        Button("Load", prefab.transform, 215f, 0f, prefab, "LoadGameData", 90f, 80f);
        Button("Delete", prefab.transform, 310f, 0f, prefab, "DeleteGameData", 90f, 80f);
        panel.SaveDataItemPrefab = item;
        return panel;
    }

    private static ShopPanel Shop(Transform parent)
    {
        var panel = Panel<ShopPanel>("ShopPanel", parent, -310f);
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        panel.CoinLabel = CoinLabel(f, 0f, 500f);
        panel.TimeText = Label("TimeText", f, 0f, 400f);
        panel.MovieLabel = Label("MovieLabel", f, 0f, 340f);
        panel.MovieButton = Button("Movie", f, 0f, 400f, p, "Movie").gameObject;
        panel.UntiyAdsX1 = Node("UntiyAdsX1", f, 100f, 400f).gameObject;
        panel.UntiyAdsX2 = Node("UntiyAdsX2", f, 100f, 400f).gameObject;
        string[] products = { "coin5", "coin16", "coin23", "coin31", "coin70", "removeads" };
        for (int i = 0; i < products.Length; i++)
            Button("Buy_" + products[i], f, 0f, 240f - i * 90f, p, "Buy").Tag = new ScriptableObject { name = products[i] };
        Button("Close", f, 0f, -500f, p, "Hide");
        return panel;
    }

    // A coin balance label bound to PlayerDatas.Coin.
    private static tk2dTextMesh CoinLabel(Transform parent, float x, float y)
    {
        var binder = Add<LabelBinder>("Coin", parent, x, y);
        // SourceTag matches the tag Build gives the PlayerDatas root.
        binder.SourceTag = "PlayerDatas";
        binder.Format = "x{0}";
        // The tk2dTextMesh returned here is the one that the HUD, shop and hint panels keep as
        // their coin label.
        return binder.GetComponent<tk2dTextMesh>();
    }

    private static HintPanel Hint(Transform parent)
    {
        var panel = Panel<HintPanel>("HintPanel", parent, -300f);
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        panel.CoinLabel = CoinLabel(f, 0f, 560f);
        panel.HintParent = Node("Hints", f, 0f, 420f).transform;
        panel.ScrollableArea = panel.HintParent.gameObject.AddComponent<tk2dUIScrollableArea>();
        panel.MovieLabel = Label("MovieLabel", f, 0f, -440f);
        // The Movie button is kept by its tk2dSprite, which Button<T> added. The movie icon is
        // then parented to that button.
        panel.MovieButton = Button("Movie", f, 0f, -500f, p, "ShowMovie").GetComponent<tk2dSprite>();
        panel.MovieIcon = Sprite<tk2dSprite>("MovieIcon", panel.MovieButton.transform);
        Button("Shop", f, 200f, -500f, p, "ShowShop");
        Button("Close", f, -200f, -500f, p, "Hide");

        // The hint detail is nested in the hint panel at local z -20, in front of it. Hiding the
        // hint panel therefore hides the detail too.
        panel.Detail = Panel<HintDetailPanel>("HintDetailPanel", p.transform, -20f);
        panel.Detail.Title = Label("Title", panel.Detail.Foreground, 0f, 300f);
        panel.Detail.Content = Label("Content", panel.Detail.Foreground);
        Button("Close", panel.Detail.Foreground, 0f, -400f, panel.Detail.gameObject, "Hide");

        // With a null receiver, PrefabButton makes the prefab its own receiver, so each hint row
        // sends ShowHint to itself. Scrap rows instead send ShowNote to the scrap panel.
        var item = PrefabButton<HintItem>("HintItem", 600f, 90f, null, "ShowHint");
        GameObject prefab = item.gameObject;
        item.Title = Label("Title", prefab.transform, -200f, 0f);
        item.Price = Label("Price", prefab.transform, 200f, 0f);
        item.Lock = Node("Lock", prefab.transform, 250f, 0f).gameObject;
        item.UnLock = Node("UnLock", prefab.transform, 250f, 0f).gameObject;
        item.Coin = Node("Coin", prefab.transform, 160f, 0f).gameObject;
        panel.HintItemPrefab = item;
        return panel;
    }

    private static ScrapPanel Scrap(Transform parent)
    {
        var panel = Panel<ScrapPanel>("ScrapPanel", parent, -300f);
        Transform f = panel.Foreground;
        panel.ItemParent = Node("Items", f, 0f, 420f).transform;
        panel.ScrollableArea = panel.ItemParent.gameObject.AddComponent<tk2dUIScrollableArea>();
        // The love mark is a Sprite object made directly and given only a name.
        panel.LoveMark = new Sprite { name = "lovemark" };
        Button("Close", f, 0f, -500f, panel.gameObject, "Hide");

        var item = PrefabButton<ScrapItem>("ScrapItem", 600f, 90f, panel.gameObject, "ShowNote");
        item.Title = Label("Title", item.transform);
        panel.ScrapItemPrefab = item;
        return panel;
    }

    private static ScrapDetailPanel ScrapDetail(Transform parent, string name, float z)
    {
        var panel = Panel<ScrapDetailPanel>(name, parent, z);
        Transform f = panel.Foreground;
        panel.Title = Label("Title", f, 0f, 500f);
        panel.ContentParent = Node("Content", f, 0f, 400f).transform;
        // At z 5 under the panel, BackgroundParent lies between the Foreground (0) and the
        // blocking Background (10).
        panel.BackgroundParent = Node("Back", panel.transform, 0f, 0f, 5f).transform;
        panel.ScrollableArea = panel.ContentParent.gameObject.AddComponent<tk2dUIScrollableArea>();
        Button("Close", f, 0f, -500f, panel.gameObject, "Hide");

        GameObject prefab = Host.Prefab("ScrapContent");
        prefab.layer = UILayer;
        var content = prefab.AddComponent<ScrapContent>();
        // The text mesh sits on the prefab's root object, alongside ScrapContent.
        content.Content = prefab.AddComponent<tk2dTextMesh>();
        panel.ScrapContentPrefab = content;
        return panel;
    }

    private static AttentionPanel Attention()
    {
        var panel = PrefabPanel<AttentionPanel>("AttentionPanel");
        Label("Notice", panel.Foreground, 0f, 0f, "ATTENTION");
        // PrefabPanel blocks by default, so the Background already has a full-screen box. Adding a
        // Button there makes a tap anywhere on it send Close.
        var tap = panel.Background.gameObject.AddComponent<Button>();
        tap.Receiver = panel.gameObject;
        tap.Method = "Close";
        return panel;
    }

    private static T Dialog<T>(string name) where T : Panel
    {
        var panel = PrefabPanel<T>(name);
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        // The background and the Yes, No and OK buttons all send the same OnButtonClick to the
        // dialog.
        var background = panel.Background.gameObject.AddComponent<Button>();
        background.Receiver = p;
        background.Method = "OnButtonClick";
        var message = Label("Message", f, 0f, 80f);
        GameObject yes = Button("Yes", f, -120f, -80f, p, "OnButtonClick").gameObject;
        GameObject no = Button("No", f, 120f, -80f, p, "OnButtonClick").gameObject;
        GameObject ok = Button("OK", f, 0f, -80f, p, "OnButtonClick").gameObject;
        // Pattern matching picks the concrete type. A T that is neither type gets its controls
        // built but none of its fields set.
        if (panel is MessageDialog dialog)
        {
            dialog.Message = message;
            dialog.Yes = yes;
            dialog.No = no;
            dialog.OK = ok;
        }
        else if (panel is MessageGiftDialog gift)
        {
            gift.Message = message;
            gift.Yes = yes;
            gift.No = no;
            gift.OK = ok;
            Button("Share", f, 0f, -180f, p, "Share");
        }
        return panel;
    }

    private static OpeningPanel Opening()
    {
        var panel = PrefabPanel<OpeningPanel>("OpeningPanel");
        panel.ScrollContent = Node("ScrollContent", panel.Foreground).gameObject;
        Label("Story", panel.ScrollContent.transform, 0f, 0f, "OPENING");
        panel.Logo = Sprite<tk2dSprite>("Logo", panel.Foreground);
        // The fade sprite sits at z -5 directly under the panel, in front of the Foreground at 0.
        panel.Fade = Sprite<tk2dSprite>("Fade", panel.transform, 0f, 0f, -5f);
        return panel;
    }

    private static EndingPanel Ending()
    {
        var panel = PrefabPanel<EndingPanel>("EndingPanel");
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        panel.ScrollArea = Node("ScrollArea", f).gameObject;
        panel.ScrollText = Label("ScrollText", panel.ScrollArea.transform);
        panel.CompleteRate = Label("CompleteRate", f, 0f, 500f);
        panel.Background1 = Node("Background1", panel.Background).gameObject;
        panel.Background2 = Node("Background2", panel.Background).gameObject;
        // Each of the two background layers gets a fade sprite 1 unit in front of it, inside the
        // Background at z 10.
        panel.Background1Fade = Sprite<tk2dSprite>("Fade", panel.Background1.transform, 0f, 0f, -1f);
        panel.Background2Fade = Sprite<tk2dSprite>("Fade", panel.Background2.transform, 0f, 0f, -1f);
        panel.BackButton = Button("Back", f, 0f, -560f, p, "GoTitle");
        panel.ButtonText = Label("Text", panel.BackButton.transform);
        panel.FireObject = Node("Fire", f).gameObject;
        // The ending panel carries its own AudioSource, separate from the SoundManager's players.
        panel.BGMPlayer = p.AddComponent<AudioSource>();
        panel.JusouBackground = Add<MeshRenderer>("JusouBackground", panel.Background, 0f, 0f, -2f);
        panel.JusouDialog = Node("JusouDialog", f, 0f, 0f, -10f).gameObject;
        Button("Jusou1", panel.JusouDialog.transform, -150f, 0f, p, "GoJusou1");
        Button("Jusou2", panel.JusouDialog.transform, 150f, 0f, p, "GoJusou2");
        Button("GoTitle", panel.JusouDialog.transform, 0f, -150f, p, "GoTitle");
        // Node builds active objects, so the jusou background and dialog are switched off only
        // after their children exist.
        panel.JusouBackground.gameObject.SetActive(false);
        panel.JusouDialog.SetActive(false);
        Button("Share", f, 200f, -560f, p, "Share");
        return panel;
    }

    private static ItemDetailPanel ItemDetail()
    {
        var panel = PrefabPanel<ItemDetailPanel>("ItemDetailPanel");
        // A tap on the blocking Background sends Hide to the item detail panel.
        var close = panel.Background.gameObject.AddComponent<Button>();
        close.Receiver = panel.gameObject;
        close.Method = "Hide";
        panel.Image = Add<MeshRenderer>("Image", panel.Foreground, 0f, 100f);
        // A MeshRenderer draws only the mesh in a MeshFilter on the same object, so the image gets
        // one.
        panel.Image.gameObject.AddComponent<MeshFilter>();
        panel.Title = Label("Title", panel.Foreground, 0f, -150f);
        panel.Descript = Label("Descript", panel.Foreground, 0f, -250f);
        // The same prefab is both GUIGroup's ItemDetailPanelPrefab and a resource registered under
        // ItemDetailPanel.
        Resources.Add("ItemDetailPanel", panel.gameObject);
        return panel;
    }
}
