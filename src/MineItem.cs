/*
 * Defines the integer tile codes used in stage maps, and a tile component holding its grid column
 * X, row Y and type code, which writes "X,Y" into its label every frame.
 */
using UnityEngine;

public class ItemTypes
{
    public const int Space = 0;
    public const int Land = 1;
    public const int Mine = 2;
    public const int Star = 3;
}

public class MineItem : MonoBehaviour
{
    public int X;
    public int Y;
    public int Type;

    public TextMesh Text;
    public tk2dSlicedSprite Sprite;
    public ErrorIcon Error;

    void Update()
    {
        Text.text = string.Empty + X + "," + Y;
    }
}
