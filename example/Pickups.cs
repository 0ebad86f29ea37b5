// The bag and the map panels, the phone call, and the room holding the things to pick up: coins, love marks, scraps.
using UnityEngine;

public static partial class FirstScene
{
    /// <summary>
    /// Builds room class4f13r, then the item textures and item table rows the bag reads; every
    /// event flag here other than "None" gets a starting row in the flag table further down.
    /// </summary>
    private static void Pickups()
    {
        // class4f13r: a line on the blackboard, a coin, two love marks (one only shows in the dark), a letter in a
        // corner too dark to search without the flashlight, and the phone that rings now and then.
        Transform events;
        // Room also adds the Phone event and hands back the ECEventLayer transform that every
        // event below is parented to.
        Room("class4f13r", "bgm_class", 1440f, 1280f, out events);
        Event<ECTextEvent>("Blackboard", events, 0f, 350f, "None", 400f, 120f).TextKey = "LK_CLASS4F13R_BOARD";
        Event<ECCoinEvent>("Coin02", events, -250f, 150f, "coin_02").Coin = 1;
        Event<ECMarkEvent>("LoveMark", events, 250f, 150f, "love_mark_16").Type = "mark";
        // ScrapFlag is the same ID as the scrap table row added further down, so the two have to
        // change together.
        Event<ECScrapEvent>("Letter", events, -200f, -250f, "class4f13r_letter").ScrapFlag = "LK_SCRAP_CLASS4F13R_LETTER";

        var lights = Add<LightController>("Lights", events);
        lights.LightObject = Node("Beam", lights.transform).gameObject;
        // The Dark mask sits at the Letter's own point, (-200, -250), with a 300 by 250 box
        // against the Letter's default 120 by 120, so it covers the Letter entirely.
        lights.MaskObject = Event<ECLightMaskEvent>("Dark", events, -200f, -250f, "None", 300f, 250f).gameObject;
        // Mask and Letter share x and y, so this five-unit shift along -z is all that separates
        // the two in depth.
        lights.MaskObject.transform.localPosition += Vector3.back * 5f;

        var silverlight = Add<ECSilverlightEvent>("Silverlight", events, 200f, -250f);
        silverlight.Flag = "None";
        Node("Glow", silverlight.transform).AddComponent<SpriteRenderer>();
        // SilverMark shares the Silverlight's point, (200, -250), and holds it through its
        // Silverlight field; the Silverlight has Flag "None" and so needs no flag table row.
        var mark = Event<ECMarkEvent>("SilverMark", events, 200f, -250f, "love_mark_17");
        mark.Type = "mark";
        mark.Silverlight = silverlight;

        // Status 1 is the starting status for each of the four pickups; the events with flag
        // "None" get no row.
        Flag("coin_02", 1);
        Flag("love_mark_16", 1);
        Flag("love_mark_17", 1);
        Flag("class4f13r_letter", 1);
        master.scrapTable.Datas.Add(new ScrapData { ID = "LK_SCRAP_CLASS4F13R_LETTER" });
        master.scrapTable.Datas.Add(new ScrapData { ID = "LK_SCRAP_AIAIKASA" });
        // Leaving by the empty default source lands on floor4 cell (14, 3) facing Right, the cell
        // whose Class4f13rDoor leads in here.
        Way("class4f13r", "", "floor4", 14, 3, Directions.Right);

        // The items the scripts name: the card and button textures (blank), and the item table's rows.
        string[] items =
        {
            "item_bar", "item_block_1", "item_block_2", "item_block_3", "item_block_4", "item_block_5", "item_boarderaser",
            "item_calender", "item_cat", "item_driver", "item_envelope", "item_flashlight2", "item_ingashi", "item_ingashi2",
            "item_key_desk", "item_key_photoroom", "item_key_switchboard", "item_magnet", "item_speed", "item_speed2", "item_stalkerphoto"
        };
        // Each ID becomes a blank 256 by 256 texture under "items/<id>", the path BagPanel loads a
        // button's picture from, plus an item table row.
        foreach (string item in items)
        {
            Resources.Add("items/" + item, new Texture2D(256, 256) { name = item });
            // Only item_calender is Smart, so BagPanel shows it through the SmartItems entry named
            // item_calender rather than through Image.
            master.itemTable.Datas[item] = new ItemData { ItemID = item, Smart = item == "item_calender" };
        }
    }

    /// <summary>
    /// Builds the bag panel and its ItemButton prefab; OnPanelShowing clones that prefab once per
    /// held item, so nothing is placed under ItemParent at build time.
    /// </summary>
    private static BagPanel Bag(Transform parent)
    {
        var panel = Panel<BagPanel>("BagPanel", parent, -300f);
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        // Buttons are laid out from this point: with Columns 4 and Space 140, the fifth item (i =
        // 4) sits at (0, -140) under it, starting the second row.
        panel.ItemParent = Node("Items", f, -210f, 450f).transform;
        panel.Image = ItemView<ItemImage>("ItemImage", f);
        // The GameObject name must equal the item ID, because BagPanel.ShowItem matches
        // smartItem.name against the item in hand.
        panel.SmartItems = new[] { ItemView<ECSmartItem>("item_calender", f) };
        panel.SmartItems[0].Foreground = Add<ECSmartItemFore>("Fore", panel.SmartItems[0].transform);
        panel.SmartItems[0].Background = Add<ECSmartItemBack>("Back", panel.SmartItems[0].transform, 0f, 0f, 5f);
        // Its back, a touch event in the scene itself: the strings and lists Unity would deserialize empty are set here.
        var back = Event<ECTouchEvent>("CalenderBack", panel.SmartItems[0].Background.transform, 0f, 0f, "item_calender_b", 200f, 200f);
        back.NeedItem = "";
        back.NeedFlags = new System.Collections.Generic.List<string>();
        back.CompleteHidden = true;
        Button("Close", f, 0f, -500f, p, "Hide");

        // The "Select" message reaches BagPanel.Select, which marks only the tapped clone Selected
        // and puts its Name in hand.
        var button = PrefabButton<ItemButton>("ItemButton", 120f, 120f, p, "Select");
        GameObject prefab = button.gameObject;
        button.Sprite = Add<MeshRenderer>("Sprite", prefab.transform, 0f, 0f, -1f);
        button.Focus = Node("Focus", prefab.transform).gameObject;
        panel.ItemButtonPrefab = button;
        return panel;
    }

    // How the bag shows the item in hand: its picture, name and description.
    private static T ItemView<T>(string name, Transform parent) where T : ItemImage
    {
        // Views start inactive; ShowItem activates Image for ordinary items and the matching
        // SmartItems entry for Smart ones, so the two never show together.
        var view = Add<T>(name, parent, 0f, -100f);
        view.gameObject.SetActive(false);
        view.Image = Add<MeshRenderer>("Image", view.transform, 0f, 50f);
        view.Text = Label("Name", view.transform, 0f, -150f);
        view.Desc = Label("Desc", view.transform, 0f, -230f);
        return view;
    }

    private static MapPanel Map(Transform parent)
    {
        var panel = Panel<MapPanel>("MapPanel", parent, -300f);
        GameObject p = panel.gameObject;
        Transform f = panel.Foreground;
        panel.GridSize = 40;
        panel.Space = 0;
        panel.MapObjectsParent = Node("Maps", f).gameObject;
        panel.MapObjects = new GameObject[5];
        panel.MapButtons = new tk2dBaseSprite[4];
        for (int i = 0; i < panel.MapObjects.Length; i++)
        {
            panel.MapObjects[i] = Node("Map" + (i + 1), panel.MapObjectsParent.transform).gameObject;
            var map = panel.MapObjects[i].AddComponent<MapObject>();
            map.PinchMin = 0.5f;
            map.PinchMax = 2f;
            Add<MeshRenderer>("Plan", panel.MapObjects[i].transform);
        }
        // The rooms of floor4 by name, each lit while the player is in it.
        foreach (string room in new[] { "class4f13r", "class4f14r" })
            Label("Here", Add<MapRoomName>(room, panel.MapObjects[3].transform).transform, 0f, 0f, room).gameObject.SetActive(false);
        for (int i = 0; i < panel.MapButtons.Length; i++)
        {
            // Buttons Floor1 to Floor4 sit at x -270, -90, 90 and 270 along y -500, each sending
            // the message of its own name.
            panel.MapButtons[i] = Button("Floor" + (i + 1), f, -270f + i * 180f, -500f, p, "Floor" + (i + 1)).GetComponent<tk2dSprite>();
            panel.MapButtons[i].SetSprite("btn_floor" + (i + 1) + "d");
        }
        panel.Me = Sprite<tk2dSprite>("Me", f);
        panel.Me.gameObject.AddComponent<MeshRenderer>();
        panel.Me.gameObject.AddComponent<Animation>().clip = "Me";
        // Close sits at y -580, below the floor buttons at -500.
        Button("Close", f, 0f, -580f, p, "Hide");
        return panel;
    }

    private static PhonePanel Phone()
    {
        // Unlike the bag and map panels, the phone panel gets no parent; it is registered in
        // Resources as "PhonePanel" below so it can be loaded by that name.
        var panel = PrefabPanel<PhonePanel>("PhonePanel");
        GameObject p = panel.gameObject;
        panel.AcceptButton = Button("Accept", panel.Foreground, -150f, -300f, p, "Accept").gameObject;
        panel.DeclineButton = Button("Decline", panel.Foreground, 150f, -300f, p, "Decline").gameObject;
        panel.Accept_text = Label("AcceptText", panel.Foreground, -150f, -380f, "Accept").gameObject;
        panel.Decline_text = Label("DeclineText", panel.Foreground, 150f, -380f, "Decline").gameObject;
        panel.Sound = p.AddComponent<AudioSource>();
        Resources.Add("PhonePanel", p);
        return panel;
    }
}
