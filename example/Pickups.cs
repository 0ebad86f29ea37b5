// The bag and the map panels, the phone call, and the room holding the things to pick up: coins, love marks, scraps.
using UnityEngine;

public static partial class FirstScene
{
    private static void Pickups()
    {
    }

    private static BagPanel Bag(Transform parent)
    {
        var panel = Panel<BagPanel>("BagPanel", parent, -300f);
        Button("Close", panel.Foreground, 0f, -500f, panel.gameObject, "Hide");
        return panel;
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
            panel.MapObjects[i].AddComponent<MapObject>();
            Add<MeshRenderer>("Plan", panel.MapObjects[i].transform);
        }
        for (int i = 0; i < panel.MapButtons.Length; i++)
        {
            panel.MapButtons[i] = Button("Floor" + (i + 1), f, -270f + i * 180f, -500f, p, "Floor" + (i + 1)).GetComponent<tk2dSprite>();
            panel.MapButtons[i].SetSprite("btn_floor" + (i + 1) + "d");
        }
        panel.Me = Sprite<tk2dSprite>("Me", f);
        panel.Me.gameObject.AddComponent<MeshRenderer>();
        panel.Me.gameObject.AddComponent<Animation>().clip = "Me";
        Button("Close", f, 0f, -580f, p, "Hide");
        return panel;
    }

    private static PhonePanel Phone()
    {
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
