// What frightens the player while exploring: the scripted scares in their rooms, the corridor ghosts, the flickering
// light, the sounds that run on their own (the school's noises, the crying baby), the ghost shaders, the title's
// background; and the parts the prefabs hold that nothing starts (styles, pinned layers, the CC nodes).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class FirstScene
{
    private static void Atmosphere()
    {
        ClassRoom2F33();
        Infirmary();
        Toilets();
        Entrance();
        Artroom();
        PhotoRoom2();
        Floor2();
        CorridorHorrors();

        GameObject sounds = Root("Atmosphere");
        var environment = Add<ECEnvironmentSound>("EnvironmentSound", sounds.transform);
        environment.Clips = new AudioClip[3];
        for (int i = 0; i < environment.Clips.Length; i++)
            environment.Clips[i] = new AudioClip { name = "se_corridor_0" + (i + 1) };
        environment.InvalidScenes = new List<string> { "toilet2fwlc(Clone)" };
        var baby = Add<ECBabySoundEvent>("BabySound", sounds.transform);
        baby.Flag = "baby_sound";
        baby.NeedFlags = new List<string>();
        baby.BabySound = baby.gameObject.AddComponent<AudioSource>();
        baby.BabySound.clip = new AudioClip { name = "se_voice_baby" };
        baby.BabySound.loop = true;
        baby.BabySound.maxDistance = 1000f;
    }

    // A ghost's sprite under an event, hidden until the scare shows it.
    private static SpriteRenderer Ghost(string name, Transform parent, bool active = false)
    {
        var sprite = Add<SpriteRenderer>(name, parent);
        sprite.sprite = new Sprite { name = name.ToLower() };
        sprite.gameObject.SetActive(active);
        return sprite;
    }

    // A ghost's material properties: its tint, and a clock running from 0 to 100.
    private static ECGhostShaderFacilitator GhostShader(Transform parent, string name)
    {
        var shader = Add<MeshRenderer>(name, parent).gameObject.AddComponent<ECGhostShaderFacilitator>();
        shader.ECGhostShaderProperties = new[]
        {
            new ECGhostShaderProperty { Name = "_Color", Type = ECGhostShaderPropertyTypes.ColorData, ColorValue = Color.white },
            new ECGhostShaderProperty { Name = "_TimeX", Type = ECGhostShaderPropertyTypes.TimeData }
        };
        return shader;
    }

    // The second-floor classroom: the ghost seen when looking back, the flower Misa stands by, the face after it, a
    // calendar to take; and the layers, music, styles and nodes its prefab holds.
    private static void ClassRoom2F33()
    {
        Transform events;
        ECScene room = Room("class2f33r", "bgm_class", 1440f, 1280f, out events);
        var horror = Event<ECClassHorrorEvent>("Horror", events, 0f, 0f, "class2f33r_horror", 1f, 1f);
        horror.Sprite = Ghost("Ghost", horror.transform, true);
        horror.CameraX = 300f;
        horror.CameraBackX = 0f;
        horror.CameraPosition = new Vector3(-200f, 0f, 0f);
        Flag("class2f33r_horror", 1);
        Event<ECItemEvent>("Calender", events, -250f, 200f, "class2f33r_item_calender").ItemID = "item_calender";
        Flag("class2f33r_item_calender", 1);
        Trigger("class2f33r_item_calender", 4, "clear_class2f33r_item_calender", 2);
        var flower = Event<ECClass33FlowerEvent>("Flower", events, 300f, -200f, "class2f33r_flower");
        flower.NeedFlags = new List<string> { "class2f33r_horror" };
        flower.Misa = Ghost("Misa", flower.transform);
        var check = Event<ECClass33CheckEvent>("Face", events, 0f, 0f, "class2f33_check", 1f, 1f);
        check.NeedFlags = new List<string> { "class2f33r_flower" };
        check.Sprite = Ghost("Face", check.transform);
        Way("class2f33r", "", "floor2", 1, 1, Directions.Back);

        // The style set a prefab's event carries: data no code reads.
        Transform styles = Add<ECStyles>("Styles", flower.transform).transform;
        styles.gameObject.AddComponent<ECEventStyle>();
        styles.gameObject.AddComponent<ECMove>().To = new Vector2(0f, 50f);
        styles.gameObject.AddComponent<ECRotation>().To = 360f;
        styles.gameObject.AddComponent<ECScale>().To = Vector2.one * 2f;
        styles.gameObject.AddComponent<ECFade>().Duration = 1f;
        styles.gameObject.AddComponent<ECParticle>().File = new Texture2D(1, 1) { name = "petal" };
        styles.gameObject.AddComponent<ECPunch>().Amount = Vector3.one;
        styles.gameObject.AddComponent<ECShake>().Amount = Vector3.one;
        styles.gameObject.AddComponent<ECSound>().File = new AudioClip { name = "se_curtain" };
        styles.gameObject.AddComponent<ECVibrate>();

        // The layers a scene prefab holds, each pinned to its parent's origin; the music list; the old node tree.
        Transform root = room.transform;
        Add<ECGameLayer>("ECGameLayer", root);
        Add<ECForegroundLayer>("ECForegroundLayer", root).Size = new Vector2(1440f, 1280f);
        Add<ECCollision>("ECCollision", Add<ECCollisions>("ECCollisions", root).transform);
        Add<ECEventData>("ECEventData", root);
        Add<ECMusic>("ECMusic", Add<ECMusics>("ECMusics", root).transform).File = new AudioClip { name = "bgm_class" };
        var scene = Add<CCScene>("CCScene", root);
        var layer = Add<CCLayer>("CCLayer", scene.transform);
        Add<CCLayerColor>("CCLayerColor", layer.transform);
        Add<CCScale9Sprite>("CCScale9Sprite", layer.transform);
        Add<CCSprite>("CCSprite", layer.transform).Animation = new CCAnimation { Frames = new Object[] { new Sprite { name = "frame" } }, Delay = 0.1f };
    }

    private static void Infirmary()
    {
        Transform events;
        Room("infirmary", "bgm_class", 1440f, 1280f, out events);
        var girl = Event<ECInfirmaryGirl>("Girl", events, 0f, 0f, "infirmary_horror_girl", 1f, 1f);
        girl.Sprite = Ghost("Girl", girl.transform, true);
        girl.SpriteEye = Ghost("Eye", girl.transform);
        Flag("infirmary_horror_girl", 1);
        Way("infirmary", "", "floor1", 3, 4, Directions.Back);
    }

    // The second-floor girls' toilet: the baby once the artroom's scrap is read, then Naomi; a stall, and a shock.
    private static void Toilets()
    {
        Transform events;
        Room("toilet2fwl", "bgm_class", 1440f, 1280f, out events);
        var baby = Event<ECToiletBabyEvent>("Baby", events, 0f, 0f, "toilet_horror_baby", 1f, 1f);
        baby.NeedFlags = new List<string> { "check_artroom_scrap" };
        baby.Sprite = Ghost("Baby", baby.transform);
        var naomi = Event<ECToiletNaomiEvent>("Naomi", events, 0f, 0f, "toilet_horror_naomi", 1f, 1f);
        naomi.Sprite = Ghost("Naomi", naomi.transform);
        var stall = Event<ECGotoEvent>("Stall", events, -400f, 0f, "None", 200f, 400f);
        stall.Name = "toilet2fwlc";
        var back = Event<ECGotoEvent>("BackStall", events, 400f, 0f, "None", 200f, 400f);
        back.Name = "toilet2fwlr";
        Way("toilet2fwl", "", "floor2", 3, 1, Directions.Back);

        Room("toilet2fwlc", "bgm_class", 720f, 1280f, out events);
        Way("toilet2fwlc", "", "toilet2fwl", 0, 0, Directions.Back);

        ECScene room = Room("toilet2fwlr", "bgm_class", 720f, 1280f, out events);
        var shock = Add<ECGimmickHorror>("Gimmick", room.transform);
        shock.Sprite = Ghost("Shock", shock.transform);
        shock.MinTime = 5f;
        shock.MaxTime = 10f;
        Way("toilet2fwlr", "", "toilet2fwl", 0, 0, Directions.Back);
    }

    // The entrance: the photo that looks back, the hand by the shoe boxes, and Ohno's faces trembling in the glass.
    private static void Entrance()
    {
        Transform events;
        ECScene room = Room("entrance", "bgm_corridor", 1600f, 1280f, out events);
        var photo = Event<ECCheckEntrancePhoto>("Photo", events, 400f, 0f, "entrance_photo", 1f, 1f);
        photo.Sprite = Ghost("Photo", photo.transform);
        Flag("entrance_photo", 1);
        var hand = Add<ECEntranceHand>("Hand", room.transform);
        hand.Sprite = Ghost("Hand", hand.transform, true);
        var ohno = Add<OhnoEffect>("Ohno", room.transform, -400f, 200f);
        ohno.Ghosts = new GhostDream[4];
        for (int i = 0; i < ohno.Ghosts.Length; i++)
        {
            ohno.Ghosts[i] = Add<GhostDream>("Face" + i, ohno.transform, i * 120f);
            ohno.Ghosts[i].gameObject.AddComponent<MeshRenderer>();
        }
        Way("entrance", "", "floor1", 2, 4, Directions.Back);
    }

    // The artroom: four pictures to wipe; Naomi appears when they are gone, and her diary leads to the scrap's story.
    private static void Artroom()
    {
        Transform events;
        Room("artroom", "bgm_class", 1440f, 1280f, out events);
        string[] colors = { "red", "yellow", "blue", "white" };
        for (int i = 0; i < colors.Length; i++)
        {
            Event<ECTouchEvent>("Picture" + i, events, -450f + i * 300f, 300f, "artroom_picture_" + colors[i], 200f, 200f).CompleteHidden = true;
            Flag("artroom_picture_" + colors[i], 1);
        }
        var picture = Event<ECCheckArtroomPicture>("Naomi", events, -115f, -100f, "artroom_check_picture", 1f, 1f);
        picture.Sprite = Ghost("Naomi", picture.transform);
        Flag("artroom_check_picture", 1);
        Event<ECTouchEvent>("Diary", events, 300f, -300f, "artroom_naomidiary").CompleteHidden = true;
        Event<ECCheckArtroomScrap>("Scrap", events, 0f, 0f, "check_artroom_scrap", 1f, 1f).NeedFlags = new List<string> { "artroom_naomidiary" };
        Way("artroom", "", "floor2", 2, 1, Directions.Back);
    }

    // The second look at the photo room's picture, and the girl who will not forgive.
    private static void PhotoRoom2()
    {
        Transform events;
        Room("photoroom2", "bgm_class", 1440f, 1280f, out events);
        var check = Event<ECCheckPhotoEvent>("Photo", events, 0f, 0f, "check_photo", 1f, 1f);
        check.Otoishi = Ghost("Otoishi", check.transform).gameObject;
        check.Knife = Ghost("Knife", check.transform);
        check.Blood1 = Ghost("Blood1", check.transform);
        check.Blood2 = Ghost("Blood2", check.transform);
        check.Eye1 = Ghost("Eye1", check.transform);
        check.Eye2 = Ghost("Eye2", check.transform);
        var girl = Event<ECPhotoRoomEvent>("Girl", events, 0f, 0f, "toilet_horror_naomi", 1f, 1f);
        girl.Sprite = Ghost("Face", girl.transform);
        Way("photoroom2", "", "floor3", 7, 2, Directions.Back);
    }

    // The second floor's short corridor: the toilet door the crying comes from, a radio, a rat, and the stairs at both ends.
    private static void Floor2()
    {
        Transform events;
        Corridor("floor2", "2f_map", out events);
        Door("Class2f33rDoor", events, "floor2", 1, 1, Directions.Forward, "class2f33r");
        Door("ArtroomDoor", events, "floor2", 2, 1, Directions.Forward, "artroom");
        Door("ToiletDoor", events, "floor2", 3, 1, Directions.Forward, "toilet2fwl").gameObject.AddComponent<ECToiletBabyDoor>();
        Way("floor2", "119", "floor1", 28, 1, Directions.Left);
        Way("floor2", "318", "floor3", 8, 2, Directions.Left);

        var radio = Add<ECMusicEffect>("Radio", events);
        radio.transform.localPosition = CellPosition("floor2", 1, 1) + Vector3.back * 150f + Vector3.forward * 10f;
        radio.Flag = "None";
        radio.Audio = radio.gameObject.AddComponent<AudioSource>();
        radio.Audio.clip = new AudioClip { name = "se_tv_noiz" };
        radio.Audio.loop = true;
        radio.Audio.maxDistance = 900f;

        var rat = Add<ECMouseEffect>("Rat", events);
        rat.transform.localPosition = new Vector3(0f, 0f, 10f);
        rat.Left = new Vector3(ScenePosition.x - 600f, 0f, 0f);
        rat.Right = new Vector3(ScenePosition.x + 600f, 0f, 0f);
        rat.Back = new Vector3(0f, 0f, -100f);
        rat.Forward = new Vector3(0f, 0f, 100f);
        rat.animal = Add<Animation>("Body", rat.transform).transform;
        rat.MoveAnimations = new[] { "Walk", "Run" };
        rat.IdleAnimations = new[] { "Idle", "Sniff" };
        rat.minIdle = 1f;
        rat.maxIdle = 3f;
        rat.MoveSpeed = 10f;
        rat.RotationSpeed = 0.2f;
    }

    // Put in the other floors' corridors: the ghosts waiting on the fourth floor, Ohno's note on the first, and the
    // flicker the horror generator hangs on every corridor light.
    private static void CorridorHorrors()
    {
        GameObject ghost = Host.Prefab("CorridorGhost");
        var wait = ghost.AddComponent<ECCorridorGhostWaitYou>();
        wait.Content = Node("Content", ghost.transform);
        GhostShader(wait.Content.transform, "Body");
        wait.DefaultColor = new Color(1f, 1f, 1f, 0.8f);
        Resources.Add("horror/CorridorGhost", ghost);

        var gate = Add<ECEvent>("Ghosts", EventLayerOf("floor4"), 0f, 0f, 10f);
        gate.Flag = "floor4_ghost_generator";
        var generator = Add<ECCorridorGhostGenerator>("GhostGenerator", gate.transform, 0f, 160f);
        generator.Left = new Vector3(-6000f, 0f, 0f);
        generator.Right = new Vector3(6000f, 0f, 0f);
        generator.Back = new Vector3(0f, 0f, -100f);
        generator.Forward = new Vector3(0f, 0f, 100f);
        generator.Height = 100f;
        generator.MinCount = 4;
        generator.MaxCount = 8;
        generator.ECCorridorGhostDatas = new[] { new ECCorridorGhostData { Rate = 100, Prefab = "horror/CorridorGhost" } };

        var note = Event3D<ECFloor1OhnoScrapt>("OnoNote", EventLayerOf("floor1"), "floor1", 20, 4, Directions.Back, "floor1_ono_note");
        note.ScrapFlag = "LK_SCRAP_ONOMEMO_SAEKO";
        Node("Paper", note.transform);
        Flag("floor1_ono_note", 1);

        GameObject light = Host.Prefab("ECCorridorLightEffect");
        var effect = light.AddComponent<ECCorridorLightEffect>();
        effect.LightObject = Add<Light>("Light", light.transform).gameObject;
        effect.GhostObject = Ghost("Ghost", light.transform).gameObject;
        Resources.Add("horror/ECCorridorLightEffect", light);
    }

    private static Transform EventLayerOf(string scene)
    {
        return ((GameObject)Resources.Load("scenes/" + scene)).GetComponentInChildren<ECEventLayer>(true).transform;
    }

    // The title's background: photos of the school changing behind a dark mask, dragged by the finger, with its own
    // camera and map as the scene prefab holds them; and the face that flashes in the logo.
    private static void TitleBackground(StartupPanel title)
    {
        GameObject go = Node("StartupBackground", title.transform, 0f, 0f, 50f);
        go.layer = 0;
        var background = go.AddComponent<StartupBackground>();
        background.Texutres = new[] { "title_school1", "title_school2", "title_school3" };
        foreach (string name in background.Texutres)
            Resources.Add(name, new Texture2D(720, 1280) { name = name });
        background.Renderer = Add<MeshRenderer>("Photo", go.transform);
        background.Mask = Sprite<tk2dSprite>("Mask", go.transform, 0f, 0f, -1f);
        background.SceneCamera = Add<Camera>("Camera", go.transform, 0f, 0f, -1000f);
        background.SceneCamera.orthographicSize = Screen.height / 2f;
        background.SceneCamera.cullingMask = 1;
        background.SceneCamera.depth = -1f;
        var map = Add<ECBackgroundLayer>("ECBackgroundLayer", go.transform);
        map.Size = new Vector2(1440f, 1280f);
        // A serialized protected field: set as the scene's loader would, since nothing calls ECScene.Initialize here.
        typeof(ECScene).GetField("BackgroundLayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(background, map);

        var logo = Add<LogoFace>("LogoFace", title.Foreground, 0f, 400f, -1f);
        logo.GhostShader = GhostShader(logo.transform, "Face");
        logo.Textures = new Texture[] { new Texture2D(256, 256) { name = "logo_face1" }, new Texture2D(256, 256) { name = "logo_face2" } };
    }
}
