/*
 * The facing as the save presets name it; the names are those of Directions, under which the
 * value is read back.
 */
public enum EDirection
{
    Forward = Directions.Forward,
    Back = Directions.Back,
    Left = Directions.Left,
    Right = Directions.Right
}
