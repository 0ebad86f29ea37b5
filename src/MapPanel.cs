/*
 * Draws a floor map with a "Me" marker. Show refuses floors with no map object; OnPanelShowing
 * selects the player's floor and calls UpdateUI, and the floor buttons change CurrentFloor and
 * redraw. UpdateUI lays out the grid from FloorData, places the marker from the Navigation cell
 * and shifts the floor so the marker sits at the centre. The fore-color hooks copy the panel's
 * fade alpha onto the map's plain mesh materials.
 */
using UnityEngine;
using System;

public class MapPanel : Panel
{
    public tk2dSprite Me;

    public int GridSize;
    public float StartX;
    public float StartY;

    public int GridX;
    public int GridY;
    public int Space;

    public GameObject[] MapObjects;
    public GameObject MapObjectsParent;
    public tk2dBaseSprite[] MapButtons;

    public int CurrentFloor;

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        CurrentFloor = Singleton<Navigation>.Instance.CurrentFloor;
        UpdateUI();
        MapRoomName[] names = GetComponentsInChildren<MapRoomName>(true);
        for (int i = 0; i < names.Length; i++)
        {
            // Only room names that have children get OnShowed.
            if (names[i].transform.childCount > 0)
            {
                names[i].OnShowed();
            }
        }
    }

    public override void Show()
    {
        // A floor index at or past MapObjects.Length has no map, so a text event is posted
        // instead.
        if(Singleton<Navigation>.Instance.CurrentFloor >= MapObjects.Length)
        {
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_COMMON_01);
            return;
        }

        base.Show();
    }

    protected override void OnShowForeColorUpdate(Color color)
    {
        base.OnShowForeColorUpdate(color);
        MeshRenderer[] renderers = MapObjectsParent.GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            // Skips the marker and any tk2d sprite; other renderers get only the fade alpha on
            // _TintColor and keep their own RGB. Reading material gives each renderer its own
            // instance, so shared materials are left unchanged.
            if (renderers[i].name == "Me")
            {
                continue;
            }

            if (renderers[i].GetComponent<tk2dBaseSprite>() != null)
            {
                continue;
            }
            Material material = renderers[i].material;
            Color src = material.GetColor("_TintColor");
            material.SetColor("_TintColor", new Color(src.r, src.g, src.b, color.a));
        }
    }

    protected override void OnPanelShowed()
    {
        base.OnPanelShowed();
        Me.GetComponent<Animation>().Play();
    }

    protected override void OnHideForeColorUpdate(Color color)
    {
        base.OnHideForeColorUpdate(color);
        MeshRenderer[] renderers = MapObjectsParent.GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].name == "Me")
            {
                continue;
            }

            if (renderers[i].GetComponent<tk2dBaseSprite>() != null)
            {
                continue;
            }
            Material material = renderers[i].material;
            Color src = material.GetColor("_TintColor");
            material.SetColor("_TintColor", new Color(src.r, src.g, src.b, color.a));
        }
    }

    public void Floor1()
    {
        CurrentFloor = 0;
        UpdateUI();
    }

    public void Floor2()
    {
        CurrentFloor = 1;
        UpdateUI();
    }

    public void Floor3()
    {
        CurrentFloor = 2;
        UpdateUI();
    }

    public void Floor4()
    {
        CurrentFloor = 3;
        UpdateUI();
    }

    public void UpdateUI()
    {
        FloorData data = MasterDatas.Floors[Singleton<Navigation>.Instance.CurrentFloor];
        for(int i=0;i<MapButtons.Length;i++)
        {
            tk2dBaseSprite button = MapButtons[i];
            // The last character of each button's sprite name is replaced with "o" for the
            // selected floor index and "d" for the others.
            button.SetSprite(button.CurrentSprite.name.Substring(0, button.CurrentSprite.name.Length -1) + 
            (CurrentFloor == i ? "o" : "d"));
        }
        foreach (var mapObject in MapObjects)
        {
            // Every floor is reset to the origin, half scale and hidden. The player's own floor
            // then gets 0.8 scale, even when another floor is selected.
            mapObject.transform.localPosition = Vector3.zero;
            mapObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            mapObject.SetActive(false);
        }
        MapObjects[CurrentFloor].SetActive(true);
        MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        GridX = data.GridX;
        GridY = data.GridY;
        // Integer arithmetic gives the centre of the first cell: with GridSize 100, GridX 3 and
        // Space 10, (300 + 20) / -2 + 50 = -110.
        StartX = (GridSize * GridX + Space * (GridX - 1)) / -2 + GridSize / 2;
        StartY = (GridSize * GridY + Space * (GridY - 1)) / -2 + GridSize / 2;
        Me.gameObject.SetActive(false);
        // The marker shows only in scenes whose name begins with "floor".
        if(GameController.Instance.CurrentScene.name.StartsWith("floor"))
            Me.gameObject.SetActive(true);
        Me.transform.SetParent(MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform);
        Me.transform.localScale = Vector3.one * 1.2f;
        // The marker's x comes from CurrentY and its y from CurrentX, both scaled by GridSize,
        // negated and offset by the start values.
        Me.transform.localPosition = new Vector3(-(Singleton<Navigation>.Instance.CurrentY * GridSize) - StartY, -(Singleton<Navigation>.Instance.CurrentX * GridSize) - StartX, 0);
        MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform.localPosition = Vector3.zero;
        // Moving the floor by the marker offset times its scale puts the marker at the map's
        // centre.
        MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform.localPosition -= Me.transform.localPosition * MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform.localScale.x;        
    }
}
