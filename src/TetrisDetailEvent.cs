/*
 * Block-fitting puzzle: the player drags owned pieces onto a 6 x 6 board and snaps them into
 * cells, and filling every open cell unlocks the event. Grids holds the board as 0 for empty, 1
 * for covered and 9 for cells that are never open. Update handles pick-up, drag and drop: picking
 * a placed piece frees its cells, and dropping snaps to the nearest cell within Adsorption,
 * writing cells only if the whole shape fits. Unlock, from a full board or by coin, locks the
 * game, optionally animates pieces into a solved layout, then sets flags, removes the block items
 * and closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Position saved for one piece by item name.
/// </summary>
public class TetrisItemSaveData
{
    public string ItemName;
    public Vector3 Position;
}

public class TetrisDetailEventData : ECDetailEventData
{
    public TetrisItem[] TetrisItemPrefabs;
    public Transform TetrisItemParent;
    public TetrisItem CurrentTetrisItem;
    /// <summary>
    /// Row-major board, index y * GridX + x; 9 marks cells no piece may cover, so only the 0 cells
    /// must be filled for Check to pass.
    /// </summary>
    private int[] Grids = new[]
    {
        0, 0, 0, 0, 9, 9,
        0, 0, 0, 0, 9, 9,
        0, 0, 0, 9, 9, 9,
        0, 0, 0, 0, 9, 9,
        0, 0, 0, 0, 9, 9,
        0, 0, 0, 0, 9, 9,
    };

    /// <summary>
    /// Piece position and pointer position at pick-up; dragging adds the pointer delta to beginPos.
    /// </summary>
    public Vector2 beginPos;
    public Vector2 beginTouchPos;
    public int GridX = 6;
    public int GridY = 6;
    public float GridSize = 50f;

    public List<TetrisItem> TetrisItems;
    public Transform LefTop;
    public Transform RightBottom;
    public float Space;
    /// <summary>
    /// Largest distance from a cell's snap point at which a dropped piece still snaps.
    /// </summary>
    public float Adsorption = 15f;

    public float StartX;
    public float StartY;

    public GameObject RotateButton;

    public override void OnCreate()
    {
        base.OnCreate();

        // Center of cell (0, 0) with the board centered on the origin; with GridSize 50, GridX 6
        // and Space 0, StartX = -150 + 25 = -125.
        StartX = (GridSize * GridX + Space * (GridX - 1)) / -2 + GridSize / 2;
        StartY = (GridSize * GridY + Space * (GridY - 1)) / -2 + GridSize / 2;

        TetrisItems = new List<TetrisItem>();

        TetrisItemParent.Clear();

        // Position List
        var positions = new List<Vector3>
        {
            new Vector3(150, 150),
            new Vector3(-150, 150),
            new Vector3(-150, -150),
            new Vector3(  0, -150),
            new Vector3(150, -150),
        };

        for (var i = 0; i < TetrisItemPrefabs.Length; i++)
        {
            var name = TetrisItemPrefabs[i].ItemName;

            // Only pieces the player owns are placed.
            if (!Singleton<ItemManager>.Instance.ContainsItem(name)) continue;

            var item = Instantiate(TetrisItemPrefabs[i]);
            // Each piece starts in a random orientation.
            item.Index = UnityEngine.Random.Range(0, item.Matrixes.Count);
            item.transform.SetParent(TetrisItemParent);

            var positionIndex = UnityEngine.Random.Range(0, positions.Count);
            var p = positions[positionIndex];

            // Each piece takes a distinct slot because used slots are removed; z is -Length + i,
            // so later prefabs sit at higher z.
            item.transform.localPosition = new Vector3(p.x, p.y, -TetrisItemPrefabs.Length + i);
            positions.RemoveAt(positionIndex);

            TetrisItems.Add(item);
        }
    }

    void RotateItem()
    {
        if (CurrentTetrisItem != null)
        {
            CurrentTetrisItem.Rotate();
        }
    }


    protected override void Update()
    {
        // The rotate button is shown only while a piece is selected, even when input is locked.
        RotateButton.SetActive(CurrentTetrisItem != null);
        if (GameController.Instance.IsLock)
        {
            return;
        }

        if (RotateButton.activeInHierarchy)
        {
            RotateButton.transform.position = CurrentTetrisItem.transform.position + new Vector3(80, -80, 0);
        }

        // A press on any UI button, or any press during a fade, returns here so it does not
        // deselect the current piece.
        if (Singleton<GUIGroup>.Instance.IsHintedUIButton)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Any new press first drops the selection; it is set again only if the press hits a
            // TetrisItem.
            CurrentTetrisItem = null;

            var p = (Vector2)GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            var hit = Physics2D.Raycast(p, Vector3.zero);
            if (hit.collider != null)
            {
                var item = hit.collider.GetComponent<TetrisItem>();
                if (item != null)
                {
                    CurrentTetrisItem = item;
                    // X and Y are -1 while a piece is off the board; a placed piece frees the
                    // cells its shape covered before it moves.
                    if (CurrentTetrisItem.X != -1 && CurrentTetrisItem.Y != -1)
                    {
                        for (var y = 0; y < CurrentTetrisItem.Matrix.GridY; y++)
                        {
                            for (var x = 0; x < CurrentTetrisItem.Matrix.GridX; x++)
                            {
                                var gx = CurrentTetrisItem.X + x;
                                var gy = CurrentTetrisItem.Y + y;

                                if (CurrentTetrisItem.Matrix.Grids[y * CurrentTetrisItem.Matrix.GridX + x] == 1)
                                {
                                    Grids[gy * GridX + gx] = 0;
                                }
                            }
                        }

                        CurrentTetrisItem.X = -1;
                        CurrentTetrisItem.Y = -1;
                    }

                    // The picked piece goes first among siblings and z is renumbered by sibling
                    // order, so it gets the lowest z, -Length.
                    CurrentTetrisItem.transform.SetSiblingIndex(0);
                    beginPos = CurrentTetrisItem.transform.localPosition;
                    beginTouchPos = p;

                    for (var i = 0; i < TetrisItemParent.childCount; i++)
                    {
                        TetrisItemParent.GetChild(i).SetLocalZ(-TetrisItemPrefabs.Length + i);
                    }
                }
            }
        }

        if (Input.GetMouseButton(0))
        {
            var p = (Vector2)GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            if (CurrentTetrisItem != null)
            {
                var delta = p - beginTouchPos;
                // The dragged position is clamped between the LefTop and RightBottom markers.
                var v = new Vector2(beginPos.x + delta.x, beginPos.y + delta.y).Clamp(LefTop.transform.localPosition, RightBottom.transform.localPosition);
                var offsetP = new Vector3(v.x, v.y, CurrentTetrisItem.transform.localPosition.z);
                CurrentTetrisItem.transform.localPosition = offsetP;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (CurrentTetrisItem == null)
            {
                return;
            }

            var mx = -1;
            var my = -1;
            var distance = float.MaxValue;
            var offsetP = Vector3.zero;

            // Finds the cell whose snap point, the cell position minus the shape's Offset, is
            // nearest the piece and within Adsorption.
            for (var x = 0; x < GridX; x++)
            {
                for (var y = 0; y < GridY; y++)
                {
                    var gp = GetGridPosition(x, y) - CurrentTetrisItem.Matrix.Offset;
                    var deltaDistance = Vector2.Distance(gp, CurrentTetrisItem.transform.localPosition);
                    if (deltaDistance < Adsorption && distance > deltaDistance)
                    {
                        distance = deltaDistance;
                        offsetP = new Vector3(gp.x, gp.y, CurrentTetrisItem.transform.localPosition.z);
                        mx = x;
                        my = y;
                    }
                }
            }

            // distance still at MaxValue means no cell was close enough, so the piece stays where
            // it was dropped, unplaced.
            if (distance != float.MaxValue)
            {
                // Check 
                for (var y = 0; y < CurrentTetrisItem.Matrix.GridY; y++)
                {
                    for (var x = 0; x < CurrentTetrisItem.Matrix.GridX; x++)
                    {
                        var gx = mx + x;
                        var gy = my + y;

                        // Every cell of the shape's bounding box must lie on the board, even empty
                        // ones; a covered cell over a 1 or 9 also rejects the drop and leaves the
                        // piece unplaced.
                        if (IsValid(gx, gy))
                        {
                            if (Grids[gy * GridX + gx] == 1 && CurrentTetrisItem.Matrix.Grids[y * CurrentTetrisItem.Matrix.GridX + x] == 1)
                            {
                                return;
                            }
                            if (Grids[gy * GridX + gx] == 9 && CurrentTetrisItem.Matrix.Grids[y * CurrentTetrisItem.Matrix.GridX + x] == 1)
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                for (var y = 0; y < CurrentTetrisItem.Matrix.GridY; y++)
                {
                    for (var x = 0; x < CurrentTetrisItem.Matrix.GridX; x++)
                    {
                        var gx = mx + x;
                        var gy = my + y;

                        // Only empty board cells are written, copying the shape's 0 or 1, so a 0
                        // in the shape never erases another piece's 1 or a 9.
                        if (Grids[gy * GridX + gx] == 0)
                        {
                            Grids[gy * GridX + gx] = CurrentTetrisItem.Matrix.Grids[y * CurrentTetrisItem.Matrix.GridX + x];
                        }
                    }
                }

                CurrentTetrisItem.X = mx;
                CurrentTetrisItem.Y = my;

                CurrentTetrisItem.transform.localPosition = offsetP;

                CurrentTetrisItem = null;

                // Check runs after every successful placement.
                Check();
            }
        }
    }

    public bool IsValid(int x, int y)
    {
        return x >= 0 && x < GridX && y >= 0 && y < GridY;
    }

    /// <summary>
    /// Cell center in board space with y growing downward; with StartX and StartY -125, cell (0, 0)
    /// is at (-125, 125) and cell (5, 5) at (125, -125).
    /// </summary>
    public Vector2 GetGridPosition(int x, int y)
    {
        return new Vector2(x * GridSize + StartX, -(y * GridSize) - StartY);
    }

    /// <summary>
    /// Succeeds only when no cell is 0; cells marked 9 already count as filled.
    /// </summary>
    void Check()
    {
        foreach (var g in Grids)
        {
            if (g == 0)
            {
                return;
            }
        }

        Unlock(false);
    }

    /// <summary>
    /// Input is locked before the coroutine so Update skips dragging during the unlock sequence;
    /// OnCompleted releases it.
    /// </summary>
    public override void Unlock(bool byCoin)
    {
        GameController.Instance.Lock();

        StartCoroutine(UnlockCoroutine(byCoin));
    }

    IEnumerator UnlockCoroutine(bool byCoin)
    {
        // When bought with coins, each piece is reset to orientation 0 and moved over 0.5 s to its
        // fixed solved spot, one every 0.2 s, keeping its own z.
        if (byCoin)
        {
            CurrentTetrisItem = null;

            var points = new Dictionary<string, Vector2>();
            points.Add("item_block_1", new Vector3(-25, 100));
            points.Add("item_block_2", new Vector3(-25, -75));
            points.Add("item_block_3", new Vector3(-100, 100));
            points.Add("item_block_4", new Vector3(-75, -100));
            points.Add("item_block_5", new Vector3(-75, 25));

            foreach (var i in TetrisItems)
            {
                i.Index = 0;

                var p = (Vector3)points[i.ItemName];
                p.z = i.transform.localPosition.z;
                iTween.MoveTo(i.gameObject, iTween.Hash(
                    "position", p,
                    "islocal", true,
                    "time", 0.5,
                    "easetype", iTween.EaseType.linear));

                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(1);

            OnCompleted();
        }
        else
        {
            yield return new WaitForSeconds(1);

            OnCompleted();
        }
    }

    /// <summary>
    /// Plays the door sound, releases the lock, hides this puzzle's flag, opens the next flag as
    /// saved, removes all five block items from the inventory and closes the event.
    /// </summary>
    void OnCompleted()
    {
        GameManager.Sound.PlaySE(Sounds.se_bigdoor_unlook);


        GameController.Instance.UnLock();

        FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_tetris, EventFlagStatus.Hidden);
        FlagManager.Instance.SetFlagStatus(ECEventFlags.b1_goto_well, EventFlagStatus.First, saveful: true, inited: true);

        Singleton<ItemManager>.Instance.Remove("item_block_1");
        Singleton<ItemManager>.Instance.Remove("item_block_2");
        Singleton<ItemManager>.Instance.Remove("item_block_3");
        Singleton<ItemManager>.Instance.Remove("item_block_4");
        Singleton<ItemManager>.Instance.Remove("item_block_5");

        Close();
    }
}
