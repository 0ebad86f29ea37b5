/*
 * One floor's corridor grid of GridX by GridY cells, row by row: 0 blocked, 1 walkable, 8 stairs
 * up, 9 stairs down, 18 the roof.
 */
using System;

[Serializable]
public class FloorData
{
    public int GridX;
    public int GridY;
    public int[] Grid;

    public bool IsValid(int x, int y)
    {
        return x >= 0 && y >= 0 && x < GridX && y < GridY;
    }

    public int GetGrid(int x, int y)
    {
        return Grid[y * GridX + x];
    }
}
