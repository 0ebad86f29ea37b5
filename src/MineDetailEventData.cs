/*
 * Runs a tile path puzzle. Initialize starts GameStartCoroutine, which picks a random StageData,
 * builds a grid of MineItem tiles from its comma map, gives every mine an ErrorIcon, and after 3.5
 * seconds sets the status to Playing. Update turns mouse input into a path: a press on Land starts
 * it, dragging to four-way neighbours extends it, and dragging back trims it. Stepping on a mine
 * or releasing the button clears the path. UpdateLinkPath redraws the line sprites after each
 * change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class StageData
{
    public int GridX;
    public int GridY;
    public float Size;
    /// <summary>
    /// Map holds GridX*GridY comma-separated ItemTypes codes row by row, so tile (x, y) is entry
    /// y*GridX + x.
    /// </summary>
    public string Map;
}

public class MineDetailEventData : ECDetailEventData
{
    public StageData[] StageDatas;
    public GameObject Star;
    public Camera GameCamera;
    public GameObject Prop;
    public MineItem ItemPrefab;
    public Transform ItemParent;
    public Transform PathParent;
    public MineItem[,] Items;
    public MineItem character;
    public MineItem StartItem;
    public List<MineItem> Path;
    public Vector2 Size;
    public Vector3 StartPoint;
    public float Space;
    public Transform StarParent;
    public StageData stageData;
    public MineItem CurrentItem;
    /// <summary>
    /// Counts Land, Space and Star tiles, every tile except mines.
    /// </summary>
    public int SpaceCount;
    public int StarsNumber;
    public Color LandColor;
    public Color SpaceColor;
    public ErrorIcon ErrorIconPrefab;
    public List<GameObject> LinkLinePath;
    public Transform LinkLineParent;
    public GameObject LinkLinePrefab;

    public override void Initialize()
    {
        base.Initialize();
        GameCamera = GameManager.Display.UICamera;
        StartCoroutine(GameStartCoroutine());
    }

    IEnumerator GameStartCoroutine()
    {
        LinkLinePath.Clear();
        ObjectExtends.Clear(LinkLineParent);

        // Starts at 2 each round and loses one per mine stepped on, never going below zero.
        StarsNumber = 2;

        ObjectExtends.Clear(ItemParent);
        Path.Clear();
        SpaceCount = 0;

        int stage = Random.Range(0, StageDatas.Length);

        stageData = StageDatas[stage];

        // Every entry must parse as an integer or Convert.ToInt32 throws, and the list needs at
        // least GridX*GridY entries for the loop below.
        List<int> map = stageData.Map.Split(',').ToList().ConvertAll<int>(System.Convert.ToInt32);

        Items = new MineItem[stageData.GridY, stageData.GridX];

        Debug.Log("Stage:" + stage + " X" + stageData.GridX);

        Size = new Vector2(stageData.Size, stageData.Size);
        // StartPoint is the centre of the top-left tile, so the grid is centred on its parent; for
        // GridX 3, Size 100 and Space 10, startX = -330/2 + 110/2 = -110, giving columns at -110,
        // 0 and 110.
        float startX = ((stageData.GridX * Size.x) + (stageData.GridX * Space)) / -2f + (Space + Size.x) / 2f;
        float startY = ((stageData.GridY * Size.y) + (stageData.GridY * Space)) / 2f + (Space + Size.y) / -2f;

        StartPoint = new Vector3(startX, startY, 0);

        for (int y = 0; y < stageData.GridY; y++)
        {

            for (int x = 0; x < stageData.GridX; x++)
            {
                MineItem item = Instantiate(ItemPrefab);
                item.Y = y;
                item.X = x;
                item.Type = map[y * stageData.GridX + x];
                item.transform.parent = ItemParent;
                item.transform.localPosition = new Vector3(startX + x * Size.x + Space * x, startY + -y * Size.y + Space * -y, 0);
                Items[y, x] = item;

                if (item.Type == ItemTypes.Land)
                {
                    item.Sprite.color = LandColor;
                    SpaceCount++;
                }
                else if (item.Type == ItemTypes.Mine)
                {
                    item.Sprite.color = SpaceColor;
                }
                else if (item.Type == ItemTypes.Space || item.Type == ItemTypes.Star)
                {
                    item.Sprite.color = SpaceColor;
                    SpaceCount++;
                }
            }
        }

        foreach (MineItem item in Items)
        {
            if (item.Type == ItemTypes.Mine)
            {
                // Each mine's icon sits one unit toward the camera, and the reference stored in
                // Error is what the drag code calls Punch on.
                ErrorIcon icon = GameManager.Instantiate<ErrorIcon>(ErrorIconPrefab);
                icon.transform.parent = item.transform;
                icon.transform.localPosition = Vector3.back;
                item.Error = icon;
            }
        }

        yield return new WaitForSeconds(3.5f);

        GameController.Instance.Status = GameStatus.Playing;
    }
    protected override void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The click is made relative to the top-left corner of the first tile and divided by
            // the tile size plus the space; row comes from the downward y offset and column from
            // the x offset, each clamped so clicks outside the grid snap to an edge tile.
            Vector3 point = GameCamera.ScreenToWorldPoint(Input.mousePosition)
                            - StartPoint - transform.position
                            + new Vector3(Size.x / 2f, Size.y / -2f);
            int row = Mathf.Clamp((int)(point.y / -(Size.y + Space)), 0, stageData.GridY - 1);
            int column = Mathf.Clamp((int)(point.x / (Size.x + Space)), 0, stageData.GridX - 1);

            if (Path.Contains(Items[row, column]))
            {
                RemovePath(Items[row, column]);
                return;
            }

            if (Items[row, column].Type == ItemTypes.Mine)
            {
                RemovePath(Items[row, column]);
            }

            StartItem = null;
            // Only a Land tile can start a path; any other tile leaves StartItem null, so the drag
            // branch stays off until the next press.
            if (Items[row, column].Type == ItemTypes.Land)
            {
                CurrentItem = StartItem = Items[row, column];
                Path.Clear();
                Path.Add(CurrentItem);
            }

            UpdateLinkPath();
        }
        if (StartItem != null && Input.GetMouseButton(0))
        {
            Vector3 point = GameCamera.ScreenToWorldPoint(Input.mousePosition)
                            - StartPoint - transform.position
                            + new Vector3(Size.x / 2f, Size.y / -2f);
            int row = Mathf.Clamp((int)(point.y / -(Size.y + Space)), 0, stageData.GridY - 1);
            int column = Mathf.Clamp((int)(point.x / (Size.x + Space)), 0, stageData.GridX - 1);

            print(point);
            Debug.Log(column);
            Debug.Log(row);

            MineItem item = Items[row, column];
            // The tile must share a row or column with CurrentItem and be exactly one step away,
            // so diagonal steps and jumps over a tile in one frame leave the path unchanged.
            if (CurrentItem.X + 1 == item.X && CurrentItem.Y == item.Y ||
                CurrentItem.X - 1 == item.X && CurrentItem.Y == item.Y ||
                CurrentItem.Y + 1 == item.Y && CurrentItem.X == item.X ||
                CurrentItem.Y - 1 == item.Y && CurrentItem.X == item.X)
            {
                if (!Path.Contains(item))
                {
                    CurrentItem = item;
                    Path.Add(item);
                    // The mine is added to the path and then the whole path is cleared, which ends
                    // the drag until the player presses on Land again.
                    if (item.Type == ItemTypes.Mine)
                    {
                        if (StarsNumber > 0)
                            StarsNumber--;

                        item.Error.Punch();
                        ClearPath();
                        return;
                    }

                    UpdateLinkPath();
                }
                else
                {
                    RemovePath(item);
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            ClearPath();
        }

    }

    public void UpdateLinkPath()
    {
        LinkLinePath.Clear();
        ObjectExtends.Clear(LinkLineParent);

        // One line object is made per consecutive pair and placed at the earlier tile, 50 units
        // toward the camera; the whole set is rebuilt on every call.
        for (int i = 1; i < Path.Count; i++)
        {
            MineItem last = Path[i - 1];
            MineItem current = Path[i];

            if (i >= LinkLinePath.Count)
            {
                GameObject go = GameManager.Instantiate(LinkLinePrefab);
                go.transform.parent = LinkLineParent;
                LinkLinePath.Add(go);
                go.transform.position = last.transform.position + Vector3.back * 50f;
            }

            GameObject target = LinkLinePath[LinkLinePath.Count - 1];
            if (last.Y == current.Y)
            {
                // Lines turn 0 degrees for a step left, 180 for right, 270 for a step up a row and
                // 90 for a step down.
                target.transform.rotation = Quaternion.Euler(Vector3.forward * (last.X > current.X ? 0 : 180));
            }
            else if (last.X == current.X)
            {
                target.transform.rotation = Quaternion.Euler(Vector3.forward * (last.Y > current.Y ? 270 : 90));
            }

            target.GetComponent<tk2dSprite>().SetSprite("line_base");
        }

        // Only the last line switches to the arrow sprite, and only when there are at least two
        // lines.
        if (LinkLinePath.Count > 1)
        {
            GameObject target = LinkLinePath[LinkLinePath.Count - 1];
            target.GetComponent<tk2dSprite>().SetSprite("line_arrow");
        }
    }

    private void ClearPath()
    {
        StartItem = null;
        // Every non-Land tile, mines included, goes back to SpaceColor, which undoes any colour
        // OnUpdateTween set.
        foreach (MineItem item in Items)
        {
            if (item.Type != ItemTypes.Land)
            {
                item.Sprite.color = SpaceColor;
            }
        }
        Path.Clear();
        UpdateLinkPath();
    }

    private void RemovePath(MineItem item)
    {
        if (Path.Count > 1)
        {
            for (int i = 0; i < Path.Count; i++)
            {
                if (Path[i] == item)
                {
                    // RemoveAt(j--) keeps j at i + 1, so entries after item are deleted until the
                    // path ends at it; for path A,B,C,D and item B, A,B remains.
                    for (int j = i + 1; j < Path.Count; j++)
                    {
                        Path.RemoveAt(j--);
                    }
                    CurrentItem = Path[Path.Count - 1];
                    UpdateLinkPath();
                    return;
                }
            }
        }
    }

    public void ClickEye()
    {
        foreach (MineItem item in Items)
        {
            if (item.Type == ItemTypes.Mine)
            {
                // Each call makes a fresh shown ErrorIcon per mine, destroying and replacing the one
                // stored in Error, and schedules one EyeClick call per mine after 3.5 seconds.
                Destroy(item.Error.gameObject);
                ErrorIcon icon = GameManager.Instantiate<ErrorIcon>(ErrorIconPrefab);
                icon.transform.parent = item.transform;
                icon.transform.localPosition = Vector3.back;
                item.Error = icon;

                icon.Show();
                Invoke("EyeClick", 3.5f);
            }
        }
    }

    public void OnUpdateTween( Color color )
    {
        foreach ( MineItem item in Items )
        {
            if ( item.Type == ItemTypes.Mine )
            {
                // Only mine sprites take the given colour; ClearPath later returns them to
                // SpaceColor.
                item.Sprite.color = color;
            }
        }
    }

    public void EyeClick()
    {
    }
}
