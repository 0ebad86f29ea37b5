// The close-up view (DetailPanel) and the rooms holding the close-ups and puzzles. Each close-up is a prefab built here with the
// fields its code reads, on the interface's layer (it is shown under the DetailPanel, seen by the UI camera).
using System.Collections.Generic;
using UnityEngine;

public static partial class FirstScene
{
    private static void CloseUps()
    {
        Transform events;
        Room("photoroom", "bgm_class", 1440f, 1280f, out events);
        Opens("Switchboard", events, -240f, 300f, "None", Switchboard());
        Opens("TornPhoto", events, 240f, 300f, "entrance_photo", TornPhoto());
        Opens("Photo", events, -240f, 0f, "None", Photo());
        // The way on into the room's dark corner, once the developed photo is taken (check_photo); a count never
        // reached leaves that flag as the check in photoroom2 reads it.
        var darkroom = Event<ECGotoEvent>("Darkroom", events, 500f, -300f, "check_photo", 200f, 300f);
        darkroom.Name = "photoroom2";
        darkroom.Count = int.MaxValue;
        master.scrapTable.Datas.Add(new ScrapData { ID = "LK_SCRAP_PHOTOROOM_KILLPHOTO" });
        master.scrapTable.Datas.Add(new ScrapData { ID = "LK_SCRAP_ONOPHOTO" });
        Opens("MinePath", events, 0f, 0f, "None", MinePath());

        Room("class3f22r", "bgm_class", 1440f, 1280f, out events);
        Opens("Box", events, -240f, 300f, "class3f22_box", ScrewedBox());
        ECDetailEventData cabinet = CloseUp<ECDetailEventData>("CabinetView");
        Opens("Lock", events, 0f, 300f, "infirmary_lock_close", Lock(cabinet));
        Opens("OpenLock", events, 240f, 0f, "infirmary_lock_open", cabinet);
        Flag("infirmary_lock_close", 1);
        Opens("ShoeBoxes", events, 240f, 300f, "None", ShoeBoxes());
        Opens("Well", events, -240f, 0f, "None", Well());
        Add<ECWellSaekoEnding>("WellEnding", events.parent).Ending = 2;
        Opens("Calender", events, 0f, 0f, "None", Calender());
        Flag("item_calender_b", 1);
    }

    private static DetailPanel Detail(Transform parent)
    {
        var panel = Panel<DetailPanel>("DetailPanel", parent, -200f);
        Button("Close", panel.Foreground, 300f, 560f, panel.gameObject, "Hide", 100f, 100f);
        Button unlock = Button("Unlock", panel.Foreground, 0f, -540f, panel.gameObject, "Unlock", 200f, 80f);
        panel.UnlockButton = unlock.gameObject;
        panel.UnlockButtonText = Label("Text", unlock.transform);
        panel.Price = Label("Price", unlock.transform, 0f, -50f);
        return panel;
    }

    // An event of a room that opens a close-up when tapped.
    private static void Opens(string name, Transform events, float x, float y, string flag, ECDetailEventData closeUp)
    {
        Event<ECDetailEvent>(name, events, x, y, flag).ECDetailEventDataPrefabs = new[] { closeUp };
    }

    private static T CloseUp<T>(string name) where T : ECDetailEventData
    {
        GameObject prefab = Host.Prefab(name);
        prefab.layer = UILayer;
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        Label("Name", prefab.transform, 0f, 480f, name);
        return prefab.AddComponent<T>();
    }

    // A part of a close-up: a blank sprite, with a collider when it is touched or dragged.
    private static GameObject Part(string name, Transform parent, float x, float y, float z, float size = 0f)
    {
        GameObject go = Node(name, parent, x, y, z);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        if (size > 0f)
            Box(go, size, size);
        return go;
    }

    private static GameObject UIPrefab(string name)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.layer = UILayer;
        return prefab;
    }

    // The switchboard: an 8 by 8 grid of pipe pieces, 60 units each; piece (column i, row j) sits at (60 i - 210, 210 - 60 j).
    private static PipeDetailEventData Switchboard()
    {
        var pipe = CloseUp<PipeDetailEventData>("SwitchboardView");
        pipe.Price = 5;
        pipe.GridSize = 60f;
        pipe.ItemParent = Node("Pieces", pipe.transform, 0f, 0f, -1f).transform;
        pipe.PipeSprites = new Sprite[9];
        for (int i = 0; i < pipe.PipeSprites.Length; i++)
            pipe.PipeSprites[i] = new Sprite { name = "pipe_" + i };
        GameObject piece = UIPrefab("PipePiece");
        Box(piece, 60f, 60f);
        var item = piece.AddComponent<PipeDetailEventItem>();
        item.Method = "Rotate";
        item.PipeSprite = Add<SpriteRenderer>("Pipe", piece.transform);
        pipe.ItemPrefab = item;
        return pipe;
    }

    // The basement's blocks: a 6 by 6 grid of 50-unit cells, cell (column x, row y) centred at (50 x - 125, 125 - 50 y). Each block is laid
    // as it lies in the answer (its cells, about the point it sits at when solved), and each quarter turn is one more matrix.
    private static TetrisDetailEventData Blocks()
    {
        var tetris = CloseUp<TetrisDetailEventData>("BlocksView");
        tetris.Price = 5;
        tetris.TetrisItemParent = Node("Blocks", tetris.transform, 0f, 0f, -1f).transform;
        tetris.LefTop = Node("LefTop", tetris.transform, -250f, 250f).transform;
        tetris.RightBottom = Node("RightBottom", tetris.transform, 250f, -250f).transform;
        tetris.RotateButton = Button("Rotate", tetris.transform, 0f, 0f, tetris.gameObject, "RotateItem", 60f, 60f).gameObject;
        tetris.TetrisItemPrefabs = new[]
        {
            Block("item_block_1", -25f, 100f, 2, 0, 3, 0, 2, 1, 3, 1, 2, 2),
            Block("item_block_2", -25f, -75f, 2, 3, 3, 3, 2, 4, 3, 4, 3, 5),
            Block("item_block_3", -100f, 100f, 0, 0, 1, 0, 0, 1, 1, 1),
            Block("item_block_4", -75f, -100f, 0, 4, 1, 4, 0, 5, 1, 5, 2, 5),
            Block("item_block_5", -75f, 25f, 0, 2, 1, 2, 0, 3, 1, 3)
        };
        return tetris;
    }

    private static TetrisItem Block(string item, float x, float y, params int[] cells)
    {
        GameObject prefab = UIPrefab(item);
        Box(prefab, 80f, 80f);
        var block = prefab.AddComponent<TetrisItem>();
        block.ItemName = item;
        block.Sprite = Part("Sprite", prefab.transform, 0f, 0f, 0f);
        block.Matrixes = new List<TetrisItemMatrix>();
        for (int turn = 0; turn < 4; turn++)
        {
            var points = new List<Vector2>();
            for (int i = 0; i < cells.Length; i += 2)
            {
                var p = new Vector2(50f * cells[i] - 125f - x, 125f - 50f * cells[i + 1] - y);
                for (int t = 0; t < turn; t++)
                    p = new Vector2(-p.y, p.x);
                points.Add(p);
            }
            float left = float.MaxValue, right = float.MinValue, top = float.MinValue, bottom = float.MaxValue;
            foreach (Vector2 p in points)
            {
                left = Mathf.Min(left, p.x);
                right = Mathf.Max(right, p.x);
                top = Mathf.Max(top, p.y);
                bottom = Mathf.Min(bottom, p.y);
            }
            var matrix = new TetrisItemMatrix { GridX = Mathf.RoundToInt((right - left) / 50f) + 1, GridY = Mathf.RoundToInt((top - bottom) / 50f) + 1 };
            matrix.EulerAngleZ = 90 * turn;
            matrix.Offset = new Vector2(left, top);
            matrix.Grids = new int[matrix.GridX * matrix.GridY];
            foreach (Vector2 p in points)
                matrix.Grids[Mathf.RoundToInt((top - p.y) / 50f) * matrix.GridX + Mathf.RoundToInt((p.x - left) / 50f)] = 1;
            block.Matrixes.Add(matrix);
        }
        return block;
    }

    // The torn photo: four pieces along the bottom, each snapping onto its place in the 200 by 200 photo above.
    private static MixDetailEventData TornPhoto()
    {
        var mix = CloseUp<MixDetailEventData>("TornPhotoView");
        mix.Price = 3;
        mix.Faulttolerance = 5f;
        mix.Adsorption = 40f;
        mix.LefTop = Node("LefTop", mix.transform, -300f, 400f).transform;
        mix.RightBottom = Node("RightBottom", mix.transform, 300f, -400f).transform;
        mix.AnswerParent = Node("Answer", mix.transform, 0f, 150f, -1f);
        mix.PuzzleParent = Node("Pieces", mix.transform, 0f, 0f, -2f);
        for (int i = 0; i < 4; i++)
        {
            string name = "mix_item_" + (i + 1);
            Node(name, mix.AnswerParent.transform, i % 2 * 100f - 50f, 50f - i / 2 * 100f);
            Part(name, mix.PuzzleParent.transform, i * 160f - 240f, -300f, 0f, 90f);
        }
        return mix;
    }

    // The photo in the developing tray: the PhotoLeft button develops it with item_ingashi in hand; the tray itself
    // develops it with item_ingashi (or, after item_speed's water, the other photo), and the developed photo is taken.
    private static ECPhotoDetailEventData Photo()
    {
        var photo = CloseUp<ECPhotoDetailEventData>("PhotoView");
        photo.Sprite1 = Part("Sprite1", photo.transform, 0f, 0f, -1f).GetComponent<SpriteRenderer>();
        photo.Sprite2 = Part("Sprite2", photo.transform, 0f, 0f, -2f).GetComponent<SpriteRenderer>();
        photo.KillPhoto = Part("KillPhoto", photo.transform, 0f, 0f, -3f);
        photo.Sprite1.gameObject.SetActive(false);
        photo.Sprite2.gameObject.SetActive(false);
        photo.KillPhoto.SetActive(false);
        Button("PhotoLeft", photo.transform, -250f, 0f, photo.gameObject, "Left", 100f, 100f);
        var tray = Event<ECPhotoShowEvent>("Tray", photo.transform, 100f, 0f, "None", 300f, 300f);
        tray.Sprite1 = Part("TraySprite1", tray.transform, 0f, 0f, -1f).GetComponent<SpriteRenderer>();
        tray.Sprite2 = Part("TraySprite2", tray.transform, 0f, 0f, -2f).GetComponent<SpriteRenderer>();
        tray.Sprite3 = Part("TraySprite3", tray.transform, 0f, 0f, -3f).GetComponent<SpriteRenderer>();
        tray.Water = Part("Water", tray.transform, 0f, 0f, -4f).GetComponent<SpriteRenderer>();
        return photo;
    }

    // The mine path: one of two maps of 80-unit tiles 20 apart (1 land, 2 mine, 0 space, 3 star), whose first row is land,
    // land, land, mine; tile (column x, row y) of the five-row map is centred at (100 x - 200, 200 - 100 y).
    private static MineDetailEventData MinePath()
    {
        var mine = CloseUp<MineDetailEventData>("MinePathView");
        mine.StageDatas = new[]
        {
            new StageData { GridX = 5, GridY = 5, Size = 80f, Map = "1,1,1,2,0,0,2,1,0,3,0,1,1,1,0,2,0,0,1,2,0,0,3,1,1" },
            new StageData { GridX = 5, GridY = 4, Size = 80f, Map = "1,1,1,2,1,2,0,1,1,1,0,3,2,0,1,1,1,1,2,0" }
        };
        mine.LandColor = new Color(0.8f, 0.7f, 0.5f, 1f);
        mine.SpaceColor = new Color(0.2f, 0.2f, 0.2f, 1f);
        mine.Space = 20f;
        mine.ItemParent = Node("Tiles", mine.transform, 0f, 0f, -1f).transform;
        mine.LinkLineParent = Node("Lines", mine.transform, 0f, 0f, -2f).transform;

        GameObject tile = UIPrefab("MineTile");
        var item = tile.AddComponent<MineItem>();
        item.Sprite = tile.AddComponent<tk2dSlicedSprite>();
        item.Text = tile.AddComponent<TextMesh>();
        mine.ItemPrefab = item;

        GameObject icon = UIPrefab("ErrorIcon");
        var error = icon.AddComponent<ErrorIcon>();
        error.Icon = Add<tk2dSprite>("Icon", icon.transform).gameObject;
        error.Icon.SetActive(false);
        mine.ErrorIconPrefab = error;

        mine.LinkLinePrefab = UIPrefab("LinkLine");
        mine.LinkLinePrefab.AddComponent<tk2dSprite>();
        Button("Eye", mine.transform, 0f, -400f, mine.gameObject, "ClickEye", 100f, 100f);
        return mine;
    }

    // The screwed box: four screws (Neji0..3) hold its cover; the screwdriver takes them out.
    private static Class3f22PictureDetailEventData ScrewedBox()
    {
        var box = CloseUp<Class3f22PictureDetailEventData>("BoxView");
        box.Cover = Part("Cover", box.transform, 0f, 0f, -1f);
        box.Nejis = new ECBoxNejiEvent[4];
        for (int i = 0; i < box.Nejis.Length; i++)
        {
            var neji = Event<ECBoxNejiEvent>("Neji" + i, box.transform, i % 2 * 300f - 150f, 150f - i / 2 * 300f, "None", 60f, 60f);
            neji.transform.SetLocalZ(-2f);
            neji.Index = i;
            neji.Detail = box;
            neji.Sprite = neji.GetComponent<SpriteRenderer>();
            box.Nejis[i] = neji;
        }
        return box;
    }

    // The infirmary lock: four wheels of ten digits at (100 i - 150, 0); the right word opens it onto the cabinet's close-up.
    private static InfirmaryPasswordDetailEventData Lock(ECDetailEventData next)
    {
        var lockView = CloseUp<InfirmaryPasswordDetailEventData>("LockView");
        lockView.Price = 3;
        lockView.DetailEventData = next;
        lockView.Passwords = new List<int> { 2, 0, 1, 3 };
        lockView.WordPositions = new List<Transform>();
        lockView.Words = new List<SpriteList>();
        var digits = new Sprite[10];
        for (int i = 0; i < digits.Length; i++)
            digits[i] = new Sprite { name = "digit_" + i };
        for (int i = 0; i < lockView.Passwords.Count; i++)
        {
            GameObject at = Node("Wheel" + i, lockView.transform, i * 100f - 150f, 0f, -1f);
            Box(at, 80f, 66f);
            lockView.WordPositions.Add(at.transform);
            lockView.Words.Add(new SpriteList { SpriteData = digits });
        }
        GameObject word = UIPrefab("Word");
        Box(word, 10f, 10f);
        lockView.PasswordDetailWordPrefab = word.AddComponent<PasswordDetailWord>();
        lockView.PasswordDetailWordPrefab.Method = "OnTouchWord";
        return lockView;
    }

    // Two shoe boxes of the entrance: tapping a closed one opens it; leaving the close-up shuts them all again.
    private static ECEntranceDetailEventData ShoeBoxes()
    {
        var boxes = CloseUp<ECEntranceDetailEventData>("ShoeBoxesView");
        string[] numbers = { "3308", "3309" };
        for (int i = 0; i < numbers.Length; i++)
        {
            string flag = "entrance_box_" + numbers[i];
            var close = Event<ECToggleEvent>("Box" + numbers[i], boxes.transform, i * 200f - 100f, 0f, flag + "_close");
            close.Normals = new[] { flag + "_close" };
            close.Selects = new[] { flag + "_open" };
            Event<ECEvent>("Box" + numbers[i] + "Open", boxes.transform, i * 200f - 100f, 0f, flag + "_open");
        }
        return boxes;
    }

    // Saeko at the well: the faces that rise before the ending.
    private static ECDetailSaekoEndingData Well()
    {
        var saeko = CloseUp<ECDetailSaekoEndingData>("WellView");
        saeko.WellFaceDatas = new WellFaceData[3];
        for (int i = 0; i < saeko.WellFaceDatas.Length; i++)
        {
            var face = Part("Face" + i, saeko.transform, 0f, 0f, -1f).GetComponent<SpriteRenderer>();
            face.gameObject.SetActive(false);
            saeko.WellFaceDatas[i] = new WellFaceData { Face = face, MaxSize = new Vector2(2f, 2f) };
        }
        return saeko;
    }

    // A calendar to turn over: a smart item in a close-up, whose back is a touch event.
    private static ECGame Calender()
    {
        var game = CloseUp<ECGame>("CalenderView");
        GameObject item = Node("item_calender", game.transform, 0f, 0f, -1f);
        item.AddComponent<ECSmartItem>();
        Event<ECTouchEvent>("CalenderBack", item.transform, 0f, 0f, "item_calender_b", 200f, 200f).CompleteHidden = true;
        return game;
    }
}
