/*
 * The close-up view: shows an ECDetailEventData made from its prefab.
 */
public class DetailPanel : Panel
{
    public void Show(ECDetailEventData dataPrefab)
    {
        Show();
    }
}
