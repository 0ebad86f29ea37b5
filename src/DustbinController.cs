/*
 * Parent of the scene's short-lived objects (horror productions, leftovers of a scene), emptied
 * whenever a scene is loaded or the game goes back to the title.
 */
public class DustbinController : Singleton<DustbinController>
{
}
