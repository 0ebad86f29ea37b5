/*
 * Puzzle piece data: each TetrisItem holds one shape matrix per orientation, and Index picks the
 * active one for both placement and sprite rotation.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TetrisItemMatrix
{
    public int[] Grids;
    public int GridX;
    public int GridY;
    public int EulerAngleZ;
    public Vector2 Offset;
}

public class TetrisItem : MonoBehaviour
{
    public string ItemName;

    public List<TetrisItemMatrix> Matrixes;

    [Range(0, 3)]
    public int Index;

    public int X = -1;
    public int Y = -1;

    public GameObject Sprite;

    void Update()
    {
        var m = Matrixes[Index];


        Sprite.transform.localEulerAngles = new Vector3(0, 0, m.EulerAngleZ);
    }

    /// <summary>
    /// Cycles orientations; with four matrices Index goes 0, 1, 2, 3, 0.
    /// </summary>
    public void Rotate()
    {
        if (Index + 1 >= Matrixes.Count)
        {
            Index = 0;
        }
        else
        {
            Index++;
        }
    }

    public Vector2 GetGridPosition(int x, int y)
    {
        return new Vector2(x * 50, -(y * 50));
    }

    public TetrisItemMatrix Matrix
    {
        get
        {
            return Matrixes[Index];
        }
    }

    /// <summary>
    /// Rotates a 3 x 3 grid a quarter turn clockwise: source[r, c] lands at result[c, 2 - r], so
    /// the top-left corner moves to top-right.
    /// </summary>
    public static int[,] Rotate(int[,] source)
    {
        var result = new int[3, 3];
        for (var i = 0; i < 3; i++)
        {
            for (var j = 0; j < 3; j++)
            {
                result[i, j] = source[3 - j - 1, i];
            }
        }

        return result;
    }
}
