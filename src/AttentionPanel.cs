/*
 * The notice shown at the first start; a tap on it (Close) takes it away and shows the title.
 */
public class AttentionPanel : Panel
{
    public void Close()
    {
        Hide();
        Singleton<GUIGroup>.Instance.ShowStartupPanel();
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        Destroy(gameObject);
    }
}
