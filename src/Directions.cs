/*
 * The four ways the player can face in a corridor, stored by name.
 */
public enum Directions
{
    Forward,
    Back,
    Left,
    Right
}
