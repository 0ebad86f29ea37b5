/*
 * The bag: the items the player holds.
 */
public class BagPanel : Panel
{
}
